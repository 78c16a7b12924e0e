/*
 * A destructible crate. When a player bullet or penetrating bullet hits it, it drops a health
 * power-up, spawns an optional explosion effect that is removed after 3 seconds, and destroys
 * itself. isOver ensures a single drop even if several hits land before destruction completes.
 */
using System;
using UnityEngine;

public class HealthBox : MonoBehaviour {
    public GameObject explosionPrefab;

    bool isOver;

    void Start() {
        
    }
    void Update() {
        
    }

    public void Explode() {
        if (!isOver) {
            isOver = true;
            // The power-up spawns 0.15 units above the crate's position.
            PowerBox.Create(transform.position + new Vector3(0, 0.15f, 0), PowerBox.PowerType.Health);

            if (explosionPrefab != null) {
                UnityEngine.GameObject explosionObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(explosionPrefab, transform.position, Quaternion.identity);
                Destroy(explosionObj, 3.0f);
            }
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.layer == LayerMask.NameToLayer("PlayerBullet")) {
            BaseBullet bullet = collision.gameObject.GetComponent<BaseBullet>();
            if (bullet) {
                // Player bullets are told to explode on contact; penetrating bullets are left
                // alone.
                bullet.ToExplode();
            }
            Explode();
        }

        if (collision.gameObject.layer == LayerMask.NameToLayer("PenetrateBullet")) {
            Explode();
        }
    }
}
