// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour, Transform, Camera, Renderer, MeshFilter,
// ParticleSystem, AudioSource, AudioListener). Not Unity itself: a plain C# model run by the headless host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }
    public enum Space { World = 0, Self = 1 }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public GUITexture guiTexture => go.guiTexture;
        public GUIText guiText => go.guiText;
        public Renderer renderer => go.renderer;
        public Camera camera => go.camera;
        public ParticleSystem particleSystem => go.particleSystem;
        public AudioSource audio => go.audio;

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() where T : Component => go.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : Component => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component => go.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string tag) => go.tag == tag;
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        internal virtual bool IsEnabled => true;
        internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void Tick(float dt, float unscaledDt) { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; if (go != null && go.inScene) Engine.Refresh(this); }
        }
        internal override bool IsEnabled => _enabled;
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map) => _enabled = ((Behaviour)src)._enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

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
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines) if (c.owner == this && c.stack.Count > 0 && c.stack.ToArray()[c.stack.Count - 1] == routine) c.done = true;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true; }

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            base.CopyFrom(src, map);
            Cloner.CopyFields(src, this, typeof(MonoBehaviour), map, 0);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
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
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentField == null ? ls : Vector3.Scale(parentField.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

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
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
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
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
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
        public Transform FindChild(string name) => Find(name);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentField) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void Rotate(Vector3 eulerAngles) => Rotate(eulerAngles, Space.Self);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            var q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) lr = lr * q;
            else rotation = q * rotation;
        }
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var t = (Transform)src; lp = t.lp; lr = t.lr; ls = t.ls;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
        public TransparencySortMode transparencySortMode { get; set; }
        public float pixelWidth => Screen.width;
        public float pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (var g in Engine.scene)
                    if (!g.destroyed && g.inScene && g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (var c in g.components) if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
                return null;
            }
        }
        public static Camera mainCamera => main;

        float Focal => orthographic ? Screen.height / (2f * orthographicSize) : Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Focal, k = orthographic ? f : f / d.z;
            return new Vector3(Screen.width / 2f + d.x * k, Screen.height / 2f + d.y * k, d.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = Focal, k = orthographic ? 1f / f : position.z / f;
            var local = new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
            return transform.position + transform.rotation * local;
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            float f = Focal;
            var px = (position.x - Screen.width / 2f) / f; var py = (position.y - Screen.height / 2f) / f;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * new Vector3(px, py, nearClipPlane), transform.forward);
            var local = new Vector3(px, py, 1f);
            return new Ray(transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
        }

        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            base.CopyFrom(src, map);
            var c = (Camera)src;
            fieldOfView = c.fieldOfView; nearClipPlane = c.nearClipPlane; farClipPlane = c.farClipPlane; orthographic = c.orthographic;
            orthographicSize = c.orthographicSize; depth = c.depth; backgroundColor = c.backgroundColor; transparencySortMode = c.transparencySortMode;
        }
    }

    public class Renderer : Component
    {
        Material _material; bool owned;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => _material; set { _material = value; owned = false; } }
        // As Unity's renderer.material: the first read gives this renderer its own copy of the shared material.
        public Material material
        {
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
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map) => mesh = ((MeshFilter)src).mesh;
    }

    public class ParticleSystem : Component
    {
        readonly List<float> ages = new List<float>();
        float emitAcc, playTime;
        bool playing, paused;

        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public float startLifetime { get; set; } = 1f;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing && ages.Count == 0;
        public int particleCount => ages.Count;

        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; paused = false; Children(withChildren, p => p.Play(false)); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; paused = false; playTime = 0; Children(withChildren, p => p.Stop(false)); }
        public void Pause() { if (playing) paused = true; }
        public void Clear() => ages.Clear();
        public void Emit(int count) { for (int i = 0; i < count; i++) ages.Add(0f); }
        void Children(bool on, Action<ParticleSystem> a)
        {
            if (!on) return;
            foreach (var p in go.GetComponentsInChildren<ParticleSystem>(true)) if (p != this) a(p);
        }

        internal override void EngineAwake() { if (playOnAwake) playing = true; }
        internal override void Tick(float dt, float unscaledDt)
        {
            if (paused) return;
            for (int i = 0; i < ages.Count; i++) ages[i] += dt;
            ages.RemoveAll(a => a >= startLifetime);
            if (!playing) return;
            playTime += dt;
            if (!loop && playTime >= duration) { playing = false; return; }
            if (!enableEmission) return;
            emitAcc += emissionRate * dt;
            while (emitAcc >= 1f) { ages.Add(0f); emitAcc -= 1f; }
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            var p = (ParticleSystem)src;
            enableEmission = p.enableEmission; emissionRate = p.emissionRate; startLifetime = p.startLifetime; duration = p.duration;
            loop = p.loop; playOnAwake = p.playOnAwake; startColor = p.startColor; startSize = p.startSize; startSpeed = p.startSpeed;
        }
    }

    public class AudioSource : Behaviour
    {
        float remaining;
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing;
        public AudioClip lastOneShot { get; private set; }

        public void Play() { if (clip == null) return; playing = true; remaining = clip.length / Math.Max(Math.Abs(pitch), 0.01f); }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastOneShot = clip;

        // Nothing is heard; the last clip played at a point is recorded for the host.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1f);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Engine.LastClipAtPoint = clip; Engine.LastClipPosition = position; Engine.LastClipVolume = volume; Engine.ClipsPlayedAtPoint++;
        }

        internal override void EngineEnable() { if (playOnAwake && !playing) Play(); }
        internal override void Tick(float dt, float unscaledDt)
        {
            if (!playing || loop) return;
            remaining -= unscaledDt;
            if (remaining <= 0) playing = false;
        }
        internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
        {
            base.CopyFrom(src, map);
            var a = (AudioSource)src;
            clip = a.clip; volume = a.volume; pitch = a.pitch; loop = a.loop; mute = a.mute; playOnAwake = a.playOnAwake;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
