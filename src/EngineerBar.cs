using UnityEngine;

/// <summary>
/// Progress or life bar (an NGUI sprite filled by bar.fillAmount) that its owner keeps over a
/// world point. Destroying the component removes the whole bar.
/// </summary>
public class EngineerBar : MonoBehaviour {
    public enum Type {
        Line,
        Round,
    }

    public UISprite bar;

    /// <summary>
    /// Loads Prefabs/UI/EngineerBarLine or Prefabs/UI/EngineerBarRound.
    /// </summary>
    public static EngineerBar Create(Type type) {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/EngineerBar" + type)) as GameObject;
        return obj.GetComponent<EngineerBar>();
    }

    void OnDestroy() {
        Destroy(gameObject);
    }
}
