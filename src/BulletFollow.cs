/*
 * Homing add-on that steers the BaseBullet on the same object toward the first target found within
 * range. Each physics step it searches the TankController or EnemyAI list, depending on the
 * bullet's target side. On a match it stops for that step, and from the next step it turns toward
 * the target and sets the velocity along forward. It drops the target once it leaves range.
 */
using UnityEngine;

public class BulletFollow : MonoBehaviour
{
    private BaseBullet baseBullet;
    private GameObject point;
    private Transform target;
    public float rotateSpeed = 1f;
    public float range = 10f;
	// Use this for initialization
	void Start ()
    {
        baseBullet = gameObject.GetComponent<BaseBullet>();
        // Child helper at the bullet's origin; LookAt on it gives the needed turn in the bullet's
        // local frame.
        point = new GameObject();
        point.transform.parent = transform;
        point.transform.localPosition = Vector3.zero;
    }

    void FixedUpdate()
    {
        if (baseBullet == null)
        {
            return;
        }
        if (baseBullet.isOver)
        {
            return;
        }
        if (target == null)
        {
            if (baseBullet.GetTarget() == BaseBullet.Target.Player)
            {
                if (target == null)
                {
                    for (int i = 0; i < ListedMonoBehaviour<TankController>.All.Count; i++)
                    {
                        TankController player = ListedMonoBehaviour<TankController>.All[i];
                        // The first unit in list order within range wins, not the nearest one. The
                        // return delays steering until the next step.
                        if (Vector3.Distance(transform.position, player.transform.position) <= range)
                        {
                            target = player.transform;
                            return;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < ListedMonoBehaviour<EnemyAI>.All.Count; i++)
                {
                    EnemyAI enemy = ListedMonoBehaviour<EnemyAI>.All[i];
                    if (Vector3.Distance(transform.position, enemy.transform.position) <= range)
                    {
                        target = enemy.transform;
                        return;
                    }
                }
            }
        }
        
        if (target)
        {
            point.transform.LookAt(target.position);
            // Euler angles run 0–360, so each is read as a signed offset (-180 to 180): a target
            // slightly to the left is a small turn left.
            Vector3 offset = point.transform.localRotation.eulerAngles;
            // Example: a target 30 degrees to the right, with rotateSpeed 1 and a 0.02 s step,
            // turns the bullet about 0.6 degrees, so turning eases as the offset shrinks.
            transform.eulerAngles += rotateSpeed * Time.deltaTime * new Vector3(Mathf.DeltaAngle(0, offset.x), Mathf.DeltaAngle(0, offset.y), Mathf.DeltaAngle(0, offset.z));

            GetComponent<Rigidbody>().velocity = transform.forward * baseBullet.speed * Time.deltaTime;

            if (Vector3.Distance(transform.position, target.position) > range)
            {
                // Clearing the target makes the next step search again.
                target = null;
            }
        }
        
    }

}
