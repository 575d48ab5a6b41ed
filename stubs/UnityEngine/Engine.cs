// Stand-in for the Unity engine (the player loop and the host API: Engine; plus Time, Application, Debug,
// Coroutine and the attributes the scripts use). Not Unity itself: a plain C# loop that runs the
// game's scripts headless, driven by the host (example program or tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Reset sets Random.seed to this value, so every run draws the same random numbers; Unity
        /// seeds its generator differently at each start.
        /// </summary>
        public const int DefaultSeed = 12345;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static event Action<int, string> LevelLoaded;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> tickers = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(Object obj, float due)> delayed = new List<(Object, float)>();
        internal static readonly SortedDictionary<int, (string name, Action build)> levels = new SortedDictionary<int, (string, Action)>();
        internal static bool inFrame, loading, inGUI, inLoad;
        static int? pendingLevel;
        static float fixedAcc;
        const float FixedDeltaTime = 0.02f;   // Unity's default fixed timestep

        // ---- host API ----

        public static void RegisterLevel(int index, string name, Action build) => levels[index] = (name, build);

        // Takes an object and its children out of the scene: not found, no messages, kept across loads.
        public static void MakePrefab(GameObject g)
        {
            if (g.transform.parentField != null) g.transform.parent = null;
            SetSceneTree(g, false); prefabs.Add(g);
        }

        // Runs build as a level build (no Awake/OnEnable while it runs), then wakes what it left in the scene.
        public static void Build(Action build)
        {
            bool was = loading; loading = true;
            try { build(); } catch (Exception e) { Report(e, "Engine.Build"); } finally { loading = was; }
            if (!was) { AwakenScene(); if (!inFrame) FlushDestroys(); }
        }

        public static GameObject[] SceneObjects() => scene.FindAll(g => !g.destroyed && g.inScene).ToArray();

        public static void Run(float seconds, float deltaTime = 1f / 30f)
        {
            for (float t = 0; t < seconds - deltaTime * 0.001f; t += deltaTime) Frame(deltaTime);
        }

        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Time.realtimeSinceStartup += deltaTime;
            Input.NextFrame();
            inFrame = true;
            try
            {
                int n = behaviours.Count;
                for (int i = 0; i < n; i++)
                {
                    var b = behaviours[i];
                    if (b.onEnabled && !b.started && !b.destroyed) { b.started = true; Send(b, "Start", null, false); }
                }
                float dt = Time.deltaTime; int steps = 0;
                fixedAcc += dt;
                while (fixedAcc >= FixedDeltaTime)
                {
                    fixedAcc -= FixedDeltaTime;
                    if (++steps > 10) { fixedAcc = 0; break; }
                    Time.deltaTime = FixedDeltaTime; Each("FixedUpdate"); Time.deltaTime = dt;
                }
                Each("Update");
                RunCoroutines();
                Each("LateUpdate");
                for (int i = 0, m = tickers.Count; i < m; i++)
                    if (tickers[i].onEnabled && !tickers[i].destroyed) tickers[i].Tick(Time.deltaTime);
                inGUI = true;
                n = behaviours.Count;
                for (int i = 0; i < n; i++)
                {
                    var b = behaviours[i];
                    // OnGUI is called once per frame here, while Unity may call it several times
                    // per frame, once for each GUI event such as layout, repaint or input.
                    if (b.started && b.onEnabled && !b.destroyed && Find(b.GetType(), "OnGUI", false) != null) { GUI.BeginOnGUI(); Send(b, "OnGUI", null, false); }
                }
                inGUI = false;
                for (int i = 0; i < delayed.Count; i++)
                    if (Time.time >= delayed[i].due) { var o = delayed[i].obj; delayed.RemoveAt(i--); DestroyNow(o); }
                FlushDestroys();
            }
            finally { inFrame = false; inGUI = false; }
            if (pendingLevel.HasValue) { int l = pendingLevel.Value; pendingLevel = null; LoadNow(l); }
            Compact();
            PlayerPrefs.AutoSave();
        }

        public static void Reset()
        {
            foreach (var g in scene) Obliterate(g);
            foreach (var g in prefabs) Obliterate(g);
            scene.Clear(); prefabs.Clear(); behaviours.Clear(); tickers.Clear(); coroutines.Clear();
            destroyQueue.Clear(); delayed.Clear(); levels.Clear(); pendingLevel = null;
            inFrame = loading = inGUI = inLoad = false; fixedAcc = 0;
            Time.Reset(); Input.Reset(); Random.seed = DefaultSeed; GUI.Reset();
            Errors.Clear();
            Application.Reset();
        }
        static void Obliterate(GameObject g)
        {
            g.destroyed = true; g.inScene = false;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var t in g.transform.children) Obliterate(t.go);
        }

        // ---- levels ----

        internal static void RequestLoad(int index)
        {
            if (!levels.ContainsKey(index)) { Debug.LogError("Level " + index + " couldn't be loaded because it is not registered"); return; }
            if (inFrame || loading || inLoad) pendingLevel = index; else LoadNow(index);
        }
        static void LoadNow(int index)
        {
            inLoad = true;
            try { LoadLevelNow(index); } finally { inLoad = false; }
        }
        static void LoadLevelNow(int index)
        {
            var lv = levels[index];
            foreach (var g in scene.ToArray())
                if (!g.destroyed && g.inScene && g.transform.parentField == null && !g.dontDestroy) DestroyNow(g);
            Compact();
            Application.loadedLevel = index; Application.loadedLevelName = lv.name;
            loading = true;
            try { lv.build?.Invoke(); } catch (Exception e) { Report(e, "level build " + lv.name); } finally { loading = false; }
            AwakenScene();
            int n = behaviours.Count;
            for (int i = 0; i < n; i++) if (behaviours[i].onEnabled && !behaviours[i].destroyed) Send(behaviours[i], "OnLevelWasLoaded", index, true);
            LevelLoaded?.Invoke(index, lv.name);
            if (!inFrame) FlushDestroys();
            Compact();
        }
        // What a level build left in the scene gets Awake then OnEnable, component by component, in creation order.
        static void AwakenScene()
        {
            foreach (var g in scene.ToArray())
                if (!g.destroyed && g.inScene)
                    foreach (var c in g.components.ToArray()) Refresh(c);
        }

        // ---- scene membership and activation ----

        internal static void EnterScene(GameObject g)
        {
            g.inScene = true; scene.Add(g);
            foreach (var c in g.components) Enlist(c);
        }
        internal static void Enlist(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            else if (c is ParticleSystem) tickers.Add(c);
        }
        static void SetSceneTree(GameObject g, bool inScene)
        {
            if (inScene) { if (!g.inScene) { if (scene.Contains(g)) { g.inScene = true; } else EnterScene(g); } }
            else { g.inScene = false; foreach (var c in g.components) c.onEnabled = false; }
            foreach (var t in g.transform.children) SetSceneTree(t.go, inScene);
        }
        internal static void Reparented(GameObject g)
        {
            var p = g.transform.parentField;
            bool want = p == null ? g.inScene : p.go.inScene;
            if (want != g.inScene) SetSceneTree(g, want);
            if (g.inScene) RefreshTree(g);
        }
        static void Compact()
        {
            scene.RemoveAll(g => g.destroyed || !g.inScene);
            behaviours.RemoveAll(b => b.destroyed || !b.go.inScene);
            tickers.RemoveAll(c => c.destroyed || !c.go.inScene);
            coroutines.RemoveAll(c => c.done);
        }

        // Awake on first activation (not while a level is being built), then OnEnable / OnDisable as the state changes.
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.dying) return;
            var g = c.go;
            bool act = g.inScene && g.activeInHierarchy;
            if (!act && c is MonoBehaviour mb) KillCoroutines(mb);
            if (!c.awoken)
            {
                if (!act || loading) return;
                c.awoken = true;
                c.EngineAwake();
                if (c is MonoBehaviour b) Send(b, "Awake", null, false);
                if (c.destroyed || c.dying) return;
                act = g.inScene && g.activeInHierarchy;
            }
            if (act && !c.onEnabled)
            {
                c.onEnabled = true;
                if (c is MonoBehaviour b) Send(b, "OnEnable", null, false);
            }
            else if (!act && c.onEnabled)
            {
                c.onEnabled = false;
                if (c is MonoBehaviour b) Send(b, "OnDisable", null, false);
            }
        }
        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Refresh(c);
            foreach (var t in g.transform.children.ToArray()) if (!t.destroyed) RefreshTree(t.go);
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (t > 0) delayed.Add((obj, Time.time + t));
            else if (inFrame || loading || inLoad) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
            else DestroyNow(obj);
        }
        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var q = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (var o in q) DestroyNow(o);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || obj.dying) return;
            if (obj is GameObject g)
            {
                var t = g.transform;
                t.parentField?.children.Remove(t);
                DestroyTree(g);
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + ((Transform)obj).name + "'. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                c.dying = true;
                Finish(c, true);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyTree(GameObject g)
        {
            g.dying = true;
            var comps = g.components.ToArray();
            foreach (var c in comps) { c.dying = true; if (c.onEnabled) { c.onEnabled = false; if (c is MonoBehaviour b) Send(b, "OnDisable", null, false); } }
            foreach (var t in g.transform.children.ToArray()) if (!t.destroyed && !t.go.dying) DestroyTree(t.go);
            foreach (var c in comps) Finish(c, false);
            g.destroyed = true; g.inScene = false;
        }
        static void Finish(Component c, bool disable)
        {
            if (disable && c.onEnabled) { c.onEnabled = false; if (c is MonoBehaviour b0) Send(b0, "OnDisable", null, false); }
            if (c is MonoBehaviour b)
            {
                KillCoroutines(b);
                if (c.awoken && c.go.inScene) Send(b, "OnDestroy", null, false);
            }
            c.destroyed = true;
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (methods.TryGetValue(key, out var mi)) return mi;
            MethodInfo zero = null, one = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && zero == null && one == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int pc = m.GetParameters().Length;
                    if (pc == 0 && zero == null) zero = m; else if (pc == 1 && one == null) one = m;
                }
            mi = withArg ? one ?? zero : zero ?? one;
            methods[key] = mi;
            return mi;
        }

        // Calls a message on a script by name (any access level); exceptions are logged and recorded, and the loop goes on.
        internal static bool Send(MonoBehaviour b, string name, object arg, bool withArg)
        {
            var mi = Find(b.GetType(), name, withArg);
            if (mi == null) return false;
            var ps = mi.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
                args = new[] { withArg && arg != null ? arg : ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
            try
            {
                var r = mi.Invoke(b, args);
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, b.GetType().Name + "." + name); }
            catch (Exception e) { Report(e, b.GetType().Name + "." + name); }
            return true;
        }

        static void Each(string message)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                var b = behaviours[i];
                if (b.started && b.onEnabled && !b.destroyed) Send(b, message, null, false);
            }
        }

        internal static void Report(Exception e, string where)
        {
            Console.Error.WriteLine("Exception in " + where + ": " + e);
            Errors.Add(e);
        }

        // ---- coroutines ----

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e, co.owner.GetType().Name + " coroutine"); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    foreach (var waiter in coroutines.ToArray()) if (!waiter.done && waiter.wait == co) Step(waiter);
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is Coroutine sub && sub.done) continue;
                co.wait = y; co.frame = Time.frameCount;
                return;
            }
        }
        /// <summary>
        /// A coroutine resumes one frame after it yields, unless it is waiting on an unfinished
        /// Coroutine. Every other yielded value, such as a wait object, counts as a one-frame wait
        /// here, whereas Unity honours waits like WaitForSeconds or WaitForEndOfFrame.
        /// </summary>
        static bool Ready(Coroutine co) => co.frame < Time.frameCount && !(co.wait is Coroutine c && !c.done);
        static void RunCoroutines()
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                var co = coroutines[i];
                if (co.done) continue;
                var o = co.owner;
                if (o.destroyed || !o.go.inScene || !o.go.activeInHierarchy) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
        static void KillCoroutines(MonoBehaviour b)
        {
            foreach (var co in coroutines) if (co.owner == b) co.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool done;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// Frame advances this by the deltaTime it is given, so it is simulated time that does not
        /// depend on the wall clock; in Unity it is real time since the player started.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; timeScale = 1f; frameCount = 0;
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is always false in this stub; Unity returns true when the game runs inside the
        /// Editor.
        /// </summary>
        public static bool isEditor => false;
        /// <summary>
        /// This stub only stores the value; in Unity it decides whether the player keeps updating
        /// while the application does not have focus.
        /// </summary>
        public static bool runInBackground { get; set; }
        /// <summary>
        /// This is the process's working directory, read once when the class is first used; in
        /// Unity it is the platform-dependent folder that holds the game's data.
        /// </summary>
        public static string dataPath { get; } = Directory.GetCurrentDirectory();
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        internal static void Reset() { loadedLevel = 0; loadedLevelName = ""; }
    }

    public static class Debug
    {
        // Log is not shown; errors go to the standard error stream.
        public static void Log(object message) { }
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The menu name passed to the constructor is discarded; in Unity it places the script under
    /// that path in the Editor's Add Component menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
