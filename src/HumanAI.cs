/*
 * Patrol data for an enemy foot soldier that shares its GameObject with an EnemyAI. Start turns
 * the pathList markers into stored positions, or into 10 random points around the spawn.
 * FindNextPoint sends the EnemyAI's NavMeshAgent to the current stored point with the Walk
 * animation. SetPlayerLayer moves the cannon into the PlayerBullet layer for keepTime seconds,
 * then SetLayerBack returns it to Enemy.
 */
using System;
using UnityEngine;

public class HumanAI : MonoBehaviour {
    public float pathRange = 1.5f;
    public float followRange = 10;
    public Transform[] pathList = new Transform[3];


    EnemyAI enemyAI;
    NavMeshAgent nav;
    Vector3[] posList;
    Rigidbody rigidBody;

    int currentPosID;
    bool isFirstTime;

    float nextTime;

    Vector3 beginPosition;
    bool isStop;

    void Start() {
        rigidBody = GetComponent<Rigidbody>();

        enemyAI = GetComponent<EnemyAI>();
        // The agent is taken from EnemyAI, so EnemyAI must have nav assigned when this Start runs.
        nav = enemyAI.nav;

        beginPosition = transform.position;

        // Marker transforms are read once and then destroyed, so pathList must not be used after
        // Start. Unset slots are dropped, and with no marker set it falls back to 10 random points
        // within pathRange of the spawn position.
        pathList = Array.FindAll(pathList, marker => marker != null);
        if (pathList.Length > 0) {
            posList = new Vector3[pathList.Length];
            for (int i = 0; i < pathList.Length; i++) {
                posList[i] = pathList[i].position;
                UnityEngine.Object.Destroy(pathList[i].gameObject);
            }
        }
        else {
            posList = new Vector3[10];
            // Slot 0 is the spawn point itself, and the other 9 come from
            // EnemyTankPathAI.RandomPoint within pathRange.
            posList[0] = transform.position;
            for (int i = 1; i < posList.Length; i++) {
                EnemyTankPathAI.RandomPoint(transform.position, pathRange, out posList[i]);
            }
        }

    }
    void Update() {
        if (IsOutFollowRange()) {
            isStop = false;
            enemyAI.startStatic = true;
            enemyAI.animator.SetBool("WalkIdle", true);
            rigidBody.velocity = Vector3.zero;
            return;
        }
        if (isStop) {
            return;
        }
    }

    public void FindNextPoint() {
        if (isStop) {
            return;
        }
        nextTime = 0;
        // The agent is re-enabled on every call before a destination is set, and isStop blocks the
        // whole call.
        nav.enabled = true;
        enemyAI.animator.SetBool("Walk", true);
        nav.SetDestination(posList[currentPosID]);
    }

    /// <summary>
    /// 出于AI跟随範围
    /// </summary>
    public bool IsOutFollowRange() {
        return false;
    }

    public void SetPlayerLayer(float keepTime) {
        // EnemyAI is fetched again here, so this works even if called before Start.
        enemyAI = GetComponent<EnemyAI>();
        enemyAI.cannon.gameObject.layer = LayerMask.NameToLayer("PlayerBullet");
        // SetLayerBack is invoked by name after keepTime seconds.
        Invoke("SetLayerBack", keepTime);
    }

    public void SetLayerBack() {
        enemyAI.cannon.gameObject.layer = LayerMask.NameToLayer("Enemy");
    }
}
