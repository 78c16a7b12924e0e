using UnityEngine;

/// <summary>
/// Cover that stops the shells of both sides until its lifes run out, then is destroyed.
/// </summary>
public class ProtectionHome : ListedMonoBehaviour<ProtectionHome> {
    public float lifes = 10;
    public GameObject explosionPrefab;

    public void AddDamage(float power) {
        if (lifes <= 0) {
            return;
        }
        lifes -= power;
        if (lifes <= 0) {
            if (explosionPrefab) {
                Destroy(Instantiate(explosionPrefab, transform.position, Quaternion.identity), 3f);
            }
            GroundBlack.Create(transform.position);
            Destroy(gameObject);
        }
    }
}
