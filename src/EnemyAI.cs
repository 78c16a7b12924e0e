using UnityEngine;

/// <summary>
/// Enemy of the level mode. Unless startStatic it drives toward the player's tank; it turns its
/// cannon to the tank and fires within attackRange. The player's shells may hit double (爆破弹);
/// at 0 lifes it dies: a kill heals the player (吸血装置) and may drop a box (幸运装置).
/// </summary>
public class EnemyAI : ListedMonoBehaviour<EnemyAI> {
    public NavMeshAgent nav;
    public Animator animator;
    public Cannon cannon;
    public GameObject explosionPrefab;
    public GroundBlack.BlackType blackType;
    public float maxLifes = 10;
    public float attackRange = 10;
    public bool startStatic;

    float lifes;
    float fireTime;
    bool isLive = true;
    EngineerBar healthBar;

    void Start() {
        lifes = maxLifes;
        healthBar = EngineerBar.Create(EngineerBar.Type.Line);
        healthBar.bar.color = Color.red;
        healthBar.transform.localScale *= 0.5f;
    }

    void Update() {
        healthBar.transform.position = HealthBar.WorldToUI(transform.position + new Vector3(0, 2, 0));
        if (!GameCanvasManager.Instance.gamePlay.isPlaying()) {
            return;
        }
        Vector3 target = TankController.All[0].transform.position;
        if (!startStatic) {
            nav.SetDestination(target);
        }
        Vector3 direction = target - cannon.transform.position;
        direction.y = 0;
        if (direction != Vector3.zero) {
            cannon.transform.rotation = Quaternion.Slerp(cannon.transform.rotation, Quaternion.LookRotation(direction), 10 * Time.deltaTime);
        }
        fireTime += Time.deltaTime;
        if (direction.magnitude < attackRange && fireTime > cannon.autoFireTime) {
            fireTime = 0;
            if (cannon.bulletType == Cannon.BulletType.MortarBomb) {
                cannon.FireThrow();
            }
            else {
                cannon.Fire();
            }
        }
    }

    /// <summary>
    /// isBarrel: the damage comes from a barrel's blast, not from the player's shell.
    /// </summary>
    public void AddDamage(float power, bool isBarrel) {
        if (!isLive) {
            return;
        }
        bool doubleHit = !isBarrel && BluePointManager.IsDoubleHit();
        if (doubleHit) {
            power *= 2;
        }
        lifes -= power;
        healthBar.bar.fillAmount = lifes / maxLifes;
        HitWord.CreateHitNumber(power, transform.position, doubleHit ? HitWord.Type.HitNumberEnemyDouble : HitWord.Type.HitNumberEnemyNormal);
        if (lifes <= 0) {
            Die();
        }
    }

    void Die() {
        isLive = false;
        Vector3 p = transform.position;
        if (explosionPrefab) {
            Destroy(Instantiate(explosionPrefab, p, Quaternion.identity), 3f);
        }
        GroundBlack.Create(p, blackType);
        if (blackType == GroundBlack.BlackType.APC) {
            RagdollBomb.Create(p);
        }
        if (blackType == GroundBlack.BlackType.HumanSack) {
            HumanBlood.Create(p);
        }
        // The player gets EX as for a level-1 PK kill, so the level's score counts its kills.
        PlayerEXPane.Instance.AddEX(5);
        TankController player = TankController.All[0];
        float heal = BluePointManager.GetDestroyHealth();
        if (heal > 0) {
            player.AddHealth(player.maxLife * heal);
        }
        if (Random.Range(0f, 100f) < 20 + BluePointManager.GetBoxRandomAdd()) {
            PowerBox.Create(p + new Vector3(0, 0.15f, 0), (PowerBox.PowerType)Random.Range(1, 4));
        }
        Destroy(healthBar.gameObject);
        Destroy(gameObject);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        // Out of All by now (Destroy ends the frame), so LevelMission no longer counts this goal.
        if (!isLive) {
            GameCanvasManager.Instance.gamePlay.CheckGameOver();
        }
    }
}
