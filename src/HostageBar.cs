using UnityEngine;

/// <summary>
/// Rescue progress bar (bar.fillAmount over barBack). AlphaShake blinks it out over one second
/// and hides it; StopShake shows it fully again.
/// </summary>
public class HostageBar : MonoBehaviour {
    public UISprite bar;
    public UISprite barBack;

    bool isShaking;
    float shakeTime;

    public static HostageBar Create() {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/HostageBar")) as GameObject;
        return obj.GetComponent<HostageBar>();
    }

    void Update() {
        if (!isShaking) {
            return;
        }
        shakeTime += Time.deltaTime;
        SetAlpha((1 - shakeTime) * Mathf.Abs(Mathf.Cos(shakeTime * 10)));
        if (shakeTime >= 1) {
            isShaking = false;
            gameObject.SetActive(false);
        }
    }

    public void AlphaShake() {
        isShaking = true;
        shakeTime = 0;
    }

    public void StopShake() {
        isShaking = false;
        SetAlpha(1);
    }

    void SetAlpha(float alpha) {
        bar.alpha = alpha;
        barBack.alpha = alpha;
    }
}
