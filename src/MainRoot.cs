using UnityEngine;

/// <summary>
/// Marks the battle's control UI root (the joysticks), which the opening and ending movies hide.
/// The menu root must stay shown: the movie panel lives in it.
/// </summary>
public class MainRoot : SingletonMonoBehaviour<MainRoot>
{
    public static void Hide()
    {
        if (Instance)
        {
            Instance.gameObject.SetActive(false);
        }
    }

    public static void Show()
    {
        if (Instance)
        {
            Instance.gameObject.SetActive(true);
        }
    }
}
