/*
 * A hostage rescue point. Standing in its trigger for needTime (5 seconds) saves it, and leaving
 * resets progress to 0. SaveHostage lowers the gameplay hostage count and turns off the figure,
 * marks, range light, enemy point and collider. Until the player first enters, one of the four
 * stage marks flips randomly between 0 and 1 every 5 seconds. Afterwards mark 3 shows while the
 * player is inside and mark 2 while outside, and a link line stretches toward the player while the
 * bar is visible.
 */
using System;
using UnityEngine;

public class Hostage : ListedMonoBehaviour<Hostage> {
    public Transform door;
    public Animator human;
    public GameObject rangeLight;
    public GameObject[] stageMarkList = new GameObject[4];
    public AudioSource doorAudio;
    public GameObject humanParitcle;

    public GameObject linkLine;
    public SpriteRenderer line;
    public SpriteRenderer line2;

    HostageBar hostageBar;

    bool playerIn;
    float needTime = 5.0f;
    float keepTime;

    bool findPlayer;
    float changeMarkTime;

    /// <summary>
    /// Starts at 100 so the first ShowMark(0) is never skipped as a repeat.
    /// </summary>
    int lastMarkID = 100;

    bool isSave;

    EnemyPoint enemyPoint;

    bool lastPlayerIn;
    
    void Start() {
        hostageBar = HostageBar.Create();
        ShowMark(0);
        enemyPoint = EnemyPoint.Create(transform, EnemyPoint.TargetType.Hostage);

        // The bar stays hidden until the player first enters.
        hostageBar.gameObject.SetActive(false);
    }
    void Update() {
        if (hostageBar) {
            hostageBar.transform.position = HealthBar.WorldToUI(transform.position + new Vector3(0, 0, 0));
            // Acts only when playerIn changes: entering shows the bar steadily, and leaving starts
            // AlphaShake instead of hiding it.
            if (lastPlayerIn != playerIn) {
                if (playerIn) {
                    hostageBar.gameObject.SetActive(true);
                    hostageBar.StopShake();
                }
                else {
                    hostageBar.AlphaShake();
                }
                lastPlayerIn = playerIn;
            }
        }
        if (playerIn) {
            keepTime += Time.deltaTime;
        }
        else {
            // Progress is not kept across exits; 3 seconds inside, a step out and a return start
            // again from 0.
            keepTime = 0;
        }

        float percent = keepTime / needTime;


        if (percent >= 1) {
            percent = 1;
            // isSave makes later calls return at once, even while percent stays at 1.
            SaveHostage();
        }
        if (playerIn) {
            hostageBar.bar.fillAmount = percent;
        }
        if (findPlayer) {
            if (playerIn) {
                ShowMark(3);
            }
            else {
                ShowMark(2);
            }
        }
        else {
            changeMarkTime += Time.deltaTime;
            if (changeMarkTime > 5) {
                changeMarkTime = 0;
                // Integer Random.Range excludes the upper bound, so this picks mark 0 or 1.
                int change = UnityEngine.Random.Range(0, 2);
                ShowMark(change);
            }
        }

        if (human && TankController.All.Count > 0) {
            human.transform.LookAt(TankController.All[0].transform.position);
        }
        if (linkLine) {
            // The line shows only while the bar exists and is active, and its alpha follows the
            // bar background's alpha so it fades along with the bar.
            linkLine.gameObject.SetActive(hostageBar && hostageBar.gameObject.activeSelf);
            if (hostageBar) {
                line.color = new Color(line.color.r, line.color.g, line.color.b, hostageBar.barBack.alpha);
                line2.color = line.color;
            }
            TankController player = GameCanvasManager.GetPlayer();
            if (player) {
                linkLine.transform.LookAt(player.transform.position);
                float distance = Vector3.Distance(linkLine.transform.position, player.transform.position);
                // The z scale is set to the distance to the player; a player 7 units away gives a
                // z scale of 7.
                linkLine.transform.localScale = new Vector3(linkLine.transform.localScale.x, linkLine.transform.localScale.y, distance);
            }
        }

        if (GameCanvasManager.Instance.gamePlay.isLost && doorAudio) {
            Destroy(doorAudio);
        }
    }

    void OnTriggerEnter(Collider collider) {
        if (collider.gameObject.CompareTag("Player")) {
            // The door sound starts only on a fresh entry into a hostage not yet saved.
            if (!playerIn && !isSave && doorAudio) {
                doorAudio.Play();
            }
            playerIn = true;
            findPlayer = true;
        }
    }

    void OnTriggerExit(Collider collider) {
        if (collider.gameObject.CompareTag("Player")) {
            playerIn = false;
            if (doorAudio) {
                doorAudio.Stop();
            }
        }
    }

    /// <summary>
    /// id indexes stageMarkList, so it must be 0 to 3; a repeated id returns early to avoid
    /// toggling every frame.
    /// </summary>
    private void ShowMark(int id) {
        if (lastMarkID == id) {
            return;
        }
        HideAllMark();
        stageMarkList[id].gameObject.SetActive(true);

        lastMarkID = id;
    }

    private void HideAllMark() {
        for (int i = 0; i < stageMarkList.Length; i++) {
            stageMarkList[i].gameObject.SetActive(false);
        }
    }

    public void SaveHostage() {
        if (isSave) {
            return;
        }
        GameCanvasManager.Instance.gamePlay.DecreaseHostagesCount();
        if (hostageBar) {
            Destroy(hostageBar.gameObject);
        }
        isSave = true;
        human.gameObject.SetActive(false);
        humanParitcle.SetActive(true);
        rangeLight.SetActive(false);
        // Hides the common parent of all the stage marks.
        stageMarkList[0].transform.parent.gameObject.SetActive(false);
        // This removes the EnemyPoint component; the bar's whole GameObject is destroyed above.
        Destroy(enemyPoint);
        GetComponent<BoxCollider>().enabled = false;
        if (SoundManager.CanPlay()) {
            SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.HumanSave);
        }
    }
}
