using UnityEngine;

/// <summary>
/// A tank's gun. Its owner calls Fire (or FireThrow for a mortar) every autoFireTime: each call
/// shoots one bullet from every start point, and after maxShootsInRow calls it reloads for
/// reloadTime. Bullets carry the tank's CannonSet, the tank root as shootParent and their life.
/// </summary>
public class Cannon : MonoBehaviour
{
    public enum BulletType
    {
        BounceBullet,
        MortarBomb,
    }

    public BulletType bulletType;
    public GameObject bulletPrefab;
    public Transform[] bulletStartPoints = new Transform[1];
    public float autoFireTime = 0f;
    public int maxShootsInRow = 1;
    public float power = 1f;
    /// <summary>
    /// 0 keeps the bullet prefab's own speed.
    /// </summary>
    public float bulletSpeed = 0f;
    public float bulletScale = 1f;
    public int passWallTime = 0;
    public float reloadTime = 1f;

    CannonSet cannonSet;
    BaseBullet.Target target;
    int shootsInRow;
    float reloadLeft;

    void Awake()
    {
        cannonSet = transform.root.GetComponentInChildren<CannonSet>();
        // The player's shells fly at enemies, everyone else's at the player.
        target = transform.root.GetComponent<TankController>() ? BaseBullet.Target.Enemy : BaseBullet.Target.Player;
    }

    void Update()
    {
        reloadLeft -= Time.deltaTime;
    }

    public void Fire()
    {
        if (!Shoot())
        {
            return;
        }
        for (int i = 0; i < bulletStartPoints.Length; i++)
        {
            BaseBullet bullet = CreateBullet(bulletStartPoints[i]);
            bullet.StartMove(target, power * bullet.power, (int)bulletSpeed);
            if (cannonSet)
            {
                bullet.ExplodeDelay(cannonSet.GetBulletKeepTime());
            }
        }
    }

    /// <summary>
    /// Throws at the nearest other tank, or 10 units ahead when there is none.
    /// </summary>
    public void FireThrow()
    {
        Vector3 point = transform.position + transform.forward * 10f;
        float distance = float.MaxValue;
        foreach (TankController tank in TankController.All)
        {
            CheckThrowTarget(tank.transform, ref point, ref distance);
        }
        foreach (PKTankAI tank in PKTankAI.All)
        {
            CheckThrowTarget(tank.transform, ref point, ref distance);
        }
        FireThrow(point);
    }

    /// <summary>
    /// Each start point throws as far as the point lies, along its own facing.
    /// </summary>
    public void FireThrow(Vector3 point)
    {
        if (!Shoot())
        {
            return;
        }
        Vector3 p = transform.position;
        float distance = Vector3.Distance(new Vector3(p.x, 0, p.z), new Vector3(point.x, 0, point.z));
        for (int i = 0; i < bulletStartPoints.Length; i++)
        {
            Transform start = bulletStartPoints[i];
            Vector3 forward = start.forward;
            forward.y = 0;
            Vector3 end = start.position + forward.normalized * distance;
            end.y = point.y;
            BaseBullet bullet = CreateBullet(start);
            if (bulletSpeed > 0)
            {
                bullet.speed = (int)bulletSpeed;
            }
            bullet.StartMove(target, end, power * bullet.power);
        }
    }

    /// <summary>
    /// A revived tank starts with a full round and no reload.
    /// </summary>
    public void CleanBullet()
    {
        shootsInRow = 0;
        reloadLeft = 0;
    }

    bool Shoot()
    {
        if (reloadLeft > 0)
        {
            return false;
        }
        shootsInRow++;
        if (shootsInRow >= maxShootsInRow)
        {
            shootsInRow = 0;
            reloadLeft = reloadTime;
        }
        return true;
    }

    BaseBullet CreateBullet(Transform start)
    {
        GameObject obj = (GameObject)Instantiate(bulletPrefab, start.position, start.rotation);
        obj.transform.localScale *= bulletScale;
        BaseBullet bullet = obj.GetComponent<BaseBullet>();
        // Set before StartMove, which picks the layer from the CannonSet.
        bullet.cannonSet = cannonSet;
        bullet.shootParent = transform.root;
        bullet.passWallTime += passWallTime;
        if (cannonSet)
        {
            bullet.passTankTime = cannonSet.passTankLevel;
            // wallBackLevel starts at 1, which is the prefab's bounces.
            bullet.bounces += cannonSet.wallBackLevel - 1;
        }
        return bullet;
    }

    void CheckThrowTarget(Transform tank, ref Vector3 point, ref float distance)
    {
        float d = Vector3.Distance(transform.position, tank.position);
        if (tank.root != transform.root && tank.gameObject.activeInHierarchy && d < distance)
        {
            distance = d;
            point = tank.position;
        }
    }
}
