/*
 * A helicopter extraction point that stays hidden until gameplay reports every hostage saved.
 * Before that, Update keeps the helicopter, range, enemy point and bar switched off and polls
 * AllHostageSave; once it is true, they are shown and the approach tween starts. After that it
 * works like a hostage point: 5 seconds in the trigger calls SaveHostage. SaveHostage asks
 * gameplay to check for game over, flies the helicopter back out past its start, and hides it
 * after 5.5 seconds. The static haveFinishSave reads false from Start until the save or until this
 * component is disabled.
 */
using UnityEngine;

public class HostageHelicopter : MonoBehaviour {

    /// <summary>
    /// Shared by all instances; it starts true, and Start clears it.
    /// </summary>
    public static bool haveFinishSave = true;

    public TweenPosition helicopterTween;
    public TweenRotation helicopterRotateTween;

    public GameObject linkLine;
    public SpriteRenderer line;
    public SpriteRenderer line2;

    public GameObject range;

    public AudioSource doorAudio;
    public AudioSource helicopterAudio;

    HostageBar hostageBar;

    bool playerIn;
    float needTime = 5.0f;
    float keepTime;

    bool isSave;
    bool allSave;

    EnemyPoint enemyPoint;

    bool lastPlayerIn;

    void Start() {
        haveFinishSave = false;
        hostageBar = HostageBar.Create();
        enemyPoint = EnemyPoint.Create(transform, EnemyPoint.TargetType.Hostage);
        hostageBar.gameObject.SetActive(false);
    }
    void Update() {
        // Reapplied every frame until the reveal, so nothing switched on elsewhere stays visible.
        if (!allSave) {
            helicopterTween.gameObject.SetActive(false);
            range.SetActive(false);
            if (enemyPoint) {
                enemyPoint.gameObject.SetActive(false);
            }
            if (hostageBar) {
                hostageBar.gameObject.SetActive(false);
            }

            if (GameCanvasManager.Instance) {
                if (GameCanvasManager.Instance.gamePlay.AllHostageSave()) {
                    allSave = true;
                    helicopterTween.gameObject.SetActive(true);
                    helicopterTween.enabled = true;
                    range.SetActive(true);
                    if (enemyPoint) {
                        enemyPoint.gameObject.SetActive(true);
                    }
                }
            }

            // Returning here keeps entry and progress from counting before the reveal.
            return;
        }
        if (hostageBar) {
            hostageBar.transform.position = HealthBar.WorldToUI(helicopterTween.transform.position + new Vector3(0, 0, 0));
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
            keepTime = 0;
        }

        float percent = keepTime / needTime;


        // isSave makes repeated calls return, so the fly-away runs once.
        if (percent >= 1) {
            percent = 1;
            SaveHostage();
        }
        if (playerIn) {
            hostageBar.bar.fillAmount = percent;
        }
        if (linkLine) {
            if (hostageBar) {
                linkLine.gameObject.SetActive(hostageBar.gameObject.activeSelf);
                line.color = new Color(line.color.r, line.color.g, line.color.b, hostageBar.barBack.alpha);
                line2.color = line.color;
            }
            else {
                // Once the bar is destroyed after the save, the link line stays off.
                linkLine.gameObject.SetActive(false);
            }
            TankController player = GameCanvasManager.GetPlayer();
            if (player) {
                linkLine.transform.LookAt(player.transform.position);
                float distance = Vector3.Distance(linkLine.transform.position, player.transform.position);
                linkLine.transform.localScale = new Vector3(linkLine.transform.localScale.x, linkLine.transform.localScale.y, distance);
            }
        }

        // On a loss, both audio sources are destroyed to silence them.
        if (GameCanvasManager.Instance.gamePlay.isLost) {
            if (doorAudio) {
                Destroy(doorAudio);
            }
            if (helicopterAudio) {
                Destroy(helicopterAudio);
            }
        }
    }

    /// <summary>
    /// Disabling or destroying this component also marks the save as finished, so the flag does not
    /// stay false.
    /// </summary>
    void OnDisable() {
        haveFinishSave = true;
    }

    void OnTriggerEnter(Collider collider) {
        // Entries before the reveal are ignored.
        if (!allSave) {
            return;
        }
        if (collider.gameObject.CompareTag("Player")) {
            if (!playerIn && doorAudio) {
                doorAudio.Play();
            }

            playerIn = true;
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

    
    public void SaveHostage() {
        if (isSave) {
            return;
        }
        isSave = true;
        // The flag is raised before CheckGameOver, so that call runs with the save already
        // recorded.
        haveFinishSave = true;
        GameCanvasManager.Instance.gamePlay.CheckGameOver();
        // from is pushed 30 units along z before PlayReverse, so the helicopter leaves past where
        // it came from; a from of (0,20,0) becomes (0,20,30).
        helicopterTween.from = new Vector3(helicopterTween.from.x,helicopterTween.from.y,helicopterTween.from.z + 30f);
        helicopterTween.PlayReverse();
        helicopterRotateTween.enabled = true;
        range.SetActive(false);
        if (hostageBar) {
            Destroy(hostageBar.gameObject);
        }
        if (enemyPoint) {
            Destroy(enemyPoint);
        }
        if (SoundManager.CanPlay()) {
            SoundManager.Play(SingletonMonoBehaviour<SoundManager>.Instance.HelicopterFinish);
        }
        // FinishHelicopter runs by name after 5.5 seconds to hide the helicopter.
        Invoke("FinishHelicopter", 5.5f);
    }

    void FinishHelicopter() {
        helicopterTween.gameObject.SetActive(false);

    }
}
