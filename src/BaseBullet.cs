/*
 * Holds a projectile's damage settings and the hit logic that subclasses call from their own
 * collision handlers. StartMove records the target side and power, then picks a physics layer from
 * the game mode and the bullet kind. Subclasses pass contacts to CheckCollisionWithGameObjects,
 * which in level mode picks a handler by tag, and in other modes damages any TankController or
 * PKTankAI parent outside the shooter's hierarchy. Explode is guarded by isOver so it runs once:
 * it stops the body, hides the visuals, spawns the effect, runs the area pass in level mode and
 * destroys the object.
 */
using UnityEngine;

public class BaseBullet : MonoBehaviour
{
    public enum Target
    {
        Player,
        Enemy,
    }

    /// <summary>
    /// BounceBullet and FollowBullet scale this by 0.02 into a velocity, so 100 gives 2 units per
    /// second.
    /// </summary>
    public int speed = 100;
    public float power = 1.0f;
    /// <summary>
    /// Chance from 0 to 1 that a direct level-mode hit on a Player tag deals damage, rolled against
    /// Random.Range(0, 1); 1.0 hits on nearly every roll.
    /// </summary>
    public float hitRate = 1.0f;
    /// <summary>
    /// Wall or Dice contacts a BounceBullet takes before exploding; with 2, the second contact
    /// explodes it.
    /// </summary>
    public int bounces = 2;
    /// <summary>
    /// 0 means direct damage only. Above 0, enemy, player, engineer, barrel and home direct hits skip
    /// their own damage and rely on the area pass in Explode.
    /// </summary>
    public float bombRadius;
    public GameObject explosionPrefab;
    /// <summary>
    /// Side the bullet harms, not the side that fired it: Enemy-target bullets go on the
    /// PlayerBullet layer. Stays Player until StartMove sets it.
    /// </summary>
    protected Target target = Target.Player;
    public Transform trail;
    public GameObject particleEffect;
    [HideInInspector]
    public bool isOver;
    [HideInInspector]
    public Rigidbody rigidBody;
    /// <summary>
    /// In level mode this replaces the side layer with PenetrateBullet.
    /// </summary>
    public bool isPenetrateBullet;
    public bool hideScreenEffect;
    /// <summary>
    /// Root of the shooter. Outside level mode, contacts under this root are ignored, and
    /// subclasses use it to skip their own tank.
    /// </summary>
    public Transform shootParent;
    /// <summary>
    /// Bound walls a BounceBullet may pass through by turning its collider into a trigger.
    /// </summary>
    public int passWallTime;
    /// <summary>
    /// Velocity sampled by subclasses and restored when a contact turns the collider into a
    /// trigger, so the bullet keeps its heading from before the contact.
    /// </summary>
    protected Vector3 speedVelocity;
    /// <summary>
    /// Object being passed through; BounceBullet makes the collider solid again after leaving it.
    /// </summary>
    protected GameObject trigBody;
    [HideInInspector]
    public int passTankTime;
    [HideInInspector]
    public CannonSet cannonSet;

    void Awake()
    {
        rigidBody = GetComponent<Rigidbody>();
        passTankTime = 0;
    }

    /// <summary>
    /// A newSpeed of 0 or less keeps the inspector speed. Must run after Awake. Outside level mode
    /// cannot, cannonSet should be assigned first, because SetLayer reads it.
    /// </summary>
    public virtual void StartMove(Target target, float _power, int newSpeed = 0)
    {
        if (newSpeed > 0)
        {
            speed = newSpeed;
        }
        power = _power;
        this.target = target;
        SetLayer();
    }

    /// <summary>
    /// Keeps the current speed; targetPoint is not used here.
    /// </summary>
    public virtual void StartMove(Target target, Vector3 targetPoint, float _power)
    {
        power = _power;
        this.target = target;
        SetLayer();
    }

    /// <summary>
    /// Public entry to Explode, which LandMine calls after setting bombRadius.
    /// </summary>
    public void ToExplode()
    {
        Explode();
    }

    protected void Explode()
    {
        // This guard makes repeated calls harmless, whether they come from several contacts in one
        // frame or from a delayed Invoke after a hit.
        if (isOver)
        {
            return;
        }

        isOver = true;

        Barrel.BombApplyForce(transform.position);
        // The collider is turned off so no more contacts reach the handlers while Destroy waits
        // for the end of the frame.
        GetComponent<Collider>().enabled = false;

        if (rigidBody)
        {
            rigidBody.velocity = Vector3.zero;
            rigidBody.Sleep();
        }
        if (explosionPrefab != null)
        {
            GameObject explosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            // The effect removes itself after 3 seconds, apart from the bullet.
            Destroy(explosion, 3.0f);
        }

        foreach (MeshRenderer _renderer in GetComponentsInChildren<MeshRenderer>())
        {
            _renderer.enabled = false;
        }
        if (trail != null)
        {
            trail.gameObject.SetActive(false);
        }
        if (particleEffect != null)
        {
            particleEffect.gameObject.SetActive(false);
        }

        // Area damage runs only in level mode. PK bullets deal only the direct damage from
        // CheckCollisionWithGameObjects.
        if (GameManager.gameMode == GameManager.GameMode.LevelMode)
        {
            CheckBombRadius();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Called when a bullet passes through a tank instead of stopping. It deals direct damage and
    /// shows the effect, but does not set isOver, turn anything off or destroy the bullet.
    /// </summary>
    protected void PassExplode(Collision collision)
    {
        TankController _tankController = collision.gameObject.GetComponentInParent<TankController>();
        if (_tankController)
        {
            _tankController.AddDamage(power, this, false);
        }
        PKTankAI _pKTankAI = collision.gameObject.GetComponentInParent<PKTankAI>();
        if (_pKTankAI)
        {
            _pKTankAI.AddDamage(power, this);
        }

        if (explosionPrefab != null)
        {
            GameObject explosion = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            Destroy(explosion, 3.0f);
        }
    }
	
    /// <summary>
    /// Damages everything whose straight-line distance to the blast point is strictly less than
    /// bombRadius, at full power with no falloff. Enemy-target bullets hit EnemyAI units, and
    /// Player-target bullets hit tanks and engineers. Barrels, homes and Breakable-tagged objects
    /// are hit for either side. Example: with radius 3, an enemy 2.9 away takes the full power, and
    /// one exactly 3 away takes nothing.
    /// </summary>
    void CheckBombRadius()
    {
        if (bombRadius == 0)
        {
            return;
        }
        Vector3 pos = transform.position;
        if (target == Target.Enemy)
        {
            for (int i = 0; i < ListedMonoBehaviour<EnemyAI>.All.Count; i++)
            {
                EnemyAI enemy = ListedMonoBehaviour<EnemyAI>.All[i];
                if (Vector3.Distance(enemy.transform.position, pos) < bombRadius)
                {
                    enemy.AddDamage(power, false);
                }

            }
        }
        else if (target == Target.Player)
        {
            for (int i = 0; i < ListedMonoBehaviour<TankController>.All.Count; i++)
            {
                TankController tank = ListedMonoBehaviour<TankController>.All[i];
                if (Vector3.Distance(tank.transform.position, pos) < bombRadius)
                {
                    // Area hits pass no source bullet and show no screen effect.
                    tank.AddDamage(power, null, false);
                }
            }
            for (int i = 0; i < ListedMonoBehaviour<EngineerController>.All.Count; i++)
            {
                EngineerController engineerController = ListedMonoBehaviour<EngineerController>.All[i];
                if (Vector3.Distance(engineerController.transform.position, pos) < bombRadius)
                {
                    engineerController.AddDamage(power, false);
                }
            }
        }

        for (int i = 0; i < ListedMonoBehaviour<Barrel>.All.Count; i++)
        {
            Barrel barrel = ListedMonoBehaviour<Barrel>.All[i];
            if (Vector3.Distance(barrel.transform.position, pos) < bombRadius)
            {
                barrel.AddDamage(power);
            }
        }
        for (int i = 0; i < ListedMonoBehaviour<ProtectionHome>.All.Count; i++)
        {
            ProtectionHome home = ListedMonoBehaviour<ProtectionHome>.All[i];
            if (Vector3.Distance(home.transform.position, pos) < bombRadius)
            {
                home.AddDamage(power);
            }
        }
        // Breakables are looked up by tag on each blast; tagged objects without a BreakableObject
        // are skipped.
        GameObject[] objArray = GameObject.FindGameObjectsWithTag("Breakable");
        for (int i = 0; i < objArray.Length; i++)
        {
            if (Vector3.Distance(objArray[i].transform.position, pos) < bombRadius)
            {
                BreakableObject _breakableObject = objArray[i].GetComponent<BreakableObject>();
                if (_breakableObject)
                {
                    _breakableObject.StartBreak();
                }
            }
        }
    }

    /// <summary>
    /// Later assignments win. In level mode PenetrateBullet replaces the side layer, and a
    /// MortarBomb component overrides both. Outside level mode every bullet uses PKBullet, unless
    /// its cannonSet is a ThrowBullet.
    /// </summary>
    void SetLayer()
    {
        if (GameManager.gameMode == GameManager.GameMode.LevelMode)
        {
            if (target == Target.Enemy)
            {
                gameObject.layer = LayerMask.NameToLayer("PlayerBullet");
            }
            else if (target == Target.Player)
            {
                gameObject.layer = LayerMask.NameToLayer("EnemyBullet");
            }

            if (isPenetrateBullet)
            {
                gameObject.layer = LayerMask.NameToLayer("PenetrateBullet");
            }

            if (GetComponent<MortarBomb>() != null)
            {
                gameObject.layer = LayerMask.NameToLayer("NormalBullet");
            }
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("PKBullet");
            if (cannonSet && cannonSet.bulletType == CannonSet.BulletType.ThrowBullet)
            {
                gameObject.layer = LayerMask.NameToLayer("NormalBullet");
            }
        }
    }

    /// <summary>
    /// destroyAnyway decides whether a contact that matches no tag ends the bullet or leaves it
    /// flying.
    /// </summary>
    protected void CheckCollisionWithGameObjects(Collision collision, bool destroyAnyway)
    {
        if (isOver)
        {
            return;
        }
        if (GameManager.gameMode != GameManager.GameMode.LevelMode)
        {
            // Contacts with the shooter's own hierarchy are ignored.
            if (collision.gameObject.transform.root == shootParent)
            {
                return;
            }
            TankController _tankController = collision.gameObject.GetComponentInParent<TankController>();
            if (_tankController)
            {
                // In PK mode Explode runs no area pass, so this direct damage is the only damage.
                Explode();
                _tankController.AddDamage(power, this, false);
            }
            PKTankAI _pKTankAI = collision.gameObject.GetComponentInParent<PKTankAI>();
            if (_pKTankAI)
            {
                Explode();
                _pKTankAI.AddDamage(power, this);
            }
        }
        else
        {
            if (target == Target.Enemy && collision.gameObject.CompareTag("Enemy"))
            {
                Explode();
                EnemyAI enemy = collision.gameObject.GetComponent<EnemyAI>();
                if (bombRadius <= 0)
                {
                    enemy.AddDamage(power, false);
                }
            }
            else if (target == Target.Player && collision.gameObject.CompareTag("Player"))
            {
                Explode();
                if (bombRadius <= 0)
                {
                    // The hit sound plays before the hit-rate roll, so it is heard even on a miss.
                    if(hideScreenEffect)
                    {
                        SoundManager.PlayHitTankSound();
                    }else
                    {
                        SoundManager.PlayTankHitTankSound();
                    }
                    // Example: with hitRate 0.7, a roll of 0.42 damages the tank and a roll of
                    // 0.85 does not.
                    float rate = Random.Range(0f, 1f);
                    if (rate < hitRate)
                    {
                        collision.gameObject.GetComponent<TankController>().AddDamage(power, this, hideScreenEffect);
                    }
                }
            }
            else if (target == Target.Player && collision.gameObject.CompareTag("Engineer"))
            {
                Explode();
                if (bombRadius <= 0)
                {
                    EngineerController engineer = collision.gameObject.GetComponent<EngineerController>();
                    if (engineer)
                    {
                        engineer.AddDamage(power, hideScreenEffect);
                    }
                }
            }
            else if (collision.gameObject.CompareTag("Breakable"))
            {
                // A direct hit breaks a breakable whatever the bomb radius or target side.
                Explode();
                collision.gameObject.GetComponent<BreakableObject>().StartBreak();
            }
            else if (collision.gameObject.CompareTag("Barrel"))
            {
                Explode();
                if (collision.gameObject.GetComponent<Barrel>() && bombRadius <= 0)
                {
                    collision.gameObject.GetComponent<Barrel>().AddDamage(power);
                }
            }
            else if (collision.gameObject.CompareTag("Protection"))
            {
                Explode();
                if (bombRadius <= 0)
                {
                    collision.gameObject.GetComponent<ProtectionHome>().AddDamage(power);
                }
            }else
            {
                // Only the caller's flag decides whether an unmatched object, such as a wall, ends
                // the bullet.
                if (destroyAnyway)
                {
                    Explode();
                }
            }
        }

    }

    public Target GetTarget()
    {
        return target;
    }

    public void ExplodeDelay(float delay)
    {
        if (GameManager.gameMode != GameManager.GameMode.LevelMode)
        {
            // Invoke finds Explode by name, so the protected method can be called after a delay.
            // This only happens outside level mode.
            Invoke("Explode", delay);
        }
    }
}
