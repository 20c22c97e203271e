// Stand-in for the Unity engine's player loop. Not Unity: it keeps the scene's objects, sends the
// script messages in Unity's order (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable,
// OnDestroy), runs coroutines, moves rigidbodies and sends trigger messages between circle colliders.
// The public members of this class are the stand-in's own hooks for a host program and tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// FixedUpdate runs exactly once per Step with the frame's dt, unlike Unity, where it runs zero
    /// or more times a frame on a fixed timestep.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<GameObject> s_Pending = new List<GameObject>();
        private static readonly List<Object> s_ToDestroy = new List<Object>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<Object>> s_Assets = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();
        private static int s_Building;
        private static bool s_BuildingAsset;
        private static string s_PendingScene;

        /// <summary>Exceptions thrown by scripts; like Unity, they are logged and play goes on.</summary>
        public static int ErrorCount { get; private set; }

        internal static string ActiveScene { get; private set; }

        /// <summary>Registers the code that builds a scene, under the scene's name.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            s_Scenes[name] = builder;
        }

        /// <summary>Registers the code that builds an asset under a Resources path.</summary>
        public static void RegisterAsset(string path, Func<Object> builder)
        {
            s_Assets[path] = builder;
        }

        /// <summary>Sets the pointer (in screen pixels) and whether its button is down.</summary>
        public static void SetPointer(Vector3 screenPosition, bool down)
        {
            Input.Set(screenPosition, down);
        }

        /// <summary>Sets the value an input axis (such as "Mouse ScrollWheel") reports.</summary>
        public static void SetAxis(string axisName, float value)
        {
            Input.s_Axes[axisName] = value;
        }

        /// <summary>Loads a scene now; a script's request (SceneManager.LoadScene) waits for the end of the frame.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null && !g.m_KeepOnLoad).ToList())
            {
                DestroyNow(go);
            }
            ActiveScene = name;
            // A scene name that was never registered throws KeyNotFoundException here, after the
            // old objects are already gone; Unity instead logs an error and leaves the current
            // scene in place.
            Build(() => { s_Scenes[name](); return null; });
        }

        /// <summary>Ends every object, kept ones too, and clears time, input and saved-data caches.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            s_Objects.Clear();
            s_ToDestroy.Clear();
            s_Coroutines.Clear();
            s_Contacts.Clear();
            s_PendingScene = null;
            ActiveScene = null;
            ErrorCount = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            List<MonoBehaviour> behaviours = LiveBehaviours();
            foreach (MonoBehaviour mb in behaviours) EnsureStarted(mb);
            foreach (MonoBehaviour mb in behaviours) Call(mb, "FixedUpdate");
            PhysicsStep(dt);
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "Update");
            foreach (Coroutine co in s_Coroutines.ToList())
            {
                // A coroutine whose behaviour is disabled while its object stays active is neither
                // stepped nor dropped, so it pauses until re-enabled; in Unity, disabling the
                // behaviour does not stop or pause its coroutines, and only deactivating or
                // destroying does.
                if (co.m_Owner && co.m_Owner.isActiveAndEnabled && Time.frameCount > co.m_Frame && Time.time >= co.m_WaitUntil)
                {
                    StepCoroutine(co);
                }
                else if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    s_Coroutines.Remove(co);
                }
            }
            Input.EndFrame();
            foreach (Object o in s_ToDestroy.ToList())
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c) DestroyComponent(c);
            }
            s_ToDestroy.Clear();
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                s_PendingScene = null;
                LoadScene(scene);
            }
        }

        internal static void RequestScene(string name)
        {
            s_PendingScene = name;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return s_Objects.Where(g => !g.m_Destroyed).ToList();
        }

        internal static T LoadAsset<T>(string path) where T : Object
        {
            if (!s_Assets.TryGetValue(path, out Func<Object> builder)) return null;
            bool wasAsset = s_BuildingAsset;
            s_BuildingAsset = true;
            try
            {
                // The builder runs on every load, so each Resources load gives a new object,
                // unlike Unity, which returns the same loaded asset each time.
                Object asset = builder();
                if (asset is GameObject go) go.m_Builder = () => (GameObject)builder();
                return asset as T;
            }
            finally
            {
                s_BuildingAsset = wasAsset;
            }
        }

        internal static GameObject Clone(GameObject source)
        {
            // The clone is rebuilt by the asset's builder, so changes made to the loaded prefab
            // object never reach its clones, unlike Unity, which copies the source's current
            // state; an object not made by LoadAsset has no builder and throws a
            // NullReferenceException here.
            Func<GameObject> builder = source.m_Builder;
            GameObject clone = Build(() =>
            {
                GameObject go = builder();
                go.name = source.name + "(Clone)";
                go.m_Builder = builder;
                return go;
            });
            return clone;
        }

        /// <summary>Builds objects with their messages held back until the whole layout is set.</summary>
        private static GameObject Build(Func<GameObject> builder)
        {
            s_Building++;
            GameObject root;
            try
            {
                root = builder();
            }
            finally
            {
                s_Building--;
            }
            if (s_Building > 0) return root;
            List<GameObject> pending = s_Pending.ToList();
            s_Pending.Clear();
            foreach (GameObject go in pending)
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList()) Awaken(mb);
            }
            return root;
        }

        internal static void Register(GameObject go)
        {
            if (s_BuildingAsset)
            {
                go.m_IsAsset = true;
                return;
            }
            s_Objects.Add(go);
            if (s_Building > 0) s_Pending.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && s_Building == 0 && c.gameObject.activeInHierarchy) Awaken(mb);
        }

        private static void Awaken(MonoBehaviour mb)
        {
            if (mb.m_Awoken || mb.m_Destroyed) return;
            mb.m_Awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>The behaviours of the object and its descendants that are active now.</summary>
        internal static List<Component> ActiveBehaviours(GameObject go)
        {
            List<Component> list = new List<Component>();
            if (go.activeInHierarchy) list.AddRange(go.transform.GetComponentsInChildren<MonoBehaviour>());
            return list;
        }

        internal static void ActiveChanged(GameObject go, List<Component> wasActive)
        {
            if (s_Building > 0 || go.m_IsAsset) return;
            List<Component> nowActive = ActiveBehaviours(go);
            foreach (MonoBehaviour mb in wasActive.Except(nowActive))
            {
                if (mb.enabled && mb.m_Awoken) Send(mb, "OnDisable");
            }
            foreach (MonoBehaviour mb in nowActive.Except(wasActive))
            {
                if (!mb.m_Awoken) Awaken(mb);
                else if (mb.enabled) Send(mb, "OnEnable");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.m_Destroyed) return;
            List<Component> active = ActiveBehaviours(go);
            foreach (MonoBehaviour mb in active)
            {
                if (mb.enabled) Send(mb, "OnDisable");
            }
            List<Transform> all = new List<Transform>();
            Gather(go.transform, all);
            foreach (Transform t in all)
            {
                foreach (MonoBehaviour mb in t.gameObject.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.m_Awoken) Send(mb, "OnDestroy");
                }
            }
            foreach (Transform t in all)
            {
                t.gameObject.m_Destroyed = true;
                foreach (Component c in t.gameObject.m_Components) c.m_Destroyed = true;
                s_Objects.Remove(t.gameObject);
            }
            if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
        }

        private static void Gather(Transform t, List<Transform> all)
        {
            all.Add(t);
            foreach (Transform child in t.m_Children.ToList()) Gather(child, all);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb && mb.m_Awoken)
            {
                if (mb.isActiveAndEnabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
            c.gameObject.m_Components.Remove(c);
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            return s_Objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
        }

        private static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.m_Started || !mb || !mb.isActiveAndEnabled) return;
            mb.m_Started = true;
            Send(mb, "Start");
        }

        private static void Call(MonoBehaviour mb, string message)
        {
            if (!mb || !mb.isActiveAndEnabled) return;
            EnsureStarted(mb);
            Send(mb, message);
        }

        internal static void StepCoroutine(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                s_Coroutines.Remove(co);
                return;
            }
            co.m_Frame = Time.frameCount;
            // Only WaitForSeconds delays; any other yielded value, a nested IEnumerator or
            // Coroutine too, resumes on the next frame, unlike Unity, which waits for a yielded
            // coroutine to finish.
            co.m_WaitUntil = co.m_Routine.Current is WaitForSeconds w ? Time.time + w.m_Seconds : Time.time;
            if (!s_Coroutines.Contains(co)) s_Coroutines.Add(co);
        }

        /// <summary>
        /// Bodies only move by velocity times dt, with no collision response, and trigger messages
        /// go to any two enabled colliders on different roots whose circles overlap, with no
        /// Rigidbody2D needed; Unity also separates solid colliders and needs a Rigidbody2D on one
        /// side.
        /// </summary>
        private static void PhysicsStep(float dt)
        {
            List<GameObject> active = s_Objects.Where(g => g.activeInHierarchy).ToList();
            foreach (Rigidbody2D rb in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            List<Collider2D> colliders = active.SelectMany(g => g.m_Components.OfType<Collider2D>())
                .Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root) continue;
                    if (Vector2.Distance(a.transform.position, b.transform.position) > a.Radius + b.Radius) continue;
                    now.Add(a.m_Id < b.m_Id ? (a, b) : (b, a));
                }
            }
            HashSet<(Collider2D, Collider2D)> before = s_Contacts;
            s_Contacts = now;
            foreach (var pair in now.Where(p => !before.Contains(p)).ToList())
            {
                SendToAll(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                SendToAll(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
            }
            foreach (var pair in before.Where(p => !now.Contains(p)).ToList())
            {
                if (!pair.Item1.gameObject.m_Destroyed) SendToAll(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
                if (!pair.Item2.gameObject.m_Destroyed) SendToAll(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
            }
        }

        internal static void SendToAll(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.m_Awoken) Send(mb, message, argument);
            }
        }

        /// <summary>Calls a script message by name, private ones too, the most derived first.</summary>
        internal static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            Type type = mb.GetType();
            if (!s_Methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                s_Methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        private static void Report(Exception e)
        {
            ErrorCount++;
            Debug.LogError(e);
        }
    }
}
