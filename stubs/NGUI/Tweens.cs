// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenRotation, TweenScale, TweenAlpha): they run over unscaled time while enabled.
using UnityEngine;

/// <summary>
/// Runs its factor from 0 to 1 (or back, played in reverse) over duration after delay, applying it
/// each Update. Once: it stops at the end, disables itself and sends callWhenFinished to
/// eventReceiver; Loop starts over; PingPong turns around.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float delay, duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float mFactor, mDir = 1f, mWait;
    bool mStarted;

    protected abstract void OnUpdate(float factor);

    void Start() { Update(); }
    void OnDisable() { mStarted = false; }

    void Update()
    {
        float delta = RealTime.deltaTime;
        if (!mStarted) { mStarted = true; mWait = delay; delta = 0f; }
        if (mWait > 0f) { mWait -= delta; return; }
        mFactor += duration > 0f ? mDir * delta / duration : mDir;
        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDir = -mDir;
        }
        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            OnUpdate(mFactor);
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
        }
        else OnUpdate(mFactor);
    }

    public void Play() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDir = forward ? 1f : -1f;
        if (!enabled) { enabled = true; mStarted = false; }
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDir < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

/// <summary>Fades the alpha of the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f) { GetComponent<UIRect>().alpha = Mathf.Lerp(from, to, f); }
}
