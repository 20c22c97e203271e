// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform). Not Unity: just enough for the game's
// scripts to run, with messages sent in Unity's order by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_Destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        /// <summary>Instantiates a prefab loaded from Resources: a fresh build of its layout.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject made by Resources loading can be instantiated here: a component,
            // or an object built in the scene, gives a NullReferenceException, while Unity clones
            // any object and, for a component, returns the copy's component.
            return Engine.Clone(original as GameObject) as T;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components.Where(c => !c.m_Destroyed).OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) return t;
                T c = go.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_KeepOnLoad;
        internal bool m_IsAsset;
        internal Func<GameObject> m_Builder;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, unlike Unity, where a plain GameObject has a
            // Transform.
            transform = new RectTransform();
            Attach(transform);
            Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf) return;
            List<Component> wasActive = Engine.ActiveBehaviours(this);
            m_ActiveSelf = value;
            Engine.ActiveChanged(this, wasActive);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed) return t;
            }
            return default(T);
        }

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public new string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return transform.GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>Components of active objects, this one and its descendants, in hierarchy order.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.m_Components.Where(c => !c.m_Destroyed).OfType<T>());
            foreach (Transform child in t.m_Children.ToList()) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.m_Awoken)
                {
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal IEnumerator m_Routine;
        internal MonoBehaviour m_Owner;
        internal float m_WaitUntil;
        internal int m_Frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>Runs the routine to its first yield now, then one step a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Routine = routine, m_Owner = this };
            Engine.StepCoroutine(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Vector3 m_LocalScale = Vector3.one;
        private Vector3 m_EulerAngles;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            List<Component> wasActive = Engine.ActiveBehaviours(gameObject);
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.m_Children.Add(this);
                gameObject.m_IsAsset = newParent.gameObject.m_IsAsset;
            }
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(gameObject, wasActive);
        }

        public Vector3 position
        {
            // World position is the sum of the parents' local positions, ignoring their rotation
            // and scale, unlike Unity.
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 eulerAngles
        {
            // These angles are the object's own and are not combined with its parents' rotations,
            // unlike Unity's world eulerAngles.
            get { return m_EulerAngles; }
            set { m_EulerAngles = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360)); }
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = m_EulerAngles + eulers;
        }

        /// <summary>Turns the forward (z) axis toward the target.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude == 0) return;
            float pitch = -Mathf.Asin(d.y / d.magnitude) * Mathf.Rad2Deg;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            eulerAngles = new Vector3(pitch, yaw, 0);
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        /// <summary>The direct child of that name, active or not.</summary>
        public Transform Find(string name)
        {
            // Only a direct child's plain name matches here; Unity also accepts a path of names
            // separated by slashes.
            return m_Children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        private Vector2 m_SizeDelta = new Vector2(100, 100);

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set
            {
                if (m_SizeDelta.x == value.x && m_SizeDelta.y == value.y) return;
                m_SizeDelta = value;
                Engine.SendToAll(gameObject, "OnRectTransformDimensionsChange", null);
            }
        }

        /// <summary>Bottom-left, top-left, top-right, bottom-right, around the position.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // Corners come from sizeDelta and this object's own scale around the position, as if
            // the pivot were centred and nothing were rotated, with no parent scale; Unity uses
            // the rect, pivot, rotation and all scales.
            Vector3 p = position;
            float w = m_SizeDelta.x / 2 * localScale.x, h = m_SizeDelta.y / 2 * localScale.y;
            fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
            fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
            fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
            fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }
}
