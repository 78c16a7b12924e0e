using UnityEngine;

/// <summary>
/// Mine that a tank with the mine skill drops behind it. Any other tank that touches it takes its
/// bullet's power, credited to shootParent; unused, it goes after keepTime.
/// </summary>
public class PKLandMind : MonoBehaviour
{
    public BaseBullet baseBullet;
    public float keepTime = 10f;
    [HideInInspector]
    public Transform shootParent;

    void Start()
    {
        baseBullet.shootParent = shootParent;
        baseBullet.cannonSet = shootParent.GetComponentInChildren<CannonSet>();
        Destroy(gameObject, keepTime);
    }

    void OnTriggerEnter(Collider collider)
    {
        if (baseBullet.isOver || collider.transform.root == shootParent)
        {
            return;
        }
        TankController tc = collider.GetComponentInParent<TankController>();
        PKTankAI ai = collider.GetComponentInParent<PKTankAI>();
        if (tc || ai)
        {
            baseBullet.ToExplode();
        }
        if (tc)
        {
            tc.AddDamage(baseBullet.power, baseBullet, false);
        }
        if (ai)
        {
            ai.AddDamage(baseBullet.power, baseBullet);
        }
    }
}
