// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour) and its frame loop, written from the calls the game's scripts make.
// Host is not Unity's: it is how the program that plays Unity's part runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Clones a GameObject tree into the scene; the clone's Awake runs at once, its Start before its first frame.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, since anything else fails this cast. Unity's
            // Instantiate also takes a component and returns its copy on a cloned GameObject.
            GameObject clone = Clone((GameObject)original, null);
            clone.name = original.name + "(Clone)";
            GameObject.roots.Add(clone);
            GameObject.Refresh(clone);
            return clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name, null);
            go.activeSelf = source.activeSelf;
            go.layer = source.layer;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            go.transform.SetParent(parent);
            foreach (Component original in source.components)
            {
                if (original is Transform)
                    continue;
                Component c = (Component)Activator.CreateInstance(original.GetType(), true);
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only value-type and string fields are copied, so a clone's references,
                        // arrays and lists keep what its constructor gave them. Unity's
                        // Instantiate copies serialized references, arrays and lists as well.
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string))
                            f.SetValue(c, f.GetValue(original));
                    }
                }
                go.Attach(c);
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, go.transform);
            return go;
        }

        /// <summary>There is one scene and nothing is unloaded, so every object already survives.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, null)
        {
            roots.Add(this);
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            transform.SetParent(parent);
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelf)
                    return false;
                Transform parent = transform.parent;
                return parent != null ? parent.gameObject.activeInHierarchy : !isAsset && roots.Contains(this);
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                    return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            Refresh(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>Calls the named method on every component that has one, in component order.</summary>
        public void SendMessage(string methodName)
        {
            // A component without the method is passed over silently, whereas Unity's SendMessage
            // by default logs an error when no component receives the message.
            foreach (Component c in components.ToArray())
                Invoke(c, methodName);
        }

        internal static void Invoke(Component c, string methodName)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                if (m != null)
                    m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Wakes the behaviours that have become active in the hierarchy and stops the coroutines of those that are not.</summary>
        internal static void Refresh(GameObject go)
        {
            bool active = go.activeInHierarchy;
            // Activation here only wakes behaviours with Awake or stops their coroutines. OnEnable
            // and OnDisable, which Unity calls when an object becomes active or inactive, are
            // never called.
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    if (!active)
                        b.StopAllCoroutines();
                    else if (!b.awoken)
                    {
                        b.awoken = true;
                        Invoke(b, "Awake");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelf)
                return;
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour b)
                    list.Add(b);
            }
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, list);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The local position, scale and rotation stay as they were, unlike Unity's parent
                // setter, which keeps the world position by changing them.
                GameObject.roots.Remove(gameObject);
                if (value == null)
                    GameObject.roots.Add(gameObject);
                SetParent(value);
                GameObject.Refresh(gameObject);
            }
        }

        internal void SetParent(Transform value)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null)
                value.children.Add(this);
        }

        /// <summary>Finds a descendant by a slash path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetChildCount()
        {
            return children.Count;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Runs the routine up to its first yield; null resumes it next frame, a WWW once it is done.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return;
            }
            coroutines.Add(routine);
            Step(routine);
        }

        /// <summary>As in Unity, an exception in a script is logged and ends only that routine.</summary>
        internal void Step(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            coroutines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>Not Unity's: the host's calls to run the scene's frames.</summary>
    public static class Host
    {
        /// <summary>Runs one frame: Start for the behaviours that have not started, then Update, then the coroutines that may resume.</summary>
        public static void Frame()
        {
            Time.NextFrame();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
            {
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    GameObject.Invoke(b, "Start");
                }
            }
            // Besides Start, Update and coroutines, no frame message is sent. LateUpdate, which
            // Unity calls after every Update, and FixedUpdate never run.
            foreach (MonoBehaviour b in all)
            {
                if (b.gameObject.activeInHierarchy)
                    GameObject.Invoke(b, "Update");
            }
            foreach (MonoBehaviour b in all)
            {
                foreach (IEnumerator routine in b.coroutines.ToArray())
                {
                    // Only a WWW is waited for: any other yielded value, a nested coroutine
                    // included, resumes the routine next frame, whereas Unity waits for a yielded
                    // coroutine to finish.
                    if (b.coroutines.Contains(routine) && !(routine.Current is WWW www && !www.isDone))
                        b.Step(routine);
                }
            }
        }

        /// <summary>Runs frames, about 60 a second, for the given time.</summary>
        public static void Run(float seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Frame();
                Thread.Sleep(16);
            } while (watch.Elapsed.TotalSeconds < seconds);
        }

        /// <summary>Runs frames while a request is in flight or a coroutine is running, at most for the given time.</summary>
        public static void RunWhileBusy(float maxSeconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Busy && watch.Elapsed.TotalSeconds < maxSeconds)
                Run(0);
        }

        public static bool Busy => WWW.InFlight || Behaviours().Exists(b => b.coroutines.Count > 0);

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject root in GameObject.roots.ToArray())
                GameObject.Collect(root, all);
            return all;
        }
    }
}
