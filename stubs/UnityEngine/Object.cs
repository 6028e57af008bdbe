// A stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform) and the inspector attributes. Only what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        internal int m_Serial = ++Engine.serial; // creation order
        private string m_Name = "";

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;

        // As in the engine: a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => m_Serial;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object CloneObject()
        {
            var o = (Object)MemberwiseClone();
            o.m_Serial = ++Engine.serial;
            return o;
        }

        public static Object Instantiate(Object original) => Engine.Instantiate(original);
        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);
        /// <summary>Keeps the object's root across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null) go.transform.Root().gameObject.m_DontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true, m_DontDestroy, m_Asset;
        Transform m_Transform;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            Engine.objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag only compares strings; Unity throws
        /// when a tag that is not defined in the project is assigned, and logs an error when one is
        /// compared.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && ((object)m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
        internal bool IsAsset => m_Transform.Root().gameObject.m_Asset;
        /// <summary>In the scene, not destroyed, active in the hierarchy.</summary>
        internal bool Live => !m_Destroyed && activeInHierarchy && !IsAsset;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            bool now = activeInHierarchy;
            if (was && !now) Coroutines.StopHierarchy(this);
            if (!was && now) Engine.AwakeHierarchy(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.m_GameObject = this;
            if (c is RectTransform rt) { ReplaceTransform(rt); return c; }
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (!Engine.building && Live) Engine.Awake(mb);
            }
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = m_Transform;
            t.m_GameObject = this;
            t.m_LocalPosition = old.m_LocalPosition; t.m_LocalScale = old.m_LocalScale; t.m_LocalEuler = old.m_LocalEuler;
            t.m_Parent = old.m_Parent;
            if ((object)t.m_Parent != null) t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform c in t.m_Children) c.m_Parent = t;
            m_Components[0] = t;
            m_Transform = t;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default;
        }

        /// <summary>The components of type T on this object and its active children.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(m_Transform, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.m_Components)
                if (!c.m_Destroyed && c is T x) list.Add(x);
            foreach (Transform child in t.m_Children) Collect(child, list);
        }

        /// <summary>Calls the method of that name on every script of this object, with the value.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    found |= Engine.Send(mb, methodName, value);
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object by name, or by path ("a/b/c", "/root/child").</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.Live) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && (object)t != null && t.name == parts[i]) { t = t.m_Parent; i--; }
                if (i < 0 && (!rooted || (object)t == null)) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just gives null in this stub, unlike Unity's
            // FindGameObjectWithTag, which throws for it.
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.Live && go.tag == tag) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        /// <summary>Called on the copy made by Instantiate, to unshare what must not be shared.</summary>
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only flips the flag that Pointer and Physics2DStep read; unlike Unity,
        /// no OnEnable or OnDisable is called on a MonoBehaviour when it changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        /// <summary>Starts the coroutine method of that name (any visibility), with the value as its argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Coroutines.Start(this, routine, methodName);
        }
        public void StopCoroutine(Coroutine routine) { if ((object)routine != null) routine.m_Done = true; }
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, methodName);
        public void StopAllCoroutines() => Coroutines.Stop(this, null);
    }

    /// <summary>
    /// Position of a child = parent's position + parent's scale * local position (componentwise);
    /// rotation is kept, in 0..360, and does not move children.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition, m_LocalScale = Vector3.one, m_LocalEuler;

        internal Transform Root() { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; }

        public Transform parent => m_Parent;
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
            if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if ((object)parent != null) parent.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                m_LocalScale = (object)parent == null ? scale : Div(scale, parent.lossyScale);
                eulerAngles = euler;
            }
            if (!Engine.building && gameObject.Live) Engine.AwakeHierarchy(gameObject);
        }

        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        /// <summary>A child by name or by path ("a/b"), inactive ones included.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
                if ((object)next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        internal Vector3 lossyScale => (object)m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get => (object)m_Parent == null ? m_LocalPosition : m_Parent.position + Mul(m_Parent.lossyScale, m_LocalPosition);
            set => m_LocalPosition = (object)m_Parent == null ? value : Div(value - m_Parent.position, m_Parent.lossyScale);
        }

        public Vector3 localEulerAngles { get => m_LocalEuler; set => m_LocalEuler = Wrap(value); }
        public Vector3 eulerAngles
        {
            get => (object)m_Parent == null ? m_LocalEuler : Wrap(m_Parent.eulerAngles + m_LocalEuler);
            set => m_LocalEuler = (object)m_Parent == null ? Wrap(value) : Wrap(value - m_Parent.eulerAngles);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(D(a.x, b.x), D(a.y, b.y), D(a.z, b.z));
        static float D(float a, float b) => b == 0 ? 0 : a / b;
        static float W(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
        static Vector3 Wrap(Vector3 v) => new Vector3(W(v.x), W(v.y), W(v.z));
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub; Unity's HeaderAttribute keeps it in its header
        /// field for the inspector to draw.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}
