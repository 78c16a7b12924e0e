// Stand-in for iTween: ShakePosition, MoveBy and RotateBy run as an iTween component on the target, frame by frame over Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween. Hash keys honoured: x, y, z (the amount; turns for RotateBy), time
/// (default 1 s), delay, easeType (easeInOutExpo, easeInOutBack, easeOutBounce, else linear),
/// loopType (none, or pingPong: there and back for ever).
/// </summary>
public class iTween : MonoBehaviour
{
    public string type, easeType = "linear", loopType = "none";
    public Vector3 amount, origin;
    public float time = 1f, delay, runningTime;
    public bool reverse;
    float done;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween t = target.AddComponent<iTween>();
        t.type = "shake"; t.amount = amount; t.time = time; t.origin = target.transform.position;
    }

    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

    static void Launch(GameObject target, string type, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.type = type;
        t.amount = new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f));
        t.time = Get(args, "time", 1f);
        t.delay = Get(args, "delay", 0f);
        if (args.ContainsKey("easeType")) t.easeType = (string)args["easeType"];
        if (args.ContainsKey("loopType")) t.loopType = (string)args["loopType"];
    }

    static float Get(Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

    void Update()
    {
        if (delay > 0f) { delay -= Time.deltaTime; return; }
        runningTime = Mathf.Min(runningTime + Time.deltaTime, time);
        float p = time > 0f ? runningTime / time : 1f;
        if (type == "shake")
        {
            transform.position = p < 1f ? origin + Vector3.Scale(amount * (1f - p), new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) : origin;
        }
        else
        {
            float e = Ease(easeType, reverse ? 1f - p : p), step = e - done;
            done = e;
            if (type == "move") transform.Translate(amount * step);
            else transform.Rotate(amount * (360f * step));
        }
        if (p < 1f) return;
        if (loopType != "pingPong" || type == "shake") { Destroy(this); return; }
        runningTime = 0f;
        reverse = !reverse;
    }

    /// <summary>Penner's easing of t in 0..1 for the names used here; linear otherwise.</summary>
    public static float Ease(string name, float t)
    {
        switch (name)
        {
            case "easeInOutExpo":
                t *= 2f;
                return t < 1f ? 0.5f * Mathf.Pow(2f, 10f * (t - 1f)) : 0.5f * (2f - Mathf.Pow(2f, -10f * (t - 1f)));
            case "easeInOutBack":
                const float s = 1.70158f * 1.525f;
                t *= 2f;
                if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                t -= 2f;
                return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
            case "easeOutBounce":
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }
}
