using UnityEngine;

/// <summary>
/// Marks a tank's automatic shooter; TankShowManager disables it on the showroom model.
/// </summary>
public class AutoShooterAI : MonoBehaviour
{
}
