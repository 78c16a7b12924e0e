using UnityEngine;

/// <summary>
/// The player's tank (All[0]). The left joystick drives it; the right one turns the cannon and
/// fires, or for a mortar moves a MortarAim and throws where it is let go. It takes damage and dies
/// like PKTankAI and revives through Gameplay. Blueprints: the 量子盾 shield charges, the 修理箱
/// heal on a hit, the 吸血装置 heal on a kill and the 爆破弹 double-hit rate.
/// </summary>
public class TankController : ListedMonoBehaviour<TankController>
{
    public float maxLife = 10f;
    public float tankMoveSpeed = 5f;
    public Cannon cannon;
    public GameObject explosionPrefab;

    [HideInInspector]
    public CannonSet cannonSet;
    [HideInInspector]
    public float life;
    /// <summary>
    /// The longest time without damage in this battle.
    /// </summary>
    [HideInInspector]
    public float noHitTime;
    [HideInInspector]
    public float aliveTime;
    [HideInInspector]
    public float runLength;

    bool isAlive = true;
    float hitFreeTime;
    float fireTime;
    Joystick moveJoystick;
    Joystick attackJoystick;
    MortarAim mortarAim;
    EngineerBar lifeBar;

    protected override void Awake()
    {
        base.Awake();
        cannonSet = GetComponentInChildren<CannonSet>();
        life = maxLife;
    }

    void Start()
    {
        moveJoystick = GameCanvasManager.Instance.moveJoystick;
        attackJoystick = GameCanvasManager.Instance.attackJoystick;
        lifeBar = EngineerBar.Create(EngineerBar.Type.Line);
        lifeBar.bar.color = Color.green;
        lifeBar.transform.localScale *= 0.5f;

        if (GameManager.gameMode == GameManager.GameMode.TimeMode || GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            cannonSet.AddStartShield();
        }
        if (cannonSet.pkShield)
        {
            cannonSet.pkShield.Show(BluePointManager.GetShieldCount());
        }
        cannonSet.doubleHitRate += BluePointManager.GetCurrentValue(BluePointManager.BlueType.DoubleHit);
    }

    void Update()
    {
        lifeBar.transform.position = HealthBar.WorldToUI(transform.position + new Vector3(0, 2, 0));
        lifeBar.bar.fillAmount = life / maxLife;
        if (!GameCanvasManager.Instance.gamePlay.isPlaying())
        {
            return;
        }
        aliveTime += Time.deltaTime;
        hitFreeTime += Time.deltaTime;
        noHitTime = Mathf.Max(noHitTime, hitFreeTime);
        Move();
        Attack();
    }

    void Move()
    {
        if (!moveJoystick.isMoving || moveJoystick.offset == Vector2.zero)
        {
            return;
        }
        Vector3 direction = new Vector3(moveJoystick.offset.x, 0, moveJoystick.offset.y);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), 10f * Time.deltaTime);
        Vector3 step = direction * tankMoveSpeed * Time.deltaTime;
        transform.position += step;
        runLength += step.magnitude;
    }

    void Attack()
    {
        bool isMortar = cannon.bulletType == Cannon.BulletType.MortarBomb;
        if (mortarAim && !attackJoystick.isMoving)
        {
            cannon.FireThrow(GetAimPoint());
            Destroy(mortarAim.gameObject);
        }
        if (!attackJoystick.isMoving)
        {
            return;
        }
        Vector3 direction = new Vector3(attackJoystick.offset.x, 0, attackJoystick.offset.y);
        if (isMortar)
        {
            if (!mortarAim)
            {
                mortarAim = MortarAim.Create(this, attackJoystick);
            }
            direction = GetAimPoint() - cannon.transform.position;
            direction.y = 0;
        }
        if (direction != Vector3.zero)
        {
            cannon.transform.rotation = Quaternion.LookRotation(direction);
        }
        // Fired like PKTankAI: at most once per autoFireTime, the cannon keeping its reload.
        fireTime += Time.deltaTime;
        if (!isMortar && fireTime > cannon.autoFireTime)
        {
            fireTime = 0;
            cannon.Fire();
        }
    }

    Vector3 GetAimPoint()
    {
        Vector3 markPosition = mortarAim.aimMark.transform.position;
        return new Vector3(markPosition.x, transform.position.y, markPosition.z);
    }

    public void AddDamage(float power, BaseBullet bullet, bool hideScreenEffect)
    {
        if (!isAlive)
        {
            return;
        }
        if (bullet && cannonSet.pkShield && cannonSet.pkShield.Block())
        {
            return;
        }
        if (bullet && bullet.cannonSet && UnityEngine.Random.Range(0, 100) < bullet.cannonSet.doubleHitRate)
        {
            power *= 1.5f;
        }
        power *= cannonSet.GetArmorScale();
        if (bullet && bullet.power >= 1f && UnityEngine.Random.Range(0, 100) < cannonSet.byHitAddHealthRate)
        {
            life += 1f;
        }
        // 修理箱: a chance to win back 10% of the life.
        if (UnityEngine.Random.Range(0f, 100f) < BluePointManager.GetHitHealthRandom())
        {
            life += maxLife * 0.1f;
        }
        life = Mathf.Min(life - power, maxLife);
        hitFreeTime = 0;
        HitWord.CreateHitNumber(power, transform.position, HitWord.Type.HitNumberPlayer);
        if (!hideScreenEffect)
        {
            Camera.main.GetComponent<CameraFollow>().Shake(0.3f);
        }
        if (life <= 0f)
        {
            life = 0f;
            Die(bullet);
        }
    }

    void Die(BaseBullet bullet)
    {
        isAlive = false;
        if (GetComponent<AudioSource>() != null && SoundManager.CanPlay())
        {
            // The tank is hidden or destroyed at once, so the sound plays from a source of its own.
            AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
        }
        if (explosionPrefab)
        {
            Destroy(Instantiate(explosionPrefab, transform.position, Quaternion.identity), 3f);
        }
        string killName = string.Empty;
        if (GameManager.gameMode != GameManager.GameMode.LevelMode)
        {
            PlayerEXPane exPane = PlayerEXPane.Instance;
            // As for an opponent's death: the killer gets level×5 EX and the kill.
            PKTankAI killer = bullet && bullet.shootParent ? bullet.shootParent.GetComponent<PKTankAI>() : null;
            if (killer)
            {
                killer.AddEX(exPane.playerLevel * 5);
                killer.killCount++;
                killName = killer.tankName;
            }
            exPane.byKillCount++;
            if (GameManager.gameMode == GameManager.GameMode.CrownMode)
            {
                int count = exPane.crownCount / 2 + exPane.crownCount % 2;
                EXManager.Instance.CreateCrown(transform.position, count);
                exPane.crownCount -= count;
            }
        }
        if (mortarAim)
        {
            Destroy(mortarAim.gameObject);
        }
        gameObject.SetActive(false);
        lifeBar.gameObject.SetActive(false);
        GameCanvasManager.Instance.gamePlay.PlayerDie(killName);
    }

    /// <summary>
    /// Back at a random start point with full life and a new start shield.
    /// </summary>
    public void ReLive()
    {
        isAlive = true;
        gameObject.SetActive(true);
        lifeBar.gameObject.SetActive(true);
        life = maxLife;
        cannon.CleanBullet();
        Transform startPoint = PKStartPoint.Instance.GetRandomPoint();
        transform.position = startPoint.position;
        transform.rotation = startPoint.rotation;
        cannonSet.AddStartShield();
    }

    public void AddHealth(float value)
    {
        life = Mathf.Min(life + value, maxLife);
    }

    public bool GetIsAlive()
    {
        return isAlive;
    }

    /// <summary>
    /// A kill: counted on PlayerEXPane, and 吸血装置 heals its share of the life.
    /// </summary>
    public void AddKillCount()
    {
        PlayerEXPane.Instance.killCount++;
        AddHealth(maxLife * BluePointManager.GetDestroyHealth());
    }
}
