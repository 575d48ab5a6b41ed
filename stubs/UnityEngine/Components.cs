// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour, Transform, Camera, Renderer, MeshFilter,
// ParticleSystem, AudioSource, AudioListener). Not Unity itself: a plain C# model run by the headless host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TransparencySortMode { Default = 0, Orthographic = 2 }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag => go.tag;
        public GUITexture guiTexture => go.guiTexture;
        public GUIText guiText => go.guiText;
        public Renderer renderer => go.renderer;
        public Camera camera => go.camera;
        public ParticleSystem particleSystem => go.particleSystem;

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();

        internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }
        internal virtual void EngineAwake() { }
        internal virtual void Tick(float dt) { }
    }

    // Nothing disables a behaviour here: enabled is always true.
    public class Behaviour : Component
    {
        public bool enabled => true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public static void print(object message) => Debug.Log(message);

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            Cloner.CopyFields(src, this, typeof(MonoBehaviour), map, 0);
        }
    }

    public class Transform : Component
    {
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position
        {
            get => parentField == null ? lp : parentField.TransformPoint(lp);
            set => lp = parentField == null ? value : parentField.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentField == null ? lr : parentField.rotation * lr;
            set => lr = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        /// <summary>
        /// Scales multiply axis by axis and the parent's rotation is ignored. Under a rotated,
        /// unevenly scaled parent this differs from Unity's lossyScale, which accounts for that
        /// rotation.
        /// </summary>
        public Vector3 lossyScale => parentField == null ? ls : Vector3.Scale(parentField.lossyScale, ls);

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = lp + lr * Vector3.Scale(ls, p);
            return parentField == null ? v : parentField.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentField != null) p = parentField.InverseTransformPoint(p);
            var v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform parent
        {
            get => parentField;
            set
            {
                if (ReferenceEquals(value, parentField)) return;
                Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = wp; rotation = wr;
                if (value != null) { var ps = value.lossyScale; ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z)); }
                else ls = ws;
                Engine.Reparented(go);
            }
        }
        public Transform root { get { var t = this; while (t.parentField != null) t = t.parentField; return t; } }
        public int GetChildCount() => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform hit = null;
                foreach (var c in t.children) if (c.go.name == part && !c.destroyed) { hit = c; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }

        public void Rotate(Vector3 eulerAngles) => lr = lr * Quaternion.Euler(eulerAngles);

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var t = (Transform)src; lp = t.lp; lr = t.lr; ls = t.ls;
        }
    }

    public class Camera : Behaviour
    {
        // A perspective camera with Unity's defaults: a vertical field of view of 60 degrees, the near plane at 0.3.
        const float FieldOfView = 60f, NearClipPlane = 0.3f;
        public TransparencySortMode transparencySortMode { get; set; }

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.scene)
                    if (!g.destroyed && g.inScene && g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (var c in g.components) if (c is Camera cam && !cam.destroyed) return cam;
                return null;
            }
        }
        public static Camera mainCamera => main;

        static float Focal => Screen.height / 2f / (float)Math.Tan(FieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = Focal / d.z;
            return new Vector3(Screen.width / 2f + d.x * k, Screen.height / 2f + d.y * k, d.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            float f = Focal;
            var local = new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1f);
            return new Ray(transform.position + transform.rotation * (local * NearClipPlane), transform.rotation * local);
        }

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map) => transparencySortMode = ((Camera)src).transparencySortMode;
    }

    public class Renderer : Component
    {
        Material _material; bool owned;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => _material; set { _material = value; owned = false; } }
        // As Unity's renderer.material: the first read gives this renderer its own copy of the shared material.
        public Material material
        {
            // The copy keeps the shared material's name unchanged, where Unity adds " (Instance)"
            // to the name of the renderer's own copy.
            get { if (!owned && _material != null) { _material = new Material(_material); owned = true; } return _material; }
            set { _material = value; owned = true; }
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var r = (Renderer)src; enabled = r.enabled; _material = r._material; owned = false;
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map) => mesh = ((MeshFilter)src).mesh;
    }

    public class ParticleSystem : Component
    {
        // Unity's defaults: 10 particles a second, each living a second.
        const float EmissionRate = 10f, StartLifetime = 1f;
        readonly List<float> ages = new List<float>();
        float emitAcc, playTime;
        bool playing;

        public bool enableEmission { get; set; } = true;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing;
        public int particleCount => ages.Count;

        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; Children(withChildren, p => p.Play(false)); }
        void Children(bool on, Action<ParticleSystem> a)
        {
            if (!on) return;
            foreach (var p in go.GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
        }

        internal override void EngineAwake() { if (playOnAwake) playing = true; }
        internal override void Tick(float dt)
        {
            for (int i = 0; i < ages.Count; i++) ages[i] += dt;
            ages.RemoveAll(a => a >= StartLifetime);
            if (!playing) return;
            playTime += dt;
            if (!loop && playTime >= duration) { playing = false; return; }
            if (!enableEmission) return;
            emitAcc += EmissionRate * dt;
            while (emitAcc >= 1f) { ages.Add(0f); emitAcc -= 1f; }
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var p = (ParticleSystem)src;
            enableEmission = p.enableEmission; duration = p.duration;
            loop = p.loop; playOnAwake = p.playOnAwake;
        }
    }

    public class AudioSource : Behaviour
    {
        // Nothing is heard.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
