// Stand-in for NGUI's widgets, panels, grid, centring, input, bars and helpers: they keep their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Anything with a rectangle: parent is the nearest UIRect above it, active or not.</summary>
public abstract class UIRect : MonoBehaviour
{
    public UIRect parent { get { return NGUITools.FindInParents<UIRect>(transform.parent); } }
    public abstract float alpha { get; set; }
}

/// <summary>A widget keeps its size and colour; alpha is the colour's alpha.</summary>
public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100, height = 100;
    public override float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }
    public Flip flip;
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

/// <summary>A panel's width is its clip rectangle's (SetRect), or the screen's in UIRoot units when it does not clip.</summary>
public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public Rect clipRect;
    public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
    public float width
    {
        get
        {
            if (clipRect.width > 0) return clipRect.width;
            UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
            return Screen.width * (root != null ? (float)root.activeHeight / Screen.height : 1f);
        }
    }
    public void SetRect(float x, float y, float width, float height) { clipRect = new Rect(x, y, width, height); }
}

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 640;
}

public class UIAnchor : MonoBehaviour
{
    public GameObject container;
}

/// <summary>Setting normalSprite shows it on the button's own sprite.</summary>
public class UIButton : MonoBehaviour
{
    [SerializeField] string mNormalSprite;
    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; UISprite sprite = GetComponent<UISprite>(); if (sprite != null) sprite.spriteName = value; }
    }
}

/// <summary>The typed text is the label's; the default text shows while it is empty.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool isSelected;
    public string defaultText { set { if (string.IsNullOrEmpty(label.text)) label.text = value; } }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : UIProgressBar { }

/// <summary>
/// Lays its active children out in cells, left to right, maxPerLine a row (0: one row). It does so
/// in Start, and in the Update after repositionNow is set or it is enabled, then disables itself.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f, cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow { set { if (value) enabled = true; } }

    void Start() { Reposition(); enabled = false; }
    void Update() { Reposition(); enabled = false; }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) list.Add(t);
        return list;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(cellWidth * x, cellHeight * -y, list[i].localPosition.z);
        }
    }
}

/// <summary>CenterOn reports the child to onCenter; the scroll view does not move.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    public void CenterOn(Transform target) { if (onCenter != null) onCenter(target.gameObject); }
}

public static class NGUITools
{
    /// <summary>Instantiates prefab under parent with a reset local transform and the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : FindInParents<T>(go.transform); }

    public static T FindInParents<T>(Transform t) where T : Component
    {
        T comp = null;
        for (; t != null && comp == null; t = t.parent) comp = t.GetComponent<T>();
        return comp;
    }
}

public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>The keys are the game's own text, so a key is its own translation.</summary>
public static class Localization
{
    public static string Get(string key) { return key; }
}
