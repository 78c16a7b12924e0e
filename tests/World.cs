// Test helpers: each test starts from a reset world and empty prefs, like a fresh install.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest : IDisposable
{
    protected WorldTest()
    {
        Engine.Reset();
        Engine.Scenes.Clear();
    }

    public void Dispose() { Engine.Reset(); }

    protected static GameObject Spawn(string prefab) { return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab)); }
}
