/*
 * Turns a cannon toward the nearest visible tank and fires it on a timer while the game is
 * playing. Each frame FindTarget picks a target by raycast visibility, then the shooter yaws
 * toward it and fires once the accumulated time passes the cannon's autoFireTime.
 */
using UnityEngine;

public class PKAutoShooter : MonoBehaviour
{
	public Cannon cannon;

	Transform shootTarget;
	Gameplay gameplay;
	void Start ()
	{
		gameplay = FindObjectOfType<Gameplay>();
	}

	float shootTime;
	void Update ()
	{
		if (gameplay == null)
		{
			return;
		}
		if (!gameplay.isPlaying())
		{
			return;
		}

		FindTarget();
		if (shootTarget)
		{
			Vector3 targetPosition = shootTarget.transform.position;
			
			// The target is flattened to this object's height so only the yaw changes.
			RotateToDirection(transform, new Vector3(targetPosition.x,transform.position.y,targetPosition.z)-transform.position, 10);
			
			// The timer grows only while a target exists and resets to 0 after each shot.
			shootTime += Time.deltaTime;
			if (shootTime > cannon.autoFireTime)
			{
				shootTime = 0;

				cannon.Fire();
			}
		}
	}

	void FindTarget()
	{
		shootTarget = null;
		// The first TankController is taken as the player; it is skipped when this shooter sits on
		// it.
		if (transform.root != ListedMonoBehaviour<TankController>.All[0].transform && isTargetVisible(ListedMonoBehaviour<TankController>.All[0].gameObject))
		{
			shootTarget = ListedMonoBehaviour<TankController>.All[0].transform;
		}
		for (int i = 0;i < ListedMonoBehaviour<PKTankAI>.All.Count;i ++)
		{
			if (transform.root != ListedMonoBehaviour<PKTankAI>.All[i].transform && isTargetVisible(ListedMonoBehaviour<PKTankAI>.All[i].gameObject))
			{
				if (shootTarget == null)
				{
					shootTarget = ListedMonoBehaviour<PKTankAI>.All[i].transform;
				}
				else if (Vector3.Distance(transform.position,ListedMonoBehaviour<PKTankAI>.All[i].transform.position) <
                    Vector3.Distance(transform.position,shootTarget.position))
				{
					shootTarget = ListedMonoBehaviour<PKTankAI>.All[i].transform;
				}
			}
		}
	}

	bool isTargetVisible(GameObject target)
	{
		RaycastHit hit;

        // The ray ignores the three bullet layers, so shots in flight do not block sight.
        int bulletLayers = (1 << LayerMask.NameToLayer("PKBullet") | 1 << LayerMask.NameToLayer("EnemyBullet") | 1 << LayerMask.NameToLayer("PlayerBullet"))
                ;
        int layerMask = ~bulletLayers;
        if (Physics.Raycast(transform.position,getDirectionToTarget(target.transform),out hit,float.MaxValue,layerMask))
		{
			// Only a first hit on the target's own hierarchy counts as visible; any other hit
			// returns false.
			if (hit.collider.transform.root.gameObject == target)
			{
				return true;
			}
			if (hit.collider.transform.root == transform.root)
			{
			}
			else
			{
				return false;
			}
		}

		return false;
	}

	Vector3 getDirectionToTarget(Transform targetTransform)
	{
		return (targetTransform.position+new Vector3(0,0.5f,0) - transform.position).normalized;
	}

	public void RotateToDirection(Transform _transform, Vector3 direction, float rotationSpeed)
    {
        if (direction != Vector3.zero)
        {
            Quaternion to = Quaternion.LookRotation(direction);
            // With speed 10 at 60 frames per second, each frame covers about a sixth of the
            // remaining angle.
            _transform.rotation = Quaternion.Slerp(_transform.rotation, to, rotationSpeed * Time.deltaTime);
        }
    }

	public void SetLevel(int level)
	{
		// Level 1 allows 3 shots in a row.
		cannon.maxShootsInRow = level+2;
	}
}
