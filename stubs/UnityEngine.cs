// Stand-in for the Unity engine (UnityEngine), which does not run here: only the members that src/
// calls, each doing what Unity does for them. Host does the engine's part of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // One scene only, so nothing is ever unloaded.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // Unity finds messages and event methods by name, private or public.
        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform.gameObject = this;
            all.Add(this);
        }

        public static GameObject Find(string name)
        {
            // Returns the first-created object with that exact name, active or not; Unity's Find
            // skips inactive objects and also accepts hierarchy paths.
            return all.Find(go => go.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T c = GetComponent<T>();
            foreach (Transform t in transform)
            {
                c = c ?? t.gameObject.GetComponentInChildren<T>();
            }
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently here, whereas Unity's SendMessage
            // by default logs an error when nothing receives it.
            foreach (Component c in components.ToArray())
            {
                Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parent;

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            parent = p;
            // A null parent throws here, while Unity's SetParent(null) moves the object to the
            // scene root.
            p.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public string name;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
        }
        readonly List<Routine> routines = new List<Routine>();

        // Runs at once up to the first yield, as Unity does.
        public void StartCoroutine(string methodName, object value)
        {
            Routine r = new Routine { name = methodName, body = (IEnumerator)Call(this, methodName, value) };
            routines.Add(r);
            Step(r);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.name == methodName);
        }

        // yield return 0 (or null) waits one frame; WaitForSeconds until the clock has moved on.
        void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds w = r.body.Current as WaitForSeconds;
            r.frame = Host.frameCount;
            r.wakeAt = Time.realtimeSinceStartup + (w == null ? 0 : w.seconds);
        }

        internal void Resume()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && Host.frameCount > r.frame && Time.realtimeSinceStartup >= r.wakeAt) Step(r);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // The game's Resources folder is copied beside the program; a TextAsset is a .txt file there.
        public static T Load<T>(string path) where T : Object
        {
            // A missing file throws here and any T but TextAsset gives null; Unity's Load returns
            // null for a missing asset.
            return new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) } as T;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Moves only when Host.Frame adds its seconds, not with real time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and lost on exit, unlike Unity's PlayerPrefs, which are saved to disk.
        /// </summary>
        static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return prefs.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Vector2[] touches = new Vector2[0];

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return new Touch { phase = TouchPhase.Began, position = touches[index] };
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected Type type;
        protected object obj;

        internal AndroidJavaObject(object obj)
        {
            this.obj = obj;
            type = obj == null ? null : obj.GetType();
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, args));
        }

        public void Dispose()
        {
        }

        // A wrapped object reaches the Java side as the object itself; one coming back is wrapped.
        protected object Invoke(string methodName, object[] args)
        {
            object[] plain = args.Select(a => a is AndroidJavaObject j ? j.obj : a).ToArray();
            return type.GetMethod(methodName).Invoke(obj, BindingFlags.DoNotWrapExceptions, null, plain, null);
        }

        protected static T Wrap<T>(object value)
        {
            return (T)(typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(value) : value);
        }
    }

    /// <summary>
    /// The Java classes are the C# stand-ins of the same full name in stubs/.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName).GetValue(null));
        }
    }

    /// <summary>
    /// The engine's part, for the example and the tests: Frame runs one frame.
    /// </summary>
    public static class Host
    {
        internal static int frameCount;

        // Moves the clock on, holds the touches (Began) for this frame, delivers the native side's
        // messages, resumes due coroutines and calls LateUpdate.
        public static void Frame(float seconds = 0.02f, params Vector2[] touches)
        {
            // Start and Update are never called here, unlike Unity, which calls Update every
            // frame; only coroutines and LateUpdate run.
            frameCount++;
            Time.realtimeSinceStartup += seconds;
            Input.touches = touches;
            com.unity3d.player.UnityPlayer.DeliverMessages();
            foreach (MonoBehaviour b in Behaviours()) b.Resume();
            foreach (MonoBehaviour b in Behaviours()) Object.Call(b, "LateUpdate");
            Input.touches = new Vector2[0];
        }

        static MonoBehaviour[] Behaviours()
        {
            return GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
        }
    }
}
