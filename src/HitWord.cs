using UnityEngine;

/// <summary>
/// Damage number (Prefabs/UI/HitWord) that rises from the hit point and fades out in a second.
/// Its colour tells a hit on the player's side, a normal hit on an enemy or a double hit.
/// </summary>
public class HitWord : MonoBehaviour
{
    public enum Type
    {
        HitNumberPlayer,
        HitNumberEnemyNormal,
        HitNumberEnemyDouble,
    }

    public UILabel label;
    public Color[] colorList = { Color.red, Color.white, Color.yellow };

    Vector3 worldPosition;
    float time;

    public static void CreateHitNumber(float power, Vector3 position, Type type)
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/HitWord")) as GameObject;
        HitWord word = obj.GetComponent<HitWord>();
        word.worldPosition = position;
        // A negative power is a heal and shows as "+".
        word.label.text = (-power).ToString("+0.#;-0.#");
        word.label.color = word.colorList[(int)type];
        if (type == Type.HitNumberEnemyDouble)
        {
            obj.transform.localScale *= 1.5f;
        }
        word.Update();
    }

    void Update()
    {
        time += Time.deltaTime;
        label.alpha = 1 - time;
        transform.position = HealthBar.WorldToUI(worldPosition + new Vector3(0, 2 + time, 0));
        if (time >= 1)
        {
            Destroy(gameObject);
        }
    }
}
