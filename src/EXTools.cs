/*
 * An item on the field that players and AI tanks collect by touching: EX adds experience, Health
 * heals, and a crown adds to the taker's crown count. The trigger handler applies the effect to
 * whichever tank touched it, then removes the item.
 */
using UnityEngine;

public class EXTools : ListedMonoBehaviour<EXTools>
{
	public enum EXType{
		EX,
		Health,
		Crown,
		Rom
	}
	public EXType exType;

	private bool isOver;
	void Start ()
    {
	}
	
	Transform moveTarget;
	void Update () {
		if (moveTarget)
		{
			// Drifts toward a point one unit above the target at 5 units per second.
			transform.position += (moveTarget.position+new Vector3(0,1f,0) - transform.position).normalized*5*Time.deltaTime;
		}
	}

	public void AddMoveTarget(Transform _moveTarget)
	{
		moveTarget = _moveTarget;
	}

	void GetPoint()
	{
		// Destroy takes effect at end of frame, so this flag stops a second trigger in the same
		// frame from granting the item again.
		isOver = true;
        Destroy(gameObject);
	}

	void OnTriggerEnter(Collider collider)
    {
		if (isOver)
		{
			return;
		}

        if (collider.gameObject.CompareTag("Player"))
        {
			TankController tc = collider.GetComponentInParent<TankController>();
            if (tc)
            {
				if (exType == EXType.EX)
				{
					SingletonMonoBehaviour<PlayerEXPane>.Instance.AddEX(1f);
				}
				if (exType == EXType.Health)
				{
					tc.AddHealth(tc.cannonSet.addEXHealthValue);

					DayMissionManager.AddTodayMissionCount(DayMissionManager.MissionType.AllHealthBag,1);
				}
				if (exType == EXType.Crown && tc.GetIsAlive())
				{
					SingletonMonoBehaviour<PlayerEXPane>.Instance.crownCount ++;
					GetPoint();
				}

				// A crown stays for a live tank to take.
				if (exType != EXType.Crown)
				{
					GetPoint();
				}
			}
		}

        if (collider.gameObject.CompareTag("Enemy"))
        {
            PKTankAI ai = collider.GetComponentInParent<PKTankAI>();
            if (ai)
            {
				if (exType == EXType.EX)
				{
					ai.AddEX(1f);
				}
				if (exType == EXType.Health)
				{
					// Negative damage heals the AI by the same amount the player gets.
					ai.AddDamage(-ai.cannonSet.addEXHealthValue,null);
				}
				if (exType == EXType.Crown && ai.isAlive)
				{
					ai.crownCount ++;
					GetPoint();
				}

				// A crown stays for a live tank to take.
				if (exType != EXType.Crown)
				{
					GetPoint();
				}
			}
		}
    }
}
