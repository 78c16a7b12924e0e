/*
 * Damage enters through AddDamage, and the first hit that takes lifes to 0 or below sets off the
 * blast: an effect removed after 3 s, a ground mark, a push on every listed barrel, damage to
 * everything listed within bombRadius, then the barrel's own removal.
 */
using UnityEngine;

/// <summary>
/// Explosive barrel. At 0 lifes it blows up, hurting the enemies, player tanks, engineers and
/// barrels within bombRadius. Explosions nearby push it away.
/// </summary>
public class Barrel : ListedMonoBehaviour<Barrel> {
    public float lifes = 1;
    public float power = 5;
    public float bombRadius = 3;
    public GameObject explosionPrefab;

    /// <summary>
    /// Set before the blast loops, so this barrel's own entry in All (distance 0) returns at once
    /// instead of exploding twice.
    /// </summary>
    bool isOver;

    public static void BombApplyForce(Vector3 position) {
        for (int i = 0; i < All.Count; i++) {
            Rigidbody body = All[i].GetComponent<Rigidbody>();
            if (body) {
                // Each pushed barrel uses its own bombRadius as the force radius, not the
                // exploding barrel's.
                body.AddExplosionForce(300, position, All[i].bombRadius);
            }
        }
    }

    public void AddDamage(float damage) {
        if (isOver) {
            return;
        }
        lifes -= damage;
        // Example: lifes 1 and damage 0.4 leave 0.6, so it returns; a later 0.6 reaches 0 and
        // explodes.
        if (lifes > 0) {
            return;
        }
        isOver = true;
        Vector3 p = transform.position;
        if (explosionPrefab) {
            Destroy(Instantiate(explosionPrefab, p, Quaternion.identity), 3f);
        }
        GroundBlack.Create(p);
        BombApplyForce(p);
        for (int i = 0; i < EnemyAI.All.Count; i++) {
            if (Vector3.Distance(EnemyAI.All[i].transform.position, p) < bombRadius) {
                EnemyAI.All[i].AddDamage(power, true);
            }
        }
        for (int i = 0; i < TankController.All.Count; i++) {
            if (Vector3.Distance(TankController.All[i].transform.position, p) < bombRadius) {
                TankController.All[i].AddDamage(power, null, false);
            }
        }
        for (int i = 0; i < EngineerController.All.Count; i++) {
            if (Vector3.Distance(EngineerController.All[i].transform.position, p) < bombRadius) {
                EngineerController.All[i].AddDamage(power, true);
            }
        }
        // A neighbour hit here runs its whole AddDamage before this loop goes on, so blasts chain.
        for (int i = 0; i < All.Count; i++) {
            if (Vector3.Distance(All[i].transform.position, p) < bombRadius) {
                All[i].AddDamage(power);
            }
        }
        Destroy(gameObject);
    }
}
