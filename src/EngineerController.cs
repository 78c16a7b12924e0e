/*
 * Drives an engineer unit in normal play. It runs to its assigned EngineerTarPoint and switches to
 * a work animation on arrival. When told the work is finished, it runs back to a randomized spot
 * near the target's root and then idles, while carrying a health bar that takes damage and can
 * kill it. Movie-mode copies (isMovie) skip all of that: they run toward the first tank and
 * destroy themselves on arrival. Update polls horizontal distances to fire StartWork and
 * FinishAll, and FinishWorking comes from EngineerTarPoint once the timer fills. Once isLive is
 * false, the public state changes return early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EngineerController : ListedMonoBehaviour<EngineerController> {
    public Animator animator;
    public NavMeshAgent nav;
    public GameObject particleEffect;

    [HideInInspector]
    public bool isWorking;

    [HideInInspector]
    public bool isWorkingFinish;

    [HideInInspector]
    public bool allFinish;

    public EngineerTarPoint tarPoint;

    private Vector3 startPoint;

    [HideInInspector]
    public bool isMovie;

    [HideInInspector]
    public bool isLive = true;

    [HideInInspector]
    public float maxLifes = 10;

    float lifes;

    EngineerBar healthBar;

    /// <summary>
    /// In movie mode the child GameTargetCamera is destroyed, so CheckOverMovie can only find
    /// cameras on non-movie engineers, and no health bar is created. In normal mode tarPoint must
    /// already be assigned, because StartRun reads it.
    /// </summary>
    void Start() {
        if (isMovie) {
            GameTargetCamera camera = GetComponentInChildren<GameTargetCamera>();
            if (camera) {
                Destroy(camera.gameObject);
            }
            animator.SetBool("Run",true);
            nav.enabled = true;
            nav.SetDestination(TankController.All[0].transform.position);
            return;
        }
        StartRun();
        lifes = maxLifes;
        healthBar = EngineerBar.Create(EngineerBar.Type.Line);
        healthBar.bar.color = Color.green;
        healthBar.transform.localScale *= 0.5f;
        ShowHealthBar();
    }

    void Update() {
        if (isMovie) {
            // Distances here and below compare x and z only, with y forced to 0, so height
            // differences do not block arrival; the movie engineer vanishes within 0.2 units of
            // the tank.
            if (Vector3.Distance(new Vector3(transform.position.x,0,transform.position.z),new Vector3 (TankController.All[0].transform.position.x,0,TankController.All[0].transform.position.z)) < 0.2f) {
                Destroy(gameObject);
            }
            return;
        }
        // Without a target point nothing else runs, including the health bar repositioning.
        if (tarPoint == null) {
            return;
        }
        if (!isWorking) {

            // Within 0.1 units of the target, StartWork sets isWorking, so this fires only once.
            if (Vector3.Distance(new Vector3 (transform.position.x,0,transform.position.z),new Vector3 (tarPoint.transform.position.x,0,tarPoint.transform.position.z)) < 0.1f) {
                StartWork();
            }
        }
        // After FinishWorking, reaching within 0.3 units of startPoint ends the cycle; allFinish
        // stops FinishAll from repeating.
        if (isWorkingFinish && !allFinish) {
            if (Vector3.Distance(new Vector3 (transform.position.x,0,transform.position.z),new Vector3 (startPoint.x,0,startPoint.z)) < 0.3f) {
                FinishAll();
            }
        }
        if (healthBar) {
            // Keeps the bar on screen at a point 2 units above the engineer.
            healthBar.transform.position = HealthBar.WorldToUI(transform.position + new Vector3(0,2,0));
        }
    }
    

    public void StartRun() {
        if (!isLive) {
            return;
        }
        // startPoint is the target root's position jittered by up to 1 unit on x and z; for
        // example, a root at (5,0,5) could give (5.4,0,4.7). tarPoint is dereferenced here before
        // the check below.
        startPoint = tarPoint.transform.root.position  + new Vector3(UnityEngine.Random.Range(-1f,1f),0,UnityEngine.Random.Range(-1f,1f));
        animator.SetBool("Run",true);
        if (tarPoint) {
            nav.SetDestination(tarPoint.transform.position);
        }
    }

    public void StartWork() {
        if (!isLive) {
            return;
        }
        isWorking = true;
        animator.SetBool("Run",false);
        animator.SetBool("Work",true);
    }

    /// <summary>
    /// Swaps the work animation back to running and heads for the startPoint chosen in StartRun.
    /// </summary>
    public void StartRunBack() {
        if (!isLive) {
            return;
        }
        animator.SetBool("Work",false);
        animator.SetBool("Run",true);
        if (tarPoint) {
            nav.SetDestination(startPoint);
        }
    }

    public void FinishWorking() {
        if (!isLive) {
            return;
        }
        // Only the first call turns the engineer around, so repeated timer notifications are
        // harmless.
        if (!isWorkingFinish) {
            isWorkingFinish = true;
            StartRunBack();
        }
    }

    public void FinishAll() {
        if (!isLive) {
            return;
        }
        allFinish = true;
        animator.SetBool("Run",false);
        animator.SetBool("Idle", true);
    }

    public void HumanFlyDelay(float delayTime) {
        if (!isLive) {
            return;
        }
        // HumanFly is looked up by name through Invoke, so renaming it would silently stop this
        // delay from working.
        Invoke("HumanFly", delayTime);
    }

    void HumanFly() {
        if (!isLive) {
            return;
        }
        // Hides the bar and the animated model, shows the particle effect, and removes only this
        // component, leaving the GameObject in the scene.
        healthBar.gameObject.SetActive(false);
        animator.gameObject.SetActive(false);
        particleEffect.gameObject.SetActive(true);
        Destroy(this);

    }

    /// <summary>
    /// isLive is cleared first, so every later damage or state call becomes a no-op; all movement
    /// animation flags are dropped before Die is set.
    /// </summary>
    void ToDie() {
        isLive = false;
        animator.SetBool("Run",false);
        animator.SetBool("Idle", false);
        animator.SetBool("Work",false);
        animator.SetBool("Die",true);
        nav.enabled = false;
        // The engineer's death is reported to gamePlay through SetGameOver with a 0.1 second
        // argument.
        GameCanvasManager.Instance.gamePlay.SetGameOver(false, 0.1f);
        if (healthBar) {
            Destroy(healthBar);
        }
        HumanBlood.Create(transform.TransformPoint(0,0,0), false);
    }

    /// <summary>
    /// Damage is subtracted before the check; with maxLifes 10, hits of 6 and 6 leave 4 and then
    /// -2, and the second hit calls ToDie. The bar, sound and floating number update on every hit,
    /// including the fatal one.
    /// </summary>
    public void AddDamage(float power, bool isBarrel = false) {
        if (!isLive) {
            return;
        }
        lifes -= power;

        ShowHealthBar();
        SoundManager.PlayHitHuman();
        HitWord.CreateHitNumber(power, transform.position, HitWord.Type.HitNumberPlayer);
        if (lifes <= 0) {
            ToDie();
        }
    }

    public void ShowHealthBar() {
        if (healthBar) {
            healthBar.bar.fillAmount = lifes / maxLifes;
        }
    }

    /// <summary>
    /// Gathers the engineers still alive and returns one at random. Random.Range with int bounds
    /// excludes the upper bound, so every index is valid. It returns null when none are alive.
    /// </summary>
    public static EngineerController FindEngineer() {
        List<EngineerController> engineerList = new List<EngineerController>();
        for (int i = 0; i < EngineerController.All.Count; i++) {
            EngineerController engineer = EngineerController.All[i];
            if (engineer.isLive) {
                engineerList.Add(engineer);
            }
        }
        if (engineerList.Count > 0) {
            int ran = UnityEngine.Random.Range(0, engineerList.Count);
            return engineerList[ran];
        }
        return null;
    }

}
