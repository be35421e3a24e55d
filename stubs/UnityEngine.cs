// Stand-in for the Unity engine (namespace UnityEngine): not Unity. No rendering and no physics
// solver; only the members the game's scripts and the host call, with Unity's behaviour where a job
// depends on it: scene objects, the frame loop (Awake, Start, Update, LateUpdate, coroutines,
// InvokeRepeating), scene loads, messages and PlayerPrefs. URLs, quitting and the activity
// indicator are printed. Engine is the part the host drives; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<string> sceneNames = new List<string>();
        static List<Action> sceneBuilders = new List<Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int loaded, pending = -1, frame;
        internal static double time;
        static bool building;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;

        /// <summary>Registers a scene as the code that builds its objects; the build index is the order.</summary>
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        internal static int SceneIndex(string name)
        {
            return sceneNames.IndexOf(name);
        }

        public static string SceneName { get { return sceneNames[loaded]; } }

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        /// <summary>Replaces every object with those of the scene, then wakes and starts the active
        /// ones, so that no message reaches a script before its Start.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            loaded = index;
            pending = -1;
            building = true;
            sceneBuilders[index]();
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) Wake(go);
            Starts(Scripts());
        }

        public static void Key(KeyCode key, bool held)
        {
            if (held) keys.Add(key); else keys.Remove(key);
        }

        /// <summary>One frame of dt seconds: Start, Update, due coroutines and invokes, LateUpdate, then a pending load.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            // No script is added during a frame; a destroyed object is inactive, so Runs skips it.
            List<MonoBehaviour> scripts = Scripts();
            Starts(scripts);
            foreach (MonoBehaviour b in scripts)
                if (b.started && Runs(b)) Call(b, "Update", null);
            foreach (MonoBehaviour b in scripts)
            {
                foreach (Routine r in b.routines.ToArray())
                    if (b.gameObject.activeInHierarchy && !r.stopped && frame >= r.frame && time + 1e-4 >= r.wakeAt) r.Step();
                b.routines.RemoveAll(r => r.stopped);
            }
            foreach (MonoBehaviour b in scripts)
                if (b.started && Runs(b)) Call(b, "LateUpdate", null);
            if (pending >= 0) Load(pending);
        }

        static void Starts(List<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour b in scripts)
                if (!b.started && Runs(b)) { b.started = true; Call(b, "Start", null); }
        }

        static bool Runs(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static IEnumerable<GameObject> Subtree(GameObject root)
        {
            return objects.Where(go => go.Under(root)).ToList();
        }

        internal static void Activated(GameObject go, bool active)
        {
            if (building) return;
            foreach (GameObject child in Subtree(go))
                if (active && child.activeInHierarchy) Wake(child);
                else if (!active) foreach (MonoBehaviour b in child.components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
        }

        internal static void Remove(GameObject go)
        {
            foreach (GameObject child in Subtree(go)) objects.Remove(child);
        }

        /// <summary>
        /// Only Awake is sent here. This stub never calls OnEnable or OnDisable, which Unity sends
        /// on activation and on enabling.
        /// </summary>
        static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
        }

        /// <summary>Calls the script's method of that name, private ones too, if it has one. An
        /// exception is printed and the frame goes on, as Unity logs it.</summary>
        internal static void Call(MonoBehaviour b, string name, object[] args)
        {
            string key = b.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception in " + key + ": " + e.InnerException); }
        }
    }

    class Routine
    {
        internal IEnumerator it;
        internal bool stopped, invoke;
        internal int frame;
        internal double wakeAt;

        internal void Step()
        {
            if (!it.MoveNext()) { stopped = true; return; }
            WaitForSeconds wait = it.Current as WaitForSeconds;
            frame = Engine.frame + 1;
            wakeAt = Engine.time + (wait == null ? 0 : wait.seconds);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Removes the object and its children from the scene at once in this stub; Unity delays
        /// destruction until after the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.SetActive(false);
                Engine.Remove(go);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy && go.GetComponent<T>() != null) return go.GetComponent<T>();
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal bool Under(GameObject root)
        {
            return this == root || (transform.parent != null && transform.parent.gameObject.Under(root));
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Activated(this, value);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no script handles is dropped silently here, whereas Unity by default
            // logs an error that the message has no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, new object[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();

        /// <summary>Runs the routine up to its first yield now, the rest on later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Start(routine, false);
        }

        void Start(IEnumerator routine, bool invoke)
        {
            Routine r = new Routine { it = routine, invoke = invoke };
            routines.Add(r);
            r.Step();
        }

        /// <summary>Stops the coroutines; InvokeRepeating goes on, as in Unity.</summary>
        public void StopAllCoroutines()
        {
            foreach (Routine r in routines) if (!r.invoke) r.stopped = true;
            routines.RemoveAll(r => r.stopped);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Start(Repeat(methodName, time, repeatRate), true);
        }

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Call(this, methodName, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public class Transform : Component
    {
        /// <summary>
        /// position is a plain field here. A child does not move with its parent, and rotation is
        /// independent of localEulerAngles, unlike Unity's Transform.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        Vector3 euler;

        /// <summary>Read back in 0..360, as Unity does.</summary>
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>
        /// Matches only a direct child's name, whereas Unity's Find also accepts a slash-separated
        /// path.
        /// </summary>
        public Transform FindChild(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.transform.parent == this && go.name == name) return go.transform;
            return null;
        }
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public float mass = 1;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();

        /// <summary>
        /// Records each trigger name in order for the host to print. No state machine runs, and
        /// Unity's Animator has no such list.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// Only Escape exists here, while Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loaded; } }
        public static void LoadLevel(int index) { Engine.pending = index; }
        /// <summary>
        /// An unregistered name gives index -1, so nothing loads and nothing is logged; Unity logs
        /// an error for a scene that is not in the build.
        /// </summary>
        public static void LoadLevel(string name) { Engine.pending = Engine.SceneIndex(name); }
        public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }

    public static class WWW
    {
        /// <summary>URL escaping with a space as '+'.</summary>
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public enum AndroidActivityIndicatorStyle { InversedLarge }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Console.WriteLine("activity indicator style: " + style); }
        public static void StartActivityIndicator() { Console.WriteLine("activity indicator started"); }
    }

    /// <summary>
    /// Values live only in memory for this process, whereas Unity writes PlayerPrefs to storage so
    /// they survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }
}
