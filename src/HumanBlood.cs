using UnityEngine;

public class HumanBlood : MonoBehaviour {

	public SpriteRenderer sprite;
	public Sprite[] list = new Sprite[6];
	public float scale = -1f;
	float alpha = 1f;

	public static void Create(Vector3 p,bool isFast = false)
	{
		GameObject player = Instantiate(Resources.Load("Prefabs/HumanBlood")) as GameObject;
		player.transform.position = p;
		player.transform.Rotate(0f, Random.Range(0f, 360f), 0f);
		player.transform.localScale = Vector3.zero;
		HumanBlood spider = player.GetComponent<HumanBlood>();
		spider.scale = 0.5f;
	}

	void Start()
	{
		int c = Random.Range(0, list.Length);
		sprite.sprite = list[c];

		Destroy(gameObject,10f);
	}

	void Update()
	{
		scale += Time.deltaTime;
		if(scale > 1f)
		{
			scale = 1f;
			alpha -= 0.25f * Time.deltaTime;
		}
		float _tmp = scale;
		if(_tmp < 0) _tmp = 0;
		transform.localScale = Vector3.one * _tmp;
		sprite.color = new Color(1f,1f,1f,alpha);
	}
}
