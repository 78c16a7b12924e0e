using UnityEngine;

/// <summary>
/// Virtual stick driven by NGUI's press and drag events: while pressed, offset is the drag from
/// the press point over radius (length up to 1; x is world x, y is world z).
/// </summary>
public class Joystick : MonoBehaviour
{
    public float radius = 100f;
    [HideInInspector]
    public bool isMoving;
    [HideInInspector]
    public Vector2 offset;

    Vector2 drag;

    void OnPress(bool isPressed)
    {
        isMoving = isPressed;
        drag = Vector2.zero;
        offset = Vector2.zero;
    }

    void OnDrag(Vector2 delta)
    {
        drag += delta;
        if (drag.magnitude > radius)
        {
            drag *= radius / drag.magnitude;
        }
        offset = drag / radius;
    }

    void OnDisable()
    {
        OnPress(false);
    }
}
