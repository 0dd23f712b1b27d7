// Stand-in for the Unity engine: the frame loop, messages, coroutines, scenes, time and input,
// written from the scripts' calls. It is not the engine; see the README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The loop that the start drives: one frame at a fixed step. Scenes are laid out by the
    /// builders that the start registers under their names.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName;
        public static bool Quitted;
        public static int FrameCount;

        /// <summary>Runs at the start of each frame, before any script.</summary>
        public static event Action FrameStarted;

        static List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static double clock;
        static bool loading;

        public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

        internal static void Add(GameObject g)
        {
            objects.Add(g);
        }

        /// <summary>Takes a hierarchy out of the scene: a prefab, found and run only as its copies.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (Transform t in g.transform.Tree())
            {
                objects.Remove(t.gameObject);
            }
            return g;
        }

        /// <summary>Replaces the scene's objects with those the named scene's builder lays out.</summary>
        public static void Load(string scene)
        {
            objects = new List<GameObject>();
            coroutines.Clear();
            doomed.Clear();
            SceneName = scene;
            loading = true;
            Scenes[scene]();
            loading = false;
            foreach (GameObject g in Objects.Where(g => g.transform.parent == null))
            {
                Awake(g);
            }
        }

        internal static void LoadAtEndOfFrame(string scene)
        {
            if (!Scenes.ContainsKey(scene)) throw new ArgumentException("No scene named " + scene);
            pendingScene = scene;
        }

        public static void Frame()
        {
            FrameCount++;
            // Each frame is Step times timeScale seconds of game time, 0.02 at a scale of 1; in
            // Unity, deltaTime is the real time the last frame took.
            Time.deltaTime = Step * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            Input.NextFrame();
            FrameStarted?.Invoke();
            StartPending();
            // FixedUpdate runs once a frame at any positive timeScale; Unity runs it once per
            // fixed step of game time, so at its default step of 0.02 and a timeScale of 0.5 it
            // runs about every other frame.
            if (Time.timeScale > 0) Send("FixedUpdate");
            Send("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && FrameCount > c.frame && Time.time >= c.wakeAt) Advance(c);
            }
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                Remove(d.Key);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>Start for each enabled behaviour on an active object that has not started yet.</summary>
        public static void StartPending()
        {
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Message(b, "Start");
                }
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Objects.SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed) Message(b, message);
            }
        }

        /// <summary>Sends a message to every enabled behaviour on an active object.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Message(b, message, args);
            }
        }

        /// <summary>Calls the method of that name, public or private, inherited too, if there is one.</summary>
        public static bool Message(Component target, string name, params object[] args)
        {
            // Only a method with exactly as many parameters as there are arguments is found, so a
            // handler written without its parameter, such as OnCollisionEnter(), is not called
            // here; Unity calls it.
            MethodInfo method = Method(target.GetType(), name, args.Length);
            if (method == null) return false;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Awake for each behaviour under the object that is active and has not woken yet.</summary>
        internal static void Awake(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>())
            {
                Awake(b);
            }
        }

        internal static void Awake(Component c)
        {
            if (loading || !(c is MonoBehaviour b) || b.awoken) return;
            b.awoken = true;
            Message(b, "Awake");
        }

        /// <summary>Trigger or collision contact: each object's behaviours hear of the other.</summary>
        public static bool Touch(GameObject a, GameObject b, bool collision)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            foreach (var pair in new[] { (a, cb), (b, ca) })
            {
                object other = collision ? new Collision { gameObject = pair.Item2.gameObject } : (object)pair.Item2;
                foreach (MonoBehaviour m in pair.Item1.components.OfType<MonoBehaviour>().ToList())
                {
                    Message(m, collision ? "OnCollisionEnter" : "OnTriggerEnter", other);
                }
            }
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            coroutines.RemoveAll(c => c.owner == owner && c.name == name);
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = FrameCount;
            // Any yielded value other than WaitForSeconds, including another Coroutine, resumes on
            // the next frame after Update; in Unity, yielding a Coroutine waits until that
            // coroutine ends.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(Object obj, float when)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, when));
        }

        static void Remove(Object obj)
        {
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
                return;
            }
            var g = (GameObject)obj;
            g.transform.SetParent(null);
            foreach (Transform t in g.transform.Tree())
            {
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            coroutines.RemoveAll(r => r.owner.gameObject.destroyed);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal int frame;
        internal float wakeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.LoadAtEndOfFrame(name);
        }

        public static void LoadLevelAsync(string name)
        {
            // This loads at the end of this frame, just as LoadLevel does; Unity's asynchronous
            // load goes on over later frames.
            Engine.LoadAtEndOfFrame(name);
        }

        public static void Quit()
        {
            Engine.Quitted = true;
        }
    }

    public enum KeyCode
    {
        A, C, D, F, G, Q, R, S, W, Escape, UpArrow, LeftArrow, RightArrow
    }

    public struct Touch
    {
    }

    /// <summary>Keys as the start types them. There is no touch screen.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static void Press(KeyCode key)
        {
            if (held.Add(key)) nextDown.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) nextUp.Add(key);
        }

        internal static void NextFrame()
        {
            down = nextDown;
            up = nextUp;
            nextDown = new HashSet<KeyCode>();
            nextUp = new HashSet<KeyCode>();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes in this stub; Unity gives the real screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        /// <summary>Both ends may come out.</summary>
        public static float Range(float min, float max)
        {
            // The result takes only 1,000,001 evenly spaced values, so Range(0, 10) moves in steps
            // of 0.00001; Unity's float range is not limited to such steps.
            return min + (float)(random.Next(0, 1000001) / 1000000.0) * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            Console.Error.WriteLine("line " + start + " " + end + " " + color);
        }
    }

    /// <summary>No renderer: what is drawn is written to standard error.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { Draw("line " + from + " " + to); }
        public static void DrawSphere(Vector3 center, float radius) { Draw("sphere " + center + " radius " + radius); }
        public static void DrawWireSphere(Vector3 center, float radius) { Draw("wire sphere " + center + " radius " + radius); }
        public static void DrawCube(Vector3 center, Vector3 size) { Draw("cube " + center + " size " + size); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { Draw("wire cube " + center + " size " + size); }

        static void Draw(string what)
        {
            Console.Error.WriteLine("gizmo " + what + " " + color);
        }
    }
}
