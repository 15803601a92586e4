// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. The frame loop, cloning and scene loading that drive them are in Host.cs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName;
        public virtual string name { get => mName; set => mName = value; }

        // a destroyed object compares equal to null, as in Unity
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && Dead(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => Dead(this) ? "null" : name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Host.Clone((GameObject)original, position, rotation);

        // takes effect at the end of the frame
        public static void Destroy(Object obj)
        {
            if (obj) Host.destroys.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        T Attach<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !Root().asset;
        GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();
        /// <summary>
        /// This only flips the flag. Unity also sends OnEnable or OnDisable to the object's
        /// behaviours, and Awake to any that have not yet had it.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> found) where T : class
        {
            if (!g.activeInHierarchy) return;
            found.AddRange(g.components.OfType<T>());
            foreach (var child in g.transform.children) Collect(child.gameObject, found);
        }

        // Host: builds a scene's objects. Like Unity's serializer, a null public string field becomes "".
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is RectTransform rect) return (T)(Component)SwapTransform(rect);
            if (c is UI.Graphic && !(transform is RectTransform)) SwapTransform(new RectTransform());
            Attach(c);
            foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(string) && f.GetValue(c) == null))
                f.SetValue(c, "");
            if (c is MonoBehaviour mb && inScene && activeInHierarchy) Host.Send(mb, "Awake");
            return c;
        }

        internal RectTransform SwapTransform(RectTransform rect)
        {
            var old = transform;
            rect.localPosition = old.localPosition;
            rect.localRotation = old.localRotation;
            rect.localScale = old.localScale;
            rect.children.AddRange(old.children);
            foreach (var child in rect.children) child.mParent = rect;
            rect.mParent = old.mParent;
            if (old.mParent != null) old.mParent.children[old.mParent.children.IndexOf(old)] = rect;
            components[components.IndexOf(old)] = rect;
            rect.go = this;
            transform = rect;
            return rect;
        }

        static IEnumerable<GameObject> Live => Host.objects.Where(g => g.inScene && g.activeInHierarchy).ToList();
        /// <summary>
        /// Only a whole name matches here. Unity's Find also takes a path such as a/b.
        /// </summary>
        public static GameObject Find(string name) => Live.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that was never defined gives null or an empty array here, where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag. In Unity, setting it also sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Quaternion localRotation = Quaternion.identity;

        // setting it keeps the world position
        public Transform parent
        {
            get => mParent;
            set
            {
                var p = position;
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
                position = p;
            }
        }

        internal Vector3 lossyScale => mParent == null ? localScale : Mul(mParent.lossyScale, localScale);
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // world position = parent position + parent rotation × (parent scale × local position)
        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.position + mParent.rotation * Mul(mParent.lossyScale, localPosition);
            set
            {
                if (mParent == null) { localPosition = value; return; }
                var v = mParent.rotation.Inverse() * (value - mParent.position);
                var s = mParent.lossyScale;
                localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get => mParent == null ? localRotation : mParent.rotation * localRotation;
            set => localRotation = mParent == null ? value : mParent.rotation.Inverse() * value;
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        // a direct child, by name
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name && !c.destroyed);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
