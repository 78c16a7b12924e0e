// Test helpers: each test starts from a reset world, empty prefs and the statics' first values,
// like a fresh install.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest : IDisposable
{
    protected WorldTest()
    {
        Engine.Reset();
        Main.isHave = false;
        NewUIManager.isHave = false;
        NewUIManager.firstSelectPage = NewUIManager.PageType.TankShow;
        GameManager.gameMode = GameManager.GameMode.LevelMode;
        ADController.freeMoneyTime = ADController.freeSkillPointTime = 10000f;
        ADController.overTime = ADController.BackApplicationCD = 0f;
        NewShopPanel.videoKind = 0;
        PKOverPanel.rateTime = 0;
        WebPopUp.haveShow = false;
        ControllerButton.isMove = false;
        GameTargetCamera.winCamera = null;
    }

    public void Dispose() { Engine.Reset(); }

    protected static GameObject Spawn(string prefab) { return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab)); }

    /// <summary>The game's start, as the host does it, then a second for the menu to settle.</summary>
    protected static void StartGame()
    {
        Program.Boot();
        Engine.Wait(1f);
    }

    protected static T Find<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Find<UILabel>(path).text; }
    /// <summary>Whether the object at the path is on screen (active in the hierarchy).</summary>
    protected static bool Shown(string path) { return GameObject.Find(path) != null; }
    /// <summary>A tap as the host sends it: the method on the object at the path, shown or hidden.</summary>
    protected static void Tap(string path, string method, object arg = null)
    {
        Engine.Tap(Engine.AllObjects().First(go => Engine.PathOf(go) == path), method, arg);
        Assert.DoesNotContain(Engine.Errors, e => e.StartsWith("Tap "));
        Engine.Frame(1f / 60f);
    }
}
