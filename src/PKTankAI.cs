/*
 * AI opponent tank. At most every 0.3 s it retargets to the nearest tank, the player or another
 * AI; then it turns its cannon toward that tank and fires on the cannon's timer. It steers to a
 * health position below 40% health and to a crown in crown mode, and otherwise circles random
 * navmesh points near its target. On death the shooter gets experience and kill credit. Outside
 * endless mode the tank respawns five seconds later at a PKStartPoint position. Random skills set
 * its level; each skill also enlarges the tank and slows it.
 */
using UnityEngine;
using System;

public class PKTankAI : ListedMonoBehaviour<PKTankAI>
{
    public Cannon cannon;

    [HideInInspector]
    public NavMeshAgent nav;
    public GameObject explosionPrefab;

    Transform attackTarget;

    bool isOnTheWay = false;
    float closeKeepTime = 0f;

    float fireTime = 0f;

    PKHealthBar healthBar;

    public float health;
    public float maxHealth;

    float reflashNeed = 0.3f;
    float reflashTime = 0f;

    [HideInInspector]
    public CannonSet cannonSet;

    int tankLevel = 0;
    float tankEX = 0f;

    Transform healthPoint;

    Transform crownPoint;

    [HideInInspector]
    public int score = 0;
    [HideInInspector]
    public int killCount = 0;
    [HideInInspector]
    public int byKillCount = 0;
    [HideInInspector]
    public int crownCount = 0;

    [HideInInspector]
    public bool isAlive = true;

    [HideInInspector]
    public string tankName;

    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        // The base speed is cut once here, and later skill and level steps keep multiplying this
        // same value.
        nav.speed = nav.speed * 0.9f;

        // The inspector health value becomes the cap, so each tank starts at full health.
        maxHealth = health;
        healthBar = PKHealthBar.Create(this);

        cannonSet = GetComponentInChildren<CannonSet>();
        if (GameManager.gameMode != GameManager.GameMode.EndlessMode)
        {
            cannonSet.AddStartShield();
        }
       
        // Skill setup runs 0.1 s later. It also writes the name onto the health bar created above,
        // so that bar must exist first.
        Invoke("SetBeginCannonValue",0.1f);

        killCount = 0;
        byKillCount = 0;
        crownCount = 0;
    }


    void Update()
    {
       
        FindTargetUpdate();
        CannonUpdate();
        FireUpdate();

        // The found health or crown transform is cached and looked up again only once it compares
        // equal to null, as a destroyed object does.
        if ((health/maxHealth) < 0.4f)
        {
            if (healthPoint == null)
            {
                healthPoint = EXManager.FindNearestHealthPos(transform.position);
            }
           
            if (healthPoint)
            {
                nav.SetDestination(healthPoint.transform.position);
            }
           
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            if (crownPoint == null)
            {
                crownPoint = EXManager.FindCrownPos(transform.position);
            }

            if (crownPoint)
            {
                nav.SetDestination(crownPoint.transform.position);
            }
        }

        // Approach cycle: pick a point near the target and drive to it. A new point is picked when
        // within 2 units of the current one, or after time spent within 2 units of the target.
        // closeKeepTime starts at 0, so the first close frame repicks at once; after that it
        // repicks every 0.5 s.
        if (attackTarget != null)
        { 
            if (!isOnTheWay)
            {
                isOnTheWay = true;
                Vector3 randomPos = Vector3.zero;
                // Samples within 4 units of the target, or of this tank when it is already that
                // close.
                RandomPoint(attackTarget.position, 4f, out randomPos);
                
                nav.SetDestination(randomPos);
                
            }
            else
            {
                if (nav.remainingDistance < 2f)
                {
                    isOnTheWay = false;
                }

                if (Vector3.Distance(transform.position,attackTarget.position) < 2f)
                {
                    closeKeepTime -= Time.deltaTime;
                    if ( closeKeepTime <= 0)
                    {
                        isOnTheWay = false;
                        closeKeepTime = 0.5f;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Starts from the player tank at All[0], which must exist, and switches to any other AI tank
    /// that is closer. Resetting the timer to 0 drops any overshoot past 0.3 s.
    /// </summary>
    public void FindTargetUpdate()
    {
        reflashTime += Time.deltaTime;
        if(reflashTime < reflashNeed)
        {
            return;
        }
        reflashTime = 0f;

        attackTarget = TankController.All[0].transform;

        for (int i = 0; i < PKTankAI.All.Count;i++ )
        {
            if (PKTankAI.All[i]!=this)
            {
                if (Vector3.Distance(transform.position, PKTankAI.All[i].transform.position) < Vector3.Distance(transform.position, attackTarget.position))
                {
                    attackTarget = PKTankAI.All[i].transform;
                }

            }
        }


    }

    public void CannonUpdate()
    {
        if (attackTarget != null)
        {
            // Slerp factor 10 × deltaTime: at 60 fps each frame closes about a sixth of the
            // remaining angle.
            RotateToDirection(cannon.transform, attackTarget.position - cannon.transform.position, 10f);
        }
    }

    public void FireUpdate()
    {
        if (attackTarget != null)
        {
            fireTime += Time.deltaTime;
            // Fires once the time since the last shot passes autoFireTime. Mortar bombs use the
            // thrown shot instead of Fire.
            if (fireTime > cannon.autoFireTime)
            {
                fireTime = 0;
                if (cannon.bulletType == Cannon.BulletType.MortarBomb)
                {
                    cannon.FireThrow();
                }
                else
                {
                    cannon.Fire();
                }

            }
        }
    }

    /// <summary>
    /// Order of steps: the attacker's double-hit roll (×1.5), this tank's armor scale, a chance of
    /// +1 health when the bullet's power is at least 1, then the subtraction. Example: power 10
    /// with a double hit and armor 0.8 deals 12.
    /// </summary>
    public void AddDamage(float power,BaseBullet bullet = null)
    {
        if (!isAlive)
        {
            return;
        }
        
        bool doubleHit = false;
        if (bullet && bullet.cannonSet)
        {
            // Integer Range(0, 100) yields 0 to 99, so a rate of 30 succeeds on 30 of the 100
            // outcomes.
            float rate = UnityEngine.Random.Range(0, 100);
            if (rate < bullet.cannonSet.doubleHitRate)
            {
                doubleHit = true;
                power *= 1.5f;
            }
        }

        if (cannonSet)
        {
            power *= cannonSet.GetArmorScale();
            if (bullet && bullet.power >= 1f)
            {
                float rate = UnityEngine.Random.Range(0, 100);
                if (rate < cannonSet.byHitAddHealthRate)
                {
                    health += 1f;
                }
            }
        }
  
        health -= power;

        // The +1 heal can lift health above max when the hit is smaller than 1, so it is clamped
        // here.
        if (health > maxHealth)
        {
            health = maxHealth;
        }

        if (health <= 0f)
        {
            health = 0f;

            Explode();

            // The shooter is credited by its component. A player kill adds tankLevel × 5
            // experience to the player panel and may heal the player. An AI kill gives the same
            // amount to that AI.
            if (bullet && bullet.shootParent)
            {
                TankController tc = bullet.shootParent.GetComponent<TankController>();
                if (tc)
                {
                    PlayerEXPane.Instance.AddEX(tankLevel * 5);
                    tc.AddKillCount();

                    if (tc.cannonSet.destroyAddHealthRate > 0)
                    {
                        float rate = UnityEngine.Random.Range(0f, 100f);
                        if (rate < tc.cannonSet.destroyAddHealthRate)
                        {
                            tc.AddHealth(1f); 
                        }

                    }
                }

                PKTankAI PKAI = bullet.shootParent.GetComponent<PKTankAI>();
                if (PKAI)
                {
                    PKAI.AddEX(tankLevel * 5);
                    PKAI.killCount ++;
                }
                 
            }
        }

        // The shown number is the final damage after the double-hit and armor steps, even on a
        // killing hit.
        if (doubleHit)
        {
            HitWord.CreateHitNumber(power, transform.position, HitWord.Type.HitNumberEnemyDouble);
        }
        else
        {
            HitWord.CreateHitNumber(power, transform.position, HitWord.Type.HitNumberEnemyNormal);
        }

    }

    /// <summary>
    /// The isAlive guard makes a second call do nothing, so a tank explodes and dies only once.
    /// </summary>
    void Explode()
    {
        if (isAlive == false)
        {
            return;
        }

        isAlive = false;

        // Sound plays only when the stored sound_enabled flag is 1; an unset flag defaults to on.
        if (GetComponent<AudioSource>() != null && PlayerPrefs.GetInt("sound_enabled", 1) == 1)
        {
            // The tank is hidden or destroyed at once, so the sound plays from a source of its own.
            AudioSource.PlayClipAtPoint(GetComponent<AudioSource>().clip, transform.position);
        }

        if (explosionPrefab)
        {
            GameObject o = (GameObject)Instantiate(explosionPrefab, transform.position, Quaternion.identity);
            Destroy(o, 3f);
        }

        AIDie();
    }

    /// <summary>
    /// Endless mode destroys the tank. Other modes hide it and its health bar and schedule ReLive
    /// after five seconds.
    /// </summary>
    void AIDie()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
            Invoke("ReLive", 5f);
            healthBar.gameObject.SetActive(false);
        }

        // byKillCount counts this tank's own deaths.
        byKillCount ++;

        if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            // Half the crowns are dropped, rounded up: 5 crowns gives 2 + 1 = 3 dropped and 2
            // kept.
            int count = (crownCount / 2 + crownCount % 2);
            EXManager.Instance.CreateCrown(transform.position,count);
            crownCount -= count;
        }
    }

    /// <summary>
    /// Respawn restores full health, clears bullets, moves to a random used start point and adds
    /// the start shield again.
    /// </summary>
    void ReLive()
    {
        isAlive = true;
        gameObject.SetActive(true);

        health = maxHealth;
        cannon.CleanBullet();

        Transform p = PKStartPoint.Instance.GetRandomPoint();
        transform.position = p.transform.position;
        transform.rotation = p.transform.rotation;

        healthBar.gameObject.SetActive(true);

        cannonSet.AddStartShield();
    }

    /// <summary>
    /// In endless mode the tank level equals the number of random skills rolled, each one costing
    /// 2% speed. Other modes get a fixed level 1 with one skill and a 3% slowdown.
    /// </summary>
    void SetBeginCannonValue()
    {
        tankName = PKDataReader.GetRandomAIName();   
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            // The skill count comes from a band picked by player level. Integer Range excludes the
            // end, so levels up to 5 give 1–4 skills and level 12 gives 10–14.
            int end = 10;
            int begin = 1;
            if (PlayerEXPane.Instance.playerLevel <= 5)
            {
                begin = 1;
                end = 5;
            }
            else if (PlayerEXPane.Instance.playerLevel <= 10)
            {
                begin = 5;
                end = 10;
            }
            else if (PlayerEXPane.Instance.playerLevel <= 15)
            {
                begin = 10;
                end = 15;
            }
            else if (PlayerEXPane.Instance.playerLevel <= 20)
            {
                begin = 15;
                end = 20;
            }
            else if (PlayerEXPane.Instance.playerLevel <= 25)
            {
                begin = 20;
                end = 25;
            }
            else
            {
                begin = 25;
                end = 30;
            }

            int count = UnityEngine.Random.Range(begin, end);
            for (int i = 0; i < count; i++)
            {
                cannonSet.RandomAddSkill();
                nav.speed = nav.speed * 0.98f;
            }

            // Example: 4 skills give scale 1.16 and speed 0.98⁴ ≈ 0.922 of the value after Start.
            float scale = 1.0f + count * 0.04f;
            transform.localScale = transform.localScale * scale;

            tankLevel = count;
            healthBar.nameLabel.text = tankName;

            // Example for level 4: GetLevelNeedEX(3) = 30, so 30 × 4 × 6 / 2 = 360, plus a random
            // 0 to 90 in steps of 10.
            score = (int)(GetLevelNeedEX(tankLevel - 1) * tankLevel * 6 / 2f + (UnityEngine.Random.Range(0, 10) * 10));

        }
        else
        {
            tankLevel = 1;
            cannonSet.RandomAddSkill();
            nav.speed = nav.speed * 0.97f;
            float scale = 1.0f + 1 * 0.04f;
            transform.localScale = transform.localScale * scale;

            healthBar.nameLabel.text = tankName;
            score = 0;
        }

    }

    /// <summary>
    /// Each level-up adds one random skill, grows the tank 4% and cuts its speed 3%.
    /// </summary>
    void AddLevel()
    {
        tankLevel++;
        cannonSet.RandomAddSkill();

        transform.localScale = transform.localScale * 1.04f;
        nav.speed = nav.speed * 0.97f;

        healthBar.nameLabel.text = tankName;
    }

    /// <summary>
    /// Incoming ex is doubled first. Score takes the doubled value as an int times 10, before
    /// addEXScale applies. At most one level is gained per call, and the leftover carries over.
    /// Example with scale 1: ex 15 gives 30, score +300, and 30 ≥ 10 leaves 20 at level 2.
    /// </summary>
    public void AddEX(float ex)
    {
        ex *= 2;
        score += (int)ex * 10;
        if (cannonSet)
        {
            ex = ex * cannonSet.addEXScale;
        }

        tankEX += ex;

        if (tankEX >= GetLevelNeedEX(tankLevel))
        {
            tankEX -= GetLevelNeedEX(tankLevel);
            
            AddLevel();
        }
    }

    /// <summary>
    /// Linear curve: level n needs 10 × n experience.
    /// </summary>
    public float GetLevelNeedEX(int level)
    {
        return level * 10;
    }

    /// <summary>
    /// Takes a horizontal offset inside the given radius, then snaps to the closest navmesh edge.
    /// If no edge is found, the center itself is returned. attackTarget must be set.
    /// </summary>
    public void RandomPoint(Vector3 center, float range, out Vector3 result) {
        if (Vector3.Distance(transform.position, attackTarget.position) <= range)
        {
            center = transform.position;
        }
        
        NavMeshHit hit;

        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * range;
        Vector3 point = center + new Vector3(randomDirection.x,0,randomDirection.z);

        if (!NavMesh.FindClosestEdge(point, out hit, NavMesh.AllAreas))
        {
            result = center;
            return;
        }
        result = hit.position;
    }

    /// <summary>
    /// A zero direction is skipped, since LookRotation has no defined facing for it.
    /// </summary>
    public void RotateToDirection(Transform _transform, Vector3 direction, float rotationSpeed)
    {
        if (direction != Vector3.zero)
        {
            Quaternion rotation = Quaternion.LookRotation(direction);
            _transform.rotation = Quaternion.Slerp(_transform.rotation, rotation, rotationSpeed * Time.deltaTime);
        }
    }
    /// <summary>
    /// Joins one random entry from the first list with one from the second.
    /// </summary>
    public string GetRandomName()
    {
        string[] front = {"超级","张","柳","天才","牛叉","@##@","YO","蝴蝶","红色的","不要","猴急的"};
        string[] end = {"帝国","奇偶","美女","狐狸","不能","熊","官方的","韩国","刀女","老牛","减肥"};

        string s = string.Empty;
        s += front[UnityEngine.Random.Range(0,front.Length)];
        s += end[UnityEngine.Random.Range(0,end.Length)];

        return s;
    }

    /// <summary>
    /// Ranking key: a primary value times a factor plus a tiebreak. The tiebreak can't overtake
    /// while it stays under the factor. Example: 3 kills at level 7 gives 307.
    /// </summary>
    public int GetModeScore()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            //无尽模式比分级
            return score * 10 + tankLevel;
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            //Mast桅杆收集模式比皇冠，同数量比击杀
            return crownCount * 100 + killCount;
        }
        else
        {
            //普通模式比击杀，同数量比分级
            return killCount * 100 + tankLevel;
        }
    }

    /// <summary>
    /// Scoreboard value; GetModeSecondScore returns the tiebreak part of GetModeScore for the same
    /// mode.
    /// </summary>
    public int GetModeShowScore()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            return score;
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            return crownCount;
        }
        else
        {
            return killCount;
        }
    }

    public int GetModeSecondScore()
    {
        if (GameManager.gameMode == GameManager.GameMode.EndlessMode)
        {
            return tankLevel;
        }
        else if (GameManager.gameMode == GameManager.GameMode.CrownMode)
        {
            return killCount;
        }
        else
        {
            return tankLevel;
        }
    }

}
