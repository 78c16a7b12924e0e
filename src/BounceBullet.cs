/*
 * Ricochets off walls. StartMove sets the velocity once and physics carries it, while Update
 * samples it into speedVelocity each frame. Bound and Dice contacts use up bounces and explode the
 * bullet when none are left. A Bound contact with passWallTime left instead turns the collider
 * into a trigger, so the bullet passes through. Tanks can be passed the same way while
 * passTankTime lasts, taking damage through PassExplode. Leaving the passed object calls
 * BackCollider after a short delay, making the collider solid again.
 */
using UnityEngine;

public class BounceBullet : BaseBullet
{
    public float VSpeed;
    private float wallLeaveTime = 1.0f;
    // Use this for initialization
    void Start()
    {

    }
	
    // Update is called once per frame
    void Update()
    {
        VSpeed = rigidBody.velocity.magnitude;
        speedVelocity = rigidBody.velocity;
        wallLeaveTime += Time.deltaTime;
    }

    public override void StartMove(Target target, float _power, int newSpeed = 0)
    {
        base.StartMove(target, _power, newSpeed);
        // Speed 100 gives 2 units per second. speedVelocity is set now, so a pass-through on the
        // first contact has a velocity to restore.
        rigidBody.velocity = transform.forward.normalized * speed * 0.02f;
        speedVelocity = rigidBody.velocity;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (passTankTime > 0)
        {
            if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Enemy"))
            {
                // Skipped while the bullet is already passing through something, or when the tank
                // belongs to the shooter.
                if (!GetComponent<BoxCollider>().isTrigger && collision.gameObject.transform.root != shootParent)
                {
                    passTankTime--;
                    GetComponent<BoxCollider>().isTrigger = true;
                    // Puts back the velocity from before the contact, because the collision
                    // response has already deflected it.
                    rigidBody.velocity = speedVelocity;
                    trigBody = collision.gameObject;

                    PassExplode(collision);
                    return;
                }
            }
        }

        if (collision.gameObject.CompareTag("Bound") || collision.gameObject.CompareTag("Dice"))
        {
            if (passWallTime > 0 && collision.gameObject.CompareTag("Bound"))
            {
                if (!GetComponent<BoxCollider>().isTrigger)
                {
                    passWallTime--;
                    GetComponent<BoxCollider>().isTrigger = true;
                    rigidBody.velocity = speedVelocity;
                    trigBody = collision.gameObject;
                    return;
                }

            }
            // Dice contacts always use up a bounce. Bound contacts do too once passWallTime is
            // spent or while the collider is already a trigger.
            bounces--;
            if (bounces <= 0)
            {
                Explode();
            }
        }
        else
        {
            CheckCollisionWithGameObjects(collision, false);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.CompareTag("Bound") && rigidBody.velocity != Vector3.zero)
        {
            // Turns the bullet to face its new heading after a wall bounce.
            transform.rotation = Quaternion.LookRotation(rigidBody.velocity);
        }
        else if (collision.gameObject.CompareTag("Dice"))
        {
            // On a Dice the bullet is pushed forward and lifted by an explosion force centred 2
            // units below it.
            transform.rotation = Quaternion.LookRotation(rigidBody.velocity);
            rigidBody.AddForce(transform.forward.normalized * speed);
            rigidBody.velocity = Vector3.zero;
            Vector3 dicePos = transform.position;
            dicePos.y -= 2.0f;
            rigidBody.AddExplosionForce(30.0f, dicePos, 5.0f);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.CompareTag("Player") || collider.gameObject.CompareTag("Enemy"))
        {
            // For tanks the collider becomes solid after 0.1 s. For walls this happens only on
            // leaving the recorded trigBody, after 0.2 s.
            Invoke("BackCollider", 0.1f);
        }
        else
        {
            if (collider.gameObject == trigBody)
            {
                Invoke("BackCollider", 0.2f);
            }
        }

    }

    void BackCollider()
    {
        GetComponent<BoxCollider>().isTrigger = false;
        trigBody = null;
        wallLeaveTime = 0.0f;
    }

}
