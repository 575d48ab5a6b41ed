// Stand-in for the Unity engine (UnityEngine.Object: identity, Unity-style fake null, Instantiate, Destroy, Find*OfType).
// Not Unity itself: a plain C# model that the headless host runs the game's scripts on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Gives each object a rising id, used as its hash code. Fake-null equality, the bool test and
    /// the Find methods skip objects flagged destroyed. Destroy goes through Engine's queue, while
    /// DestroyImmediate destroys at once. Instantiate hands GameObjects and Components to Cloner.
    /// Cloner builds the copied tree, then copies each script's serialized fields through a
    /// per-type field cache, remaps references into the copy, and only then sets the root's pose
    /// and enters every new GameObject into the scene.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed, dying;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return !Alive(b);
            if (ReferenceEquals(b, null)) return !Alive(a);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object exists) => Alive(exists);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj, -1f);
        public static void Destroy(Object obj, float t) => Engine.QueueDestroy(obj, t);
        public static void DestroyObject(Object obj) => Engine.QueueDestroy(obj, -1f);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var g in Engine.scene)
            {
                if (g.destroyed || !g.inScene || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) r.Add(g);
                foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
        public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }

        // Assets (textures, materials, clips...) are copied memberwise by Instantiate.
        internal virtual Object CloneAsset()
        {
            var o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; o.name = name + "(Clone)"; return o;
        }
    }

    // Instantiate: copies a GameObject hierarchy with its components, remapping references inside the copy.
    static class Cloner
    {
        enum Kind { Skip, Plain, Ref, Array, List, Serializable }
        static readonly Dictionary<Type, List<(FieldInfo f, Kind k)>> fieldCache = new Dictionary<Type, List<(FieldInfo, Kind)>>();

        internal static Object Clone(Object original, Vector3 pos, Quaternion rot)
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var order = new List<GameObject>();
            var root = CloneTree(src, null, map, pairs, order);
            root.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs) to.CopyFrom(from, map);
            var t = root.transform;
            t.localPosition = pos; t.localRotation = rot;
            foreach (var g in order) Engine.EnterScene(g);
            if (!Engine.loading) Engine.RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs, List<GameObject> order)
        {
            var g = new GameObject(src.name, false) { tag = src.tag };
            g.activeSelfField = src.activeSelfField;
            order.Add(g);
            map[src] = g;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component n;
                if (c is Transform) n = g.transform;
                else { n = (Component)Activator.CreateInstance(c.GetType(), true); n.go = g; g.components.Add(n); }
                map[c] = n; pairs.Add((c, n));
            }
            if (parent != null) { g.transform.parentField = parent; parent.children.Add(g.transform); }
            foreach (var child in src.transform.children.ToArray())
                if (!child.destroyed) CloneTree(child.gameObject, g.transform, map, pairs, order);
            return g;
        }

        // Copies the serialized fields of a script (public or [SerializeField], as Unity serializes them).
        internal static void CopyFields(object from, object to, Type top, Dictionary<Object, Object> map, int depth)
        {
            foreach (var (f, k) in Fields(from.GetType(), top))
            {
                object v = f.GetValue(from), r = Copy(v, k, f.FieldType, map, depth);
                if (k != Kind.Skip && !(r is SkipMarker)) f.SetValue(to, r);
            }
        }

        sealed class SkipMarker { }
        static readonly SkipMarker skip = new SkipMarker();

        static object Copy(object v, Kind k, Type t, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            switch (k)
            {
                case Kind.Plain: return v;
                case Kind.Ref: return map.TryGetValue((Object)v, out var m) ? m : v;
                case Kind.Array:
                    {
                        var a = (Array)v; var et = t.GetElementType(); var ek = KindOf(et);
                        if (ek == Kind.Skip) return skip;
                        var r = Array.CreateInstance(et, a.Length);
                        for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), ek, et, map, depth), i);
                        return r;
                    }
                case Kind.List:
                    {
                        var et = t.GetGenericArguments()[0]; var ek = KindOf(et);
                        if (ek == Kind.Skip) return skip;
                        var r = (IList)Activator.CreateInstance(t);
                        foreach (var e in (IList)v) r.Add(Copy(e, ek, et, map, depth));
                        return r;
                    }
                case Kind.Serializable:
                    {
                        if (depth > 7) return null;
                        var r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                        CopyFields(v, r, typeof(object), map, depth + 1);
                        return r;
                    }
            }
            return skip;
        }

        static Kind KindOf(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t)) return Kind.Ref;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return Kind.Plain;
            // Every struct type counts as copyable here and is copied as it stands. Unity copies
            // only struct types marked [Serializable], plus its own built-in ones. Other struct
            // fields keep their default value in a Unity clone.
            if (t.IsValueType) return Kind.Plain;
            // Arrays and Lists whose elements are themselves arrays or Lists are copied
            // recursively in this stub. Unity does not serialize such nested collections, so a
            // Unity clone would not carry them over.
            if (t.IsArray) return t.GetArrayRank() == 1 ? Kind.Array : Kind.Skip;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Kind.List;
            if (t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)) return Kind.Serializable;
            return Kind.Skip;
        }

        static List<(FieldInfo, Kind)> Fields(Type type, Type top)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out var l)) return l;
                l = new List<(FieldInfo, Kind)>();
                for (var t = type; t != null && t != top && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        #pragma warning disable SYSLIB0050
                        if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        var k = KindOf(f.FieldType);
                        if (k != Kind.Skip) l.Add((f, k));
                    }
                fieldCache[type] = l;
                return l;
            }
        }
    }
}
