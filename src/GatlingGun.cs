using UnityEngine;

/// <summary>
/// Marks a tank's gatling gun; TankShowManager disables it on the showroom model.
/// </summary>
public class GatlingGun : MonoBehaviour
{
}
