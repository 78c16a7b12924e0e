/*
 * Places an aiming rig 10 units above a tank, facing down; each frame it raycasts downward to put
 * a marker on the ground, moves with the joystick, and pushes itself back while the marker is off
 * screen. Create must set the joystick before Update runs, since Update reads it unguarded.
 */
using UnityEngine;

public class MortarAim : MonoBehaviour {

    public GrenadeGround aimMark;
    public Joystick joyStick;

    public static MortarAim Create(TankController tank, Joystick joy)
    {
        GameObject obj = Instantiate(Resources.Load("effects/GrenadeGround/MortarAim")) as GameObject;
        obj.transform.forward = Vector3.down;
        obj.transform.position = tank.transform.position + new Vector3(0, 10, 0);
        MortarAim aim = obj.GetComponent<MortarAim>();
        aim.joyStick = joy;
        return aim;
    }

	// Use this for initialization
	void Start () {
	
	}


	
	// Update is called once per frame
	void Update () {
        FindPoint();
        if (joyStick.isMoving)
        {
            float h = joyStick.offset.x;
            float v = joyStick.offset.y;
            // Full stick deflection moves 5 units per second; stick x maps to world x and stick y
            // to world z, so the rig stays at its height.
            transform.position += new Vector3(5*h*Time.deltaTime,0 , 5*v*Time.deltaTime);
        }
        int screenWidth = Camera.main.pixelWidth;
        int screenHeight = Camera.main.pixelHeight;
        Vector2 aimPos = Camera.main.WorldToScreenPoint(aimMark.transform.position);
        // Each edge check nudges the rig 10 units per second on the matching world axis until the
        // marker's screen point is back in range.
        if (aimPos.x > screenWidth)
        {
            transform.position -= new Vector3(Time.deltaTime * 10,0 , 0);
        }
        if (aimPos.x < 0)
        {
            transform.position += new Vector3(Time.deltaTime * 10, 0, 0);
        }
        if (aimPos.y > screenHeight)
        {
            transform.position -= new Vector3(0,0 , Time.deltaTime * 10);
        }
        if (aimPos.y < 0)
        {
            transform.position += new Vector3(0, 0, Time.deltaTime * 10);
        }
	}

    public void FindPoint()
    {
        // Every layer except the player, its shield and both bullet layers, so the ray never stops
        // on the tank or on projectiles.
        int layerMask = ~(1 << LayerMask.NameToLayer("Player")
        | 1 << LayerMask.NameToLayer("PlayerShield")
        | 1 << LayerMask.NameToLayer("EnemyBullet")
        | 1 << LayerMask.NameToLayer("PlayerBullet"));
        RaycastHit hit;
        // If nothing lies within 100 units below, the marker keeps its last position.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 100, layerMask))
        {
            aimMark.transform.position = hit.point + new Vector3(0, 0.1f, 0);
        }
    }
}
