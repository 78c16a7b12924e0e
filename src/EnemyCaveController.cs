using UnityEngine;

/// <summary>
/// Enemy cave: while isBegining (the engineers are out) it sends one of its enemies every
/// createTime seconds.
/// </summary>
public class EnemyCaveController : MonoBehaviour {
    public GameObject[] enemyList = new GameObject[1];
    public float createTime = 5;

    [HideInInspector]
    public bool isBegining;

    float time;

    void Update() {
        if (!isBegining) {
            return;
        }
        time += Time.deltaTime;
        if (time >= createTime) {
            time = 0;
            Instantiate(enemyList[Random.Range(0, enemyList.Length)], transform.position, transform.rotation);
        }
    }
}
