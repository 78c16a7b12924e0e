// Stand-in for the Unity engine: GameObject, with its components, activity and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keepOnLoad;
        internal bool alive;
        /// <summary>
        /// Any string can be stored here and read back; Unity throws when a tag that is not defined
        /// in its tag list is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live, Transform transform = null)
        {
            this.name = name;
            this.transform = transform ?? new Transform();
            Attach(this.transform);
            if (live) { Engine.Register(this); alive = true; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>Makes a new tree live: Awake and OnEnable for what is active.</summary>
        internal void Activate()
        {
            foreach (GameObject go in Tree()) go.alive = true;
            Wake();
        }

        internal void Wake()
        {
            if (!activeInHierarchy || destroyed) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !c.destroyed) b.Wake();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
        }

        internal void Sleep()
        {
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Sleep();
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.enabledState && b.awoken) b.Call("OnDisable");
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool parentActive = transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy;
            if (!alive || !parentActive) { activeSelf = value; return; }
            if (value) { activeSelf = true; Wake(); }
            else { Sleep(); activeSelf = false; }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            // Unlike Unity, which also adds the components named by RequireComponent on the new
            // component's class, this stub creates only the requested component.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (alive && c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        internal IEnumerable<Component> Live() { return components.Where(c => !c.destroyed); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return Live().FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return Live().OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (destroyed || !includeInactive && !activeInHierarchy) return;
            found.AddRange(Live().OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public bool CompareTag(string value) { return tag == value; }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && c.Call(methodName, value)) received = true;
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.name != parts[0] || !root.activeSelf) continue;
                    Transform found = root.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            return Engine.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws for an undefined tag.
            return Engine.AllObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
