// Stand-in for the Unity engine: the player loop. Used by the host and the tests only: it runs
// frames, takes a key, resets the world and holds the scene list that Application.LoadLevel uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour target; public string method; public float time; }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static float fixedTimeLeft;
        static object pendingLevel;

        /// <summary>The scenes by build index: a name and the root prefabs that the scene holds.</summary>
        public static readonly List<(string name, string[] prefabs)> Scenes = new List<(string, string[])>();
        public static bool QuitRequested { get; internal set; }
        /// <summary>Errors and exceptions logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        internal static void Register(GameObject go)
        {
            if (go.transform.parentTransform == null && !go.isAsset && !roots.Contains(go)) roots.Add(go);
        }
        internal static void Unregister(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.Where(go => !go.destroyed).ToArray(); }
        /// <summary>Every object in the world, roots first, each followed by its children.</summary>
        public static IEnumerable<GameObject> AllObjects() { return Roots().SelectMany(go => go.Tree()).Where(go => !go.destroyed); }

        public static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>The physics engine's report that a and b touched: each gets OnCollisionEnter with the other.</summary>
        public static void Collide(GameObject a, GameObject b) { Contact("OnCollisionEnter", a, b, new Collision(b), new Collision(a)); }
        public static void TriggerEnter(GameObject a, GameObject b) { Contact("OnTriggerEnter", a, b, b.GetComponent<Collider>(), a.GetComponent<Collider>()); }
        public static void TriggerExit(GameObject a, GameObject b) { Contact("OnTriggerExit", a, b, b.GetComponent<Collider>(), a.GetComponent<Collider>()); }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to every active behaviour.</summary>
        public static void Pause(bool paused)
        {
            foreach (GameObject go in AllObjects().Where(go => go.activeInHierarchy).ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.enabledState && !c.destroyed) c.Call("OnApplicationPause", paused);
        }

        /// <summary>A tap on a button whose onClick calls the method on the target's components, shown or hidden
        /// (or a static one of their classes).</summary>
        public static void Tap(GameObject target, string method, object arg)
        {
            bool received = false;
            foreach (Component c in target.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && c.Call(method, arg)) received = true;
            System.Reflection.MethodInfo staticMethod = received ? null : target.components
                .Select(c => c.GetType().GetMethod(method, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, Type.EmptyTypes))
                .FirstOrDefault(m => m != null);
            if (staticMethod != null) staticMethod.Invoke(null, null);
            else if (!received) Debug.LogError("Tap " + method + " has no receiver on " + PathOf(target));
        }

        static void Contact(string message, GameObject a, GameObject b, object toA, object toB)
        {
            foreach (var (target, arg) in new[] { (a, toA), (b, toB) })
                if (target.activeInHierarchy)
                    foreach (Component c in target.components.ToArray())
                        if (c is MonoBehaviour && !c.destroyed) c.Call(message, arg);
        }

        internal static void ScheduleDestroy(Object target, float t) { destroys.Add((target, Time.time + t)); }
        internal static void AddInvoke(MonoBehaviour target, string method, float t)
        {
            invokes.Add(new Invocation { target = target, method = method, time = Time.time + t });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == target && i.method == method);
        }

        public static void PressKey(KeyCode key) { nextKeys.Add(key); }

        /// <summary>Runs frames of 1/60 s for the given seconds.</summary>
        public static void Wait(float seconds)
        {
            for (int i = 0, n = Mathf.Max(1, Mathf.RoundToInt(seconds * 60f)); i < n; i++) Frame(1f / 60f);
        }

        public static void Frame(float dt)
        {
            keysDown.Clear();
            keysDown.UnionWith(nextKeys);
            nextKeys.Clear();
            Time.Advance(dt);
            float deltaTime = Time.deltaTime;
            fixedTimeLeft += deltaTime;
            while (Time.timeScale > 0f && fixedTimeLeft >= Time.fixedDeltaTime)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Rigidbody body in AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody>()).ToArray())
                    body.Step(Time.fixedDeltaTime);
                Broadcast("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            Broadcast("Update");
            foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.target) i.target.Call(i.method);
            }
            Broadcast("LateUpdate");
            GUILayout.labels.Clear();
            Broadcast("OnGUI");
            keysDown.Clear();
            EndOfFrame();
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in AllObjects().ToArray())
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.destroyed || !b.awoken || !b.isActiveAndEnabled) continue;
                    if (!b.started)
                    {
                        b.started = true;
                        b.Call("Start");
                        if (b.destroyed || !b.isActiveAndEnabled) continue;
                    }
                    b.Call(message);
                }
        }

        static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingLevel != null)
            {
                object level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                if (go.alive && go.activeInHierarchy) go.Sleep();
                foreach (GameObject member in go.Tree().ToArray())
                    foreach (Component c in member.components.ToArray())
                        if (c is Behaviour b && b.awoken) c.Call("OnDestroy");
                foreach (GameObject member in go.Tree().ToArray())
                {
                    member.destroyed = true;
                    foreach (Component c in member.components) c.destroyed = true;
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (target is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else
            {
                var c = (Component)target;
                if (c is Behaviour b && b.awoken)
                {
                    if (b.isActiveAndEnabled) c.Call("OnDisable");
                    c.Call("OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void RequestLevel(object level) { pendingLevel = level; }

        /// <summary>Loads a scene now: destroys what is not kept and puts the scene's root prefabs in the world.</summary>
        public static void LoadScene(object level)
        {
            int index = level is int i ? i : Scenes.FindIndex(s => s.name == (string)level);
            if (index < 0 || index >= Scenes.Count) { Debug.LogError("Scene '" + level + "' is not in the scene list"); return; }
            foreach (GameObject root in Roots().Where(go => !go.keepOnLoad).ToArray()) DestroyNow(root);
            Application.loadedLevel = index;
            Application.loadedLevelName = Scenes[index].name;
            foreach (string path in Scenes[index].prefabs)
            {
                var prefab = (GameObject)Resources.Load(path);
                if (prefab == null) { Debug.LogError("Scene prefab '" + path + "' not found"); continue; }
                Object.Instantiate(prefab).name = prefab.name;
            }
        }

        /// <summary>An empty world, empty prefs and a clock at zero, for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots().ToArray()) DestroyNow(root);
            roots.Clear();
            destroys.Clear();
            invokes.Clear();
            nextKeys.Clear();
            keysDown.Clear();
            pendingLevel = null;
            fixedTimeLeft = 0f;
            QuitRequested = false;
            Errors.Clear();
            Time.Reset();
            PlayerPrefs.Reset();
            GUILayout.labels.Clear();
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool runInBackground { get; set; }
        public static string persistentDataPath
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "TankGame"); }
        }
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.GetHashCode().ToString("x8"); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Engine.Errors.Add(message?.ToString()); Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { LogError(e.ToString()); }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "Enemy",
            "PlayerBullet", "EnemyBullet", "NormalBullet", "PKBullet", "PenetrateBullet", "PlayerShield" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn; the labels of the last frame are kept, and no button is ever pressed.</summary>
    public static class GUILayout
    {
        public static readonly List<string> labels = new List<string>();
        public static void Label(string text) { labels.Add(text); }
        public static bool Button(string text) { labels.Add(text); return false; }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
