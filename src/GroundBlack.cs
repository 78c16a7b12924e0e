/*
 * A ground mark decal loaded from the Prefabs/GroundBlack resource with a random yaw. Start picks
 * its sprite, scale and lifetime from the type, and Update holds it fully opaque for keepTime
 * before fading it out and destroying it.
 */
using System;
using UnityEngine;

public class GroundBlack : MonoBehaviour {
    public enum BlackType {
        Normal,
        APC,
        HumanSack,
    }

    public SpriteRenderer sprite;

    public Sprite[] list = new Sprite[3];

    public Sprite apcSprite;

    public BlackType blackType;

    float alpha = 1;
    float keepTime = 2;

    public static void Create(Vector3 p, BlackType type = BlackType.Normal) {
        GameObject effectClone = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GroundBlack")));
        effectClone.transform.position = p;
        effectClone.transform.Rotate(0, UnityEngine.Random.Range(0f, 360f), 0);
        GroundBlack black = effectClone.GetComponent<GroundBlack>();
        // Set right after Instantiate, before Start runs on the next frame, so Start sees the
        // requested type.
        black.blackType = type;

    }

    void Start() {
        if (blackType == BlackType.Normal) {
            // Normal marks use a random entry from list.
            int ran = UnityEngine.Random.Range(0, list.Length);
            sprite.sprite = list[ran];
        }
        if (blackType == BlackType.APC) {
            sprite.sprite = apcSprite;
            transform.localScale *= 2;
            keepTime = 5;
        }
        if (blackType == BlackType.HumanSack) {
            // HumanSack uses the APC sprite at its original scale and stays for 3 seconds.
            sprite.sprite = apcSprite;
            transform.localScale *= 1;
            keepTime = 3;
        }
    }

    void Update() {
        keepTime -= Time.deltaTime;
        // After keepTime runs out, alpha falls 1 per second, so a Normal mark lasts about 2 + 1
        // seconds and an APC mark about 5 + 1.
        if (keepTime <= 0) {
            alpha -= Time.deltaTime;
        }
        if (alpha < 0) {
            alpha = 0;
            Destroy(gameObject);
        }

        sprite.color = new Color(1, 1, 1, alpha);
    }
}
