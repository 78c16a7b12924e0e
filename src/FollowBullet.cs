/*
 * Homing missile that flies straight for its first second, then picks the nearest tank other than
 * its shooter and turns toward it each frame. The first TankController is the starting candidate,
 * and any PKTankAI closer to the bullet replaces it. Once a target is held, RotateToDirection
 * slerps the heading, and the velocity is reset along forward at the set speed. A Bound or Dice
 * contact explodes it at once, and other contacts go to the shared hit check.
 */
using UnityEngine;

public class FollowBullet : BaseBullet
{
    private Transform followTarget;
    private float beginTime;
	// Use this for initialization
	void Start ()
    {
        if (shootParent)
        { 
            // Lifts the bullet to one unit above the shooter's height.
            transform.position = new Vector3(transform.position.x, shootParent.transform.position.y + 1, transform.position.z);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        beginTime += Time.deltaTime;
        // One second of straight flight before homing, counted from the first Update.
        if (beginTime < 1)
        {
            return;
        }
        if (followTarget==null)
        {
            // A destroyed target compares equal to null, so the search runs again.
            followTarget = ListedMonoBehaviour<TankController>.All[0].transform;
            if (followTarget == shootParent)
            {
                followTarget = null;
            }
            for (int i = 0; i < ListedMonoBehaviour<PKTankAI>.All.Count; i++)
            {
                if (ListedMonoBehaviour<PKTankAI>.All[i].transform != shootParent)
                {
                    if (followTarget != null)
                    {
                        if (Vector3.Distance(transform.position, ListedMonoBehaviour<PKTankAI>.All[i].transform.position)<Vector3.Distance(transform.position,followTarget.position))
                        {
                            followTarget = ListedMonoBehaviour<PKTankAI>.All[i].transform;
                        }
                    }
                    else
                    {
                        followTarget = ListedMonoBehaviour<PKTankAI>.All[i].transform;
                    }
                }
            }
        }
        else
        {
            // The target is kept until it is destroyed; it is not re-chosen when another tank
            // comes closer.
            RotateToDirection(transform, followTarget.position - transform.position, 2f);
            rigidBody.velocity = transform.forward.normalized * speed * 0.02f;
            speedVelocity = rigidBody.velocity;
        }
	}

    public override void StartMove(Target target, float _power, int newSpeed = 0)
    {
        base.StartMove(target, _power, newSpeed);
        rigidBody.velocity = transform.forward.normalized * speed * 0.02f;
        speedVelocity = rigidBody.velocity;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Bound")||collision.gameObject.CompareTag("Dice"))
        {
            Explode();
        }
        else
        {
            CheckCollisionWithGameObjects(collision, false);
        }
    }

    public void RotateToDirection(Transform _transform, Vector3 direction, float rotationSpeed)
    {
        if (direction != Vector3.zero)
        {
            Quaternion rotation = Quaternion.LookRotation(direction);
            // Slerp by 2 × deltaTime covers a fraction of the remaining angle each frame, about 3%
            // at 60 fps, so turning slows as the bullet lines up.
            _transform.rotation = Quaternion.Slerp(_transform.rotation, rotation, rotationSpeed * Time.deltaTime);
        }
    }

}
