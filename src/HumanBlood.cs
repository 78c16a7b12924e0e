/*
 * Spawns a blood decal that grows in and then fades. Create places the prefab with a random yaw,
 * zero scale and a starting scale value of 0.5. Start picks a random sprite and schedules
 * destruction after 10 seconds.
 */
using UnityEngine;

public class HumanBlood : MonoBehaviour {

	public SpriteRenderer sprite;
	public Sprite[] list = new Sprite[6];
	/// <summary>
	/// Grows by one per second and clamps at 1; values below zero show as zero size.
	/// </summary>
	public float scale = -1f;
	float alpha = 1f;

	public static void Create(Vector3 position,bool isFast = false)
	{
		GameObject bloodObj = Instantiate(Resources.Load("Prefabs/HumanBlood")) as GameObject;
		bloodObj.transform.position = position;
		bloodObj.transform.Rotate(0f, Random.Range(0f, 360f), 0f);
		// Kept at zero scale until the first Update applies the growing value.
		bloodObj.transform.localScale = Vector3.zero;
		HumanBlood blood = bloodObj.GetComponent<HumanBlood>();
		blood.scale = 0.5f;
	}

	void Start()
	{
		int spriteIndex = Random.Range(0, list.Length);
		sprite.sprite = list[spriteIndex];

		Destroy(gameObject,10f);
	}

	void Update()
	{
		scale += Time.deltaTime;
		if(scale > 1f)
		{
			scale = 1f;
			// Once fully grown, alpha falls 0.25 per second, reaching 0 four seconds later, about
			// 4.5 s after Create when starting from 0.5.
			alpha -= 0.25f * Time.deltaTime;
		}
		float shownScale = scale;
		if(shownScale < 0) shownScale = 0;
		transform.localScale = Vector3.one * shownScale;
		sprite.color = new Color(1f,1f,1f,alpha);
	}
}
