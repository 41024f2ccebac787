// Stand-in for the engine's player loop, plus Time, Application, Screen, Input and Debug. Engine is
// the part the host drives: it builds scenes through the host's builder and runs frames in Unity's
// order (Start, Update, coroutines, LateUpdate, OnGUI, then a pending level load).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static bool building;
        static int pendingLevel = -1;
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

        /// <summary>Builds scene n (its objects and components) and returns its name.</summary>
        public static Func<int, string> sceneBuilder;
        /// <summary>Where Debug.Log, device calls and opened URLs are written.</summary>
        public static Action<string> output = Console.WriteLine;
        /// <summary>Each frame's GUI draws, in order.</summary>
        public static readonly List<GUIDraw> draws = new List<GUIDraw>();
        /// <summary>Exceptions thrown by scripts, which are logged and passed over as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static RuntimePlatform platform { get { return Application.platform; } set { Application.platform = value; } }

        public static void Log(string line) { output(line); }

        /// <summary>For the host: every object, active or not, and an object's components.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects; } }
        public static IEnumerable<Component> Components(GameObject g) { return g.components; }

        /// <summary>For the host, as the engine's physics would: OnCollisionEnter, then OnCollisionStay,
        /// to both sides; a child collider's message goes to the object with the Rigidbody above it.</summary>
        public static void Collide(Collider a, Collider b)
        {
            foreach (string message in new[] { "OnCollisionEnter", "OnCollisionStay" })
                foreach (Collider[] pair in new[] { new[] { a, b }, new[] { b, a } })
                    Deliver(pair[0], message, new Collision { collider = pair[1], contacts = new[] { new ContactPoint { thisCollider = pair[0], otherCollider = pair[1] } } });
        }

        /// <summary>For the host: OnTriggerEnter to both sides.</summary>
        public static void Trigger(Collider a, Collider b)
        {
            Deliver(a, "OnTriggerEnter", b);
            Deliver(b, "OnTriggerEnter", a);
        }

        static void Deliver(Collider own, string message, object value)
        {
            Transform body = own.transform;
            while (body.parent && !body.GetComponent<Rigidbody>()) body = body.parent;
            if (!body.GetComponent<Rigidbody>()) body = own.transform;
            foreach (MonoBehaviour b in body.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(b, message, value, true);
        }

        /// <summary>Destroys everything and clears the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Object.Destroy(g);
            coroutines.Clear();
            draws.Clear();
            errors.Clear();
            Time.time = 0;
            pendingLevel = -1;
        }

        /// <summary>Builds scene n in place of every object not kept by DontDestroyOnLoad.</summary>
        public static void LoadScene(int n)
        {
            foreach (GameObject g in objects.Where(g => !g.keep && g.transform.parent == null).ToList()) Object.Destroy(g);
            Application.loadedLevel = n;
            Time.timeSinceLevelLoad = 0;
            building = true;
            try { Application.loadedLevelName = sceneBuilder(n); }
            finally { building = false; }
            foreach (Behaviour b in Behaviours(false)) Wake(b);
        }

        /// <summary>Runs one frame with the input the host set; returns once the frame is over.</summary>
        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.BeginFrame();
            for (List<Behaviour> toStart; (toStart = Behaviours(true).Where(b => !b.started).ToList()).Count > 0;)
                foreach (Behaviour b in toStart) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Behaviours(true)) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.steppedFrame != frame) c.Step();
                if (c.done) coroutines.Remove(c);
            }
            foreach (Behaviour b in Behaviours(true)) Call(b, "LateUpdate");
            draws.Clear();
            GUI.BeginFrame();
            foreach (Behaviour b in Behaviours(true))
            {
                GUI.skin = null;
                GUI.enabled = true;
                Call(b, "OnGUI");
            }
            if (pendingLevel >= 0)
            {
                int n = pendingLevel;
                pendingLevel = -1;
                LoadScene(n);
            }
        }

        internal static void RequestLoad(int n) { pendingLevel = n; }

        // The behaviours of active objects; when running, only the enabled ones that are awake.
        internal static List<Behaviour> Behaviours(bool running)
        {
            return objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>())
                .Where(b => !running || (b.enabled && b.awoken)).ToList();
        }

        // Awake once, then OnEnable; while a scene is being built both wait until it exists.
        internal static void Wake(Behaviour b)
        {
            if (building) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled) Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            Call(b, "OnDisable");
            coroutines.RemoveAll(c => c.owner == b);
        }

        internal static Type ScriptType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[key] = found = list.ToArray();
            }
            return found;
        }

        // Calls a message method of a script; returns whether it has one. Exceptions are logged.
        internal static bool Call(Component target, string name, object value = null, bool withValue = false)
        {
            if (!target || !(target is MonoBehaviour)) return false;
            MethodInfo[] found = Methods(target.GetType(), name);
            MethodInfo m = found.FirstOrDefault(f => f.GetParameters().Length == (withValue ? 1 : 0)) ?? found.FirstOrDefault();
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args = new[] { value != null && value.GetType().IsEnum && !p.IsEnum ? Convert.ChangeType(value, p) : value };
            }
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + name + ")");
            }
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float deltaTime { get { return 1f / 60; } }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void OpenURL(string url) { Engine.Log("Open URL: " + url); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4 }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static ScreenOrientation orientation { get; set; }
    }

    public enum KeyCode { Return = 13, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input for one frame at a time, as the host sets it.</summary>
    public static class Input
    {
        static bool down, held, up;
        static KeyCode? keyDown, keyUp;
        static Touch[] frameTouches = new Touch[0];
        // What the host asked for the next frame.
        static bool nextDown, nextHeld, nextUp;
        static KeyCode? nextKeyDown, nextKeyUp;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>For the host: the pointer, in screen pixels from the bottom left, and the button's state.</summary>
        public static void SetPointer(float x, float y, bool pressed, bool held, bool released)
        {
            mousePosition = new Vector3(x, y, 0);
            nextDown = pressed;
            nextHeld = held;
            nextUp = released;
        }

        /// <summary>For the host: a key going down or coming up on the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) nextKeyDown = key; else nextKeyUp = key;
        }

        internal static void BeginFrame()
        {
            down = nextDown; held = nextHeld; up = nextUp;
            keyDown = nextKeyDown; keyUp = nextKeyUp;
            nextDown = nextUp = false;
            nextKeyDown = nextKeyUp = null;
            frameTouches = new Touch[0];
            if (Application.platform == RuntimePlatform.Android && (down || held || up))
                frameTouches = new[] { new Touch { position = mousePosition, phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : TouchPhase.Stationary } };
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
        public static bool GetKeyDown(string name) { return keyDown != null && keyDown.ToString().ToLower() == name; }
        public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch[] touches { get { return frameTouches; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
