// Stand-in for Unity's player loop (UnityEngine): the scene, the frame, time, coroutines, Invoke,
// destruction and level loading, with Time, Screen, Application, AsyncOperation, Coroutine and
// WaitForSeconds. The host registers its levels in Engine.levels, loads one with Engine.Load and
// calls Engine.Frame once a frame; each frame is one fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here is one fixed step of 0.02 s, times timeScale, and FixedUpdate runs
        /// exactly once per frame before Update. Unity instead takes deltaTime from real time and
        /// may run FixedUpdate zero or several times in a frame.
        /// </summary>
        internal const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static (string level, int frame, AsyncOperation op)? pendingLevel;
        static int frame;

        // Clears the scene and builds the level that the host registered under that name.
        public static void Load(string level)
        {
            foreach (GameObject g in objects) Kill(g);
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            Physics.contacts.Clear();
            levels[level]();
        }

        // Takes a prefab out of the scene: it stays out until Instantiate copies it in.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
            Run("FixedUpdate");
            Physics.Step();
            Run("Update");
            foreach (var i in invokes.ToArray())
                if (i.time <= Time.time) { invokes.Remove(i); if (i.owner) Call(i.owner, i.method); }
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner && c.frame != frame && Ready(c)) Advance(c);
                if (!c.owner || c.done) routines.Remove(c);
            }
            Run("LateUpdate");
            foreach (var d in doomed.ToArray())
                if (d.time <= Time.time) { doomed.Remove(d); Kill(d.obj); }
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            if (pendingLevel is { } p && frame >= p.frame)
            {
                pendingLevel = null;
                Load(p.level);
                if (p.op != null) { p.op.progress = 1; p.op.isDone = true; }
            }
        }

        internal static void LoadLater(string level, int frames, AsyncOperation op) => pendingLevel = (level, frame + frames, op);

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Run(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, message);
        }

        // Calls a script's method by name, public or not, as Unity does; one that returns an
        // IEnumerator runs as a coroutine. An exception is logged and the frame goes on.
        internal static void Call(Component target, string name, object value = null)
        {
            if (target is not MonoBehaviour b || b.destroyed) return;
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Destroy(Object obj, float time) => doomed.Add((obj, time));

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Component c in g.components) c.destroyed = true;
                foreach (Transform child in g.transform.children) Kill(child.gameObject);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds _ => Time.time >= c.until,
            Coroutine inner => inner.done,
            _ => true,
        };

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.body.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                c.done = true;
                return;
            }
            c.wait = c.body.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
        }
    }

    public class Coroutine
    {
        internal IEnumerator body;
        internal MonoBehaviour owner;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1920 by 1080 pixels and 96 dpi here, whereas Unity reports the
        /// actual display.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static float dpi = 96;
    }

    public enum RuntimePlatform { WindowsPlayer, WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static int targetFrameRate = -1;

        public static void Quit() => Engine.quit = true;

        // The level is built at the end of this frame.
        public static void LoadLevel(string name) => Engine.LoadLater(name, 0, null);

        // The level is built at the end of the next frame, when the operation is done.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Engine.LoadLater(name, 1, op);
            return op;
        }
    }
}
