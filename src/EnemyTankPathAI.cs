using UnityEngine;

/// <summary>
/// Patrol points for enemies that walk around a spot.
/// </summary>
public static class EnemyTankPathAI {
    /// <summary>
    /// A walkable point within range of center on the XZ plane, or center when none is found.
    /// </summary>
    public static bool RandomPoint(Vector3 center, float range, out Vector3 result) {
        Vector3 random = Random.insideUnitSphere * range;
        NavMeshHit hit;
        if (NavMesh.SamplePosition(center + new Vector3(random.x, 0, random.z), out hit, 1f, NavMesh.AllAreas)) {
            result = hit.position;
            return true;
        }
        result = center;
        return false;
    }
}
