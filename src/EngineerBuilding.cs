using UnityEngine;

/// <summary>
/// Building that engineers work on. Each finished work point puts a shield piece there; a Destroy
/// building (red bars) blows up once the engineers have flown off.
/// </summary>
public class EngineerBuilding : MonoBehaviour {
    public enum Type {
        Repair,
        Destroy,
    }

    public Type type;
    public GameObject shieldPrefab;
    public GameObject explosionPrefab;

    bool isOver;

    public void FinishShield(Vector3 position) {
        if (shieldPrefab) {
            GameObject shield = (GameObject)Instantiate(shieldPrefab, position, Quaternion.identity);
            shield.transform.parent = transform;
        }
    }

    /// <summary>
    /// Called by each of the building's work points; only the first call counts.
    /// </summary>
    public void Explode() {
        if (isOver) {
            return;
        }
        isOver = true;
        if (explosionPrefab) {
            Destroy(Instantiate(explosionPrefab, transform.position, Quaternion.identity), 3f);
        }
        GroundBlack.Create(transform.position, GroundBlack.BlackType.APC);
        Destroy(gameObject);
    }
}
