// Stand-in of the Unity engine, not the engine: only the members the game's scripts call, run as
// the engine runs them (a scene of objects, frames, lifecycle messages, coroutines) on a simulated
// clock, with nothing drawn.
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

        /// <summary>
        /// A copy named "name(Clone)" at the given position, in the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script) script.awoken = script.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.destroy();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) scene.Add(this);
        }

        /// <summary>
        /// Stand-in only: a prefab, active but not in the scene, so that only its copies show.
        /// </summary>
        public static GameObject template(string name)
        {
            return new GameObject(name, false);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first active object of that name in the scene, else null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method of that name on each script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.call(script, methodName, value);
            }
        }

        /// <summary>
        /// SendMessage on this object and on all its active children, down the hierarchy.
        /// </summary>
        public void BroadcastMessage(string methodName, object value)
        {
            SendMessage(methodName, value);
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf) child.gameObject.BroadcastMessage(methodName, value);
            }
        }

        internal void destroy()
        {
            destroyed = true;
            scene.Remove(this);
            foreach (Transform child in transform) child.gameObject.destroy();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public void BroadcastMessage(string methodName, object value)
        {
            gameObject.BroadcastMessage(methodName, value);
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the engine resumes it each frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.stopped = true;
        }
    }

    public class Coroutine
    {
        readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        readonly MonoBehaviour owner;
        internal bool stopped;
        object waitingFor;
        long yieldFrame = -1;
        long resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
        }

        internal bool finished => stopped || routines.Count == 0 || owner.gameObject.destroyed || !owner.gameObject.activeInHierarchy;

        bool waiting()
        {
            if (waitingFor is WaitForSeconds) return Engine.time < resumeAt;
            if (waitingFor is AsyncOperation operation) return !operation.isDone;
            return Engine.frames == yieldFrame;
        }

        /// <summary>
        /// Resumes the routine if what it yielded is over, up to its next yield; a yielded
        /// IEnumerator runs nested.
        /// </summary>
        internal void step()
        {
            try
            {
                while (!stopped && routines.Count > 0 && !waiting())
                {
                    IEnumerator routine = routines.Peek();
                    waitingFor = null;
                    yieldFrame = -1;
                    if (!routine.MoveNext())
                    {
                        routines.Pop();
                        continue;
                    }
                    waitingFor = routine.Current;
                    yieldFrame = Engine.frames;
                    if (waitingFor is WaitForSeconds wait) resumeAt = Engine.time + (long)Math.Round(wait.seconds * 1000);
                    if (waitingFor is IEnumerator nested)
                    {
                        routines.Push(nested);
                        yieldFrame = -1;
                    }
                }
            }
            catch (Exception e)
            {
                stopped = true;
                Debug.Log(e);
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

    /// <summary>
    /// The clock is simulated, so real time and game time are the same here.
    /// </summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>
    /// Stand-in only: the player loop. Each frame is 100 ms of simulated time.
    /// </summary>
    public static class Engine
    {
        const long frameMilliseconds = 100;
        internal static long frames;
        internal static long time;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Queue<Action> posted = new Queue<Action>();

        /// <summary>
        /// Runs the call at the start of the next frame, as an answer from the host app comes.
        /// </summary>
        public static void post(Action call)
        {
            posted.Enqueue(call);
        }

        /// <summary>
        /// Empties the scene and drops all that is pending, for a new start.
        /// </summary>
        public static void reset()
        {
            SceneManagement.SceneManager.unload();
            coroutines.Clear();
            posted.Clear();
        }

        public static void run(float seconds)
        {
            for (long n = (long)Math.Round(seconds * 1000) / frameMilliseconds; n > 0; n--) frame();
        }

        /// <summary>
        /// One frame: posted calls, scene loading, then Awake, Start, Update, coroutines and OnGUI
        /// of the scripts on active objects.
        /// </summary>
        public static void frame()
        {
            frames++;
            time += frameMilliseconds;
            for (int n = posted.Count; n > 0; n--)
            {
                Action call = posted.Dequeue();
                guard(call);
            }
            SceneManagement.SceneManager.update();
            foreach (MonoBehaviour script in scripts().Where(s => !s.awoken))
            {
                script.awoken = true;
                call(script, "Awake", null);
            }
            foreach (MonoBehaviour script in scripts().Where(s => s.awoken && !s.started))
            {
                script.started = true;
                call(script, "Start", null);
            }
            foreach (MonoBehaviour script in scripts().Where(s => s.started)) call(script, "Update", null);
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.finished) coroutine.step();
            }
            coroutines.RemoveAll(c => c.finished);
            foreach (MonoBehaviour script in scripts().Where(s => s.started)) call(script, "OnGUI", null);
        }

        static List<MonoBehaviour> scripts()
        {
            return GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Calls a script's method of that name, private ones too, with the value if it takes one;
        /// an exception is logged, as the engine does.
        /// </summary>
        internal static void call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || script.gameObject.destroyed) return;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            guard(() => method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null));
        }

        static void guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Holds the image's bytes only: nothing is decoded or drawn.
    /// </summary>
    public class Texture2D : Object
    {
        public readonly byte[] data;

        public Texture2D(byte[] data)
        {
            this.data = data;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return LitJson.JsonMapper.ToObject<T>(json);
        }
    }

    /// <summary>
    /// Keeps its values in a small file of key=value lines, so that they survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Stand-in only: the file that holds the values.
        /// </summary>
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> read()
        {
            if (!File.Exists(path)) return new Dictionary<string, int>();
            return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
