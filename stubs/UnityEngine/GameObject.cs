// Stand-in for the Unity engine (GameObject: components, tags, activation, Find*, SendMessage).
// Not Unity itself: a plain C# model that the headless host runs the game's scripts on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, inScene, dontDestroy;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project's tag list is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            if (scene) Engine.EnterScene(this);
        }

        public Transform transform => (Transform)components[0];
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy
        {
            get { for (var t = transform; t != null; t = t.parentField) if (!t.go.activeSelfField) return false; return true; }
        }
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (inScene) { Engine.Enlist(c); Engine.Refresh(c); }
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : Component
        {
            var r = new List<T>();
            foreach (var c in components) if (!c.destroyed && c is T t) r.Add(t);
            return r.ToArray();
        }
        public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var r = new List<T>();
            Collect(this, includeInactive, r);
            return r.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> r) where T : Component
        {
            if (!inactive && !g.activeInHierarchy) return;
            r.AddRange(g.GetComponents<T>());
            foreach (var ch in g.transform.children) Collect(ch.go, inactive, r);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (destroyed || !activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && Engine.Send(b, methodName, value, true)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static bool Seen(GameObject g) => !g.destroyed && g.inScene && g.activeInHierarchy;

        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') < 0)
            {
                foreach (var g in Engine.scene) if (g.name == name && Seen(g)) return g;
                return null;
            }
            bool rooted = name.StartsWith("/");
            var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var g in Engine.scene)
            {
                if (g.name != parts[0] || !Seen(g) || (rooted && g.transform.parentField != null)) continue;
                var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined simply finds nothing and gives null here (and an empty
            // array in FindGameObjectsWithTag), unlike Unity, which throws for a tag not defined
            // in the project.
            foreach (var g in Engine.scene) if (g.tag == tag && Seen(g)) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var r = new List<GameObject>();
            foreach (var g in Engine.scene) if (g.tag == tag && Seen(g)) r.Add(g);
            return r.ToArray();
        }
    }
}
