using UnityEngine;

/// <summary>
/// Scenery tagged "Breakable" that a shell breaks at once: it leaves its broken piece for 3 s.
/// </summary>
public class BreakableObject : MonoBehaviour {
    public GameObject brokenPrefab;

    bool isBreak;

    public void StartBreak() {
        if (isBreak) {
            return;
        }
        isBreak = true;
        if (brokenPrefab) {
            Destroy(Instantiate(brokenPrefab, transform.position, transform.rotation), 3f);
        }
        Destroy(gameObject);
    }
}
