// Plain stand-in of the game engine (not the engine itself): objects, components and the transform
// hierarchy, with only the members that the scripts in src/ call and the few the host needs to build a level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public Object() { }
        protected Object(string name) { ownName = name; }

        /// <summary>
        /// name has no setter here, unlike Unity, where Object.name can be assigned.
        /// </summary>
        public string name { get { return this is Component c ? c.gameObject.name : ownName; } }

        // A destroyed object compares equal to null, as the scripts expect.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        /// <summary>Clones the GameObject (or the component's GameObject) with its children and components
        /// into the scene; links inside the copied hierarchy point at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
            return map[original];
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""));
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (parent != null) copy.transform.AttachTo(parent);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children.ToList())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>A GameObject goes at the end of the frame, with its children and coroutines; a component
        /// is removed from its GameObject.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            Host.pendingDestroy.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : base(name)
        {
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// Read-only here, unlike Unity, where Component.tag can also be set.
        /// </summary>
        public string tag { get { return gameObject.tag; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponentInChildren(Type type) { return transform.Tree().Select(t => t.gameObject.GetComponent(type)).FirstOrDefault(c => c != null); }
        public T[] GetComponentsInChildren<T>() where T : class
        {
            return transform.Tree().SelectMany(t => t.gameObject.components).Where(c => !c.destroyed).OfType<T>().ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the frame loop resumes it after that.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.Step(c);
            if (!c.done) Host.coroutines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + Quaternion.Rotate(parentT.rotation, localPosition); }
            set { localPosition = parentT == null ? value : Quaternion.Rotate(parentT.rotation.Inverse(), value - parentT.position); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : Quaternion.Mul(parentT.rotation, localRotation); }
            set { localRotation = parentT == null ? value.Normalized() : Quaternion.Mul(parentT.rotation.Inverse(), value.Normalized()); }
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                AttachTo(value);
                position = p; rotation = r;
            }
        }

        internal void AttachTo(Transform newParent)
        {
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0, 0, 1)); } }
        /// <summary>
        /// Getter only, unlike Unity, where setting eulerAngles rotates the transform.
        /// </summary>
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree())); }
    }
}
