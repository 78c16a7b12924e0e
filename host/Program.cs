// The host: it does the engine's part that Unity would. It gives the engine stand-in the scene
// list, creates Main, loads the menu scene and reads commands from standard input (see README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>A level's mission and its objects, in turn: enemies only, hostages, engineers, a target.</summary>
    static readonly string[][] Missions =
    {
        new[] { "Missions/Enemies" },
        new[] { "Missions/Hostages", "Hostage", "HostageHelicopter" },
        new[] { "Missions/Engineers", "EngineerPoint" },
        new[] { "Missions/Target", "TargetPath" },
    };

    /// <summary>The menu scene, the PK maps level_0001..level_0005 and the levels level_1001..level_1036.</summary>
    public static readonly (string name, string[] prefabs)[] Scenes =
        new[] { ("Menu", new[] { "Prefabs/UI/MenuUIRoot", "Prefabs/Showroom" }) }
        .Concat(Enumerable.Range(1, 5).Select(i => ("level_000" + i, new[] { "Prefabs/PK/PKScene" })))
        .Concat(Enumerable.Range(1, MyApplication.levelCount).Select(i => (LevelManager.GetLevelScene(i),
            new[] { "LevelScene" }.Concat(Missions[(i - 1) % Missions.Length]).Select(p => "Prefabs/Level/" + p).ToArray())))
        .ToArray();

    /// <summary>What Unity does at the start: the scene list, Main, the first scene and a frame.</summary>
    public static void Boot()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.AddRange(Scenes);
        global::Main.Create();
        Engine.LoadScene(0);
        Engine.Frame(1f / 60f);
    }

    static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null && !Engine.QuitRequested)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try { Run(words); }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException || e is InvalidCastException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait": Engine.Wait(float.Parse(words[1])); return;
            case "show": Show(); return;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); break;
            case "background": Engine.Pause(true); Engine.Frame(1f / 60f); Engine.Pause(false); break;
            case "load": UnityEngine.Object.Instantiate(Resources.Load(words[1]) ?? throw new ArgumentException("no prefab " + words[1])); break;
            case "send": Send(FindTarget(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            case "hit": Engine.Collide(Find(words[1]), Find(words[2])); break;
            case "enter": Engine.TriggerEnter(Find(words[1]), Find(words[2])); break;
            case "exit": Engine.TriggerExit(Find(words[1]), Find(words[2])); break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
        Engine.Frame(1f / 60f);
    }

    static GameObject Find(string path)
    {
        return GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);
    }

    /// <summary>A button's target: the object at the path, shown or hidden, as NGUI's onClick reaches it.</summary>
    static GameObject FindTarget(string path)
    {
        return Engine.AllObjects().FirstOrDefault(go => Engine.PathOf(go) == path) ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>A tap: the button's onClick calls the method on the target, with the argument converted
    /// to the method's parameter type.</summary>
    static void Send(GameObject target, string method, string arg)
    {
        if (arg == null) { Engine.Tap(target, method, null); return; }
        Type type = target.GetComponents<MonoBehaviour>()
            .Select(c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m != null && m.GetParameters().Length == 1)?.GetParameters()[0].ParameterType ?? typeof(string);
        object value = type == typeof(GameObject) ? Find(arg)
            : typeof(Component).IsAssignableFrom(type) ? Find(arg).GetComponent(type)
            : type.IsEnum ? Enum.Parse(type, arg)
            : type == typeof(Vector2) ? new Vector2(float.Parse(arg.Split(',')[0]), float.Parse(arg.Split(',')[1]))
            : Convert.ChangeType(arg, type);
        Engine.Tap(target, method, value);
    }

    /// <summary>The screen as text: every active label and text with its object's path.</summary>
    static void Show()
    {
        foreach (GameObject go in Engine.AllObjects().Where(go => go.activeInHierarchy))
        {
            foreach (UILabel label in go.GetComponents<UILabel>().Where(l => l.enabled))
                Console.WriteLine(Engine.PathOf(go) + ": " + label.text);
            foreach (UnityEngine.UI.Text text in go.GetComponents<UnityEngine.UI.Text>().Where(t => t.enabled))
                Console.WriteLine(Engine.PathOf(go) + ": " + text.text);
        }
        foreach (string label in GUILayout.labels) Console.WriteLine("GUI: " + label);
    }
}
