using UnityEngine;

/// <summary>
/// Screen marker of a goal (a hostage or an engineer point): it sits over its target, or at the
/// screen's edge with its arrow pointing to it when the target is off screen. Destroying the
/// component removes the marker.
/// </summary>
public class EnemyPoint : MonoBehaviour {
    public enum TargetType {
        Hostage,
        EngineerPoint,
    }

    public GameObject[] iconList = new GameObject[2];
    public Transform arrow;

    Transform target;

    public static EnemyPoint Create(Transform target, TargetType type) {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/EnemyPoint")) as GameObject;
        EnemyPoint point = obj.GetComponent<EnemyPoint>();
        point.target = target;
        point.iconList[(int)type].SetActive(true);
        return point;
    }

    void Update() {
        Vector3 p = HealthBar.WorldToUI(target.position);
        float width = (float)Screen.width / Screen.height - 0.1f;
        Vector3 edge = new Vector3(Mathf.Clamp(p.x, -width, width), Mathf.Clamp(p.y, -0.9f, 0.9f), 0);
        transform.position = edge;
        arrow.gameObject.SetActive(edge != p);
        arrow.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(p.y, p.x) * Mathf.Rad2Deg);
    }

    void OnDestroy() {
        Destroy(gameObject);
    }
}
