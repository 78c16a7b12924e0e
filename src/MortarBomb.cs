using UnityEngine;

/// <summary>
/// Shell thrown in an arc to a point, which a GrenadeGround marks until it lands. It explodes on
/// landing or on what it hits on the way, but never on its own tank.
/// </summary>
public class MortarBomb : BaseBullet
{
    public float height = 5f;
    Vector3 startPoint;
    Vector3 endPoint;
    float flyTime;
    float time;
    bool isFlying;

    public override void StartMove(Target target, Vector3 targetPoint, float _power)
    {
        base.StartMove(target, targetPoint, _power);
        startPoint = transform.position;
        endPoint = targetPoint;
        // Level speed as for other shells (speed 100 gives 2 units/s), at least half a second.
        flyTime = Mathf.Max(Vector3.Distance(startPoint, endPoint) / (speed * 0.02f), 0.5f);
        isFlying = true;
        GrenadeGround.Create(endPoint, flyTime);
    }

    void Update()
    {
        if (!isFlying || isOver)
        {
            return;
        }
        time += Time.deltaTime;
        float s = Mathf.Min(time / flyTime, 1f);
        transform.position = Vector3.Lerp(startPoint, endPoint, s) + Vector3.up * height * 4 * s * (1 - s);
        if (s >= 1)
        {
            Explode();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.root == shootParent)
        {
            return;
        }
        CheckCollisionWithGameObjects(collision, true);
    }
}
