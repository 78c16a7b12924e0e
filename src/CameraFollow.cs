using UnityEngine;

/// <summary>
/// Battle camera: keeps its angle and stays height above the player's tank. Shake jolts it for a
/// moment.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public float height = 15f;

    float shakeTime;

    public void Shake(float time)
    {
        shakeTime = time;
    }

    void LateUpdate()
    {
        if (TankController.All.Count == 0)
        {
            return;
        }
        // Backs off along the view line until the camera is height above the tank.
        Vector3 forward = transform.forward;
        transform.position = TankController.All[0].transform.position - forward * (height / -forward.y);
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            transform.position += Random.insideUnitSphere * 0.2f;
        }
    }
}
