using UnityEngine;

/// <summary>
/// Places NGUI bars over the world: the UI camera is orthographic with size 1, so the screen's
/// height spans -1..1 around its centre.
/// </summary>
public static class HealthBar {
    public static Vector3 WorldToUI(Vector3 position) {
        Vector3 p = Camera.main.WorldToScreenPoint(position);
        return new Vector3((p.x * 2 - Screen.width) / Screen.height, (p.y * 2 - Screen.height) / Screen.height, 0);
    }
}
