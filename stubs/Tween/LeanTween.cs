// Stand-in for LeanTween: each call adds an LTDescr component to the target that runs the tween frame by frame over Time.deltaTime.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBounce }

/// <summary>
/// One running tween: after delay it takes its start values, then applies the eased fraction of
/// time each Update, and removes itself at the end.
/// </summary>
public class LTDescr : MonoBehaviour
{
    public float time, delay, passed;
    public LeanTweenType ease;
    internal Func<Action<float>> begin;
    internal Func<float, object> lerp;
    Action<float> apply;
    Action<object> onUpdate;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setOnUpdate(Action<float> a) { onUpdate = v => a((float)v); return this; }
    public LTDescr setOnUpdate(Action<Vector2> a) { onUpdate = v => a((Vector2)v); return this; }
    public LTDescr setOnUpdate(Action<Vector3> a) { onUpdate = v => a((Vector3)v); return this; }
    public LTDescr setOnUpdate(Action<Color> a) { onUpdate = v => a((Color)v); return this; }

    void Update()
    {
        passed += Time.deltaTime;
        if (passed < delay) return;
        if (apply == null) apply = begin != null ? begin() : t => { if (onUpdate != null) onUpdate(lerp(t)); };
        float p = time > 0f ? Mathf.Clamp01((passed - delay) / time) : 1f;
        apply(iTween.Ease(ease.ToString(), p));
        if (p >= 1f) Destroy(this);
    }
}

public static class LeanTween
{
    static LTDescr Add(GameObject go, float time)
    {
        LTDescr d = go.AddComponent<LTDescr>();
        d.time = time;
        return d;
    }

    static LTDescr Value(GameObject go, float time, Func<float, object> lerp) { LTDescr d = Add(go, time); d.lerp = lerp; return d; }

    public static LTDescr value(GameObject go, float from, float to, float time) { return Value(go, time, t => from + (to - from) * t); }
    public static LTDescr value(GameObject go, Vector2 from, Vector2 to, float time) { return Value(go, time, t => from + (to - from) * t); }
    public static LTDescr value(GameObject go, Vector3 from, Vector3 to, float time) { return Value(go, time, t => from + (to - from) * t); }
    public static LTDescr value(GameObject go, Color from, Color to, float time) { return Value(go, time, t => Color.Lerp(from, to, t)); }

    /// <summary>Moves the anchored position, from where it is when the delay ends.</summary>
    public static LTDescr move(RectTransform rect, Vector3 to, float time)
    {
        LTDescr d = Add(rect.gameObject, time);
        d.begin = () => { Vector2 from = rect.anchoredPosition, end = to; return t => rect.anchoredPosition = from + (end - from) * t; };
        return d;
    }

    /// <summary>Turns by add degrees about the local axis.</summary>
    public static LTDescr rotateAround(RectTransform rect, Vector3 axis, float add, float time)
    {
        LTDescr d = Add(rect.gameObject, time);
        d.begin = () => { Quaternion from = rect.transform.localRotation; return t => rect.transform.localRotation = from * Quaternion.AngleAxis(add * t, axis); };
        return d;
    }

    public static LTDescr scale(RectTransform rect, Vector3 to, float time)
    {
        LTDescr d = Add(rect.gameObject, time);
        d.begin = () => { Vector3 from = rect.transform.localScale; return t => rect.transform.localScale = from + (to - from) * t; };
        return d;
    }
}
