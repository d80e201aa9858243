// Plain stand-in of the game engine (not the engine itself): the frame loop, coroutines, time, input, saved
// preferences, levels and resources, plus the few host-side calls (Host) that the example and tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Host-side calls: what the engine's player does around the scripts.</summary>
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static string pendingLevel;
        internal static bool quitRequested;
        internal static int frame;
        internal static double now;

        /// <summary>Builds the level of that name in code, as its scene would.</summary>
        public static Action<string> BuildLevel = name => { };
        /// <summary>True once Application.Quit has ended the run.</summary>
        public static bool Quit { get; private set; }
        /// <summary>Errors the scripts raised; the engine logs them and goes on.</summary>
        public static List<string> Errors { get; } = new List<string>();

        /// <summary>Clears the engine, reads PlayerPrefs from that file (none: kept in memory) and builds the level.</summary>
        public static void Start(string level, string prefsPath)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            scene.Clear(); coroutines.Clear(); pendingDestroy.Clear(); Errors.Clear();
            pendingLevel = null; quitRequested = false; Quit = false; frame = 0; now = 0;
            Input.Clear(); GUI.drawn.Clear();
            PlayerPrefs.Load(prefsPath);
            Load(level);
        }

        public static IEnumerable<GameObject> SceneObjects { get { return Live(); } }
        internal static IEnumerable<GameObject> Live() { return scene.Where(g => !g.destroyed && g.inScene).ToList(); }

        /// <summary>Takes the object and its children out of the scene: a prefab that Instantiate copies.</summary>
        public static void KeepAsPrefab(GameObject prefab)
        {
            foreach (Transform t in prefab.transform.Tree()) t.gameObject.inScene = false;
        }

        /// <summary>What Resources.Load gives for that path.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            KeepAsPrefab(prefab);
            Resources.registered[path] = prefab;
        }

        public static void Tap(Vector2 screenPoint) { Input.touches.Add(new Touch(TouchPhase.Began, screenPoint)); }
        public static void Click(Vector2 screenPoint) { Input.mouseUp = true; Input.mousePos = screenPoint; }

        public static void Frame()
        {
            if (Quit) return;
            frame++;
            now += Time.deltaTime;
            Physics.Step();
            // Start goes to every new behaviour, enabled or not, and Awake is never sent; Unity
            // sends Awake and calls Start only once a script is enabled.
            for (var fresh = Behaviours().Where(b => !b.started).ToList(); fresh.Count > 0; fresh = Behaviours().Where(b => !b.started).ToList())
                foreach (MonoBehaviour b in fresh) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.steppedFrame < frame && now >= c.resumeAt - 1e-6) Step(c);
            coroutines.RemoveAll(c => c.done);
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Send(b, "OnGUI");
            foreach (Object o in pendingDestroy.ToList()) Remove(o);
            pendingDestroy.Clear();
            Input.Advance();
            if (quitRequested)
            {
                foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
                Quit = true;
            }
            else if (pendingLevel != null) Load(pendingLevel);
        }

        static void Load(string level)
        {
            pendingLevel = null;
            // Objects are only marked destroyed; no OnDisable or OnDestroy is sent, unlike Unity
            // on a scene change.
            foreach (GameObject g in scene) MarkDestroyed(g);
            scene.Clear(); coroutines.Clear(); Resources.Clear(); Physics.contacts.Clear();
            Application.loadedLevelName = level;
            BuildLevel(level);
        }

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.Tree()) MarkDestroyed(t.gameObject);
                g.transform.AttachTo(null);
                scene.RemoveAll(x => x.destroyed);
                coroutines.ForEach(c => c.done |= c.owner.gameObject.destroyed);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                coroutines.ForEach(r => r.done |= r.owner == c);
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
        }

        internal static IEnumerable<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList(); }

        /// <summary>Calls a message by name, public or not; one that returns IEnumerator runs as a coroutine.</summary>
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            // Methods are matched by name and exact parameter count, so an OnCollisionEnter
            // declared without its Collision parameter is never called here, though Unity calls
            // it.
            if (!messages.TryGetValue(key, out MethodInfo m))
                messages[key] = m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            if (m == null) return;
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Log(e); return; }
            c.resumeAt = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void Log(Exception e)
        {
            Errors.Add(e.ToString());
            Console.Error.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/30 s, so each frame advances Host.now by the same amount, unlike Unity's
        /// measured frame time.
        /// </summary>
        public static float deltaTime { get { return 1f / 30; } }
        public static float time { get { return (float)Host.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 960 x 640 screen, whatever the device.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; }
        public Vector2 position { get; }
        internal Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
    }

    /// <summary>The device: the host feeds a touch (Began this frame, Ended the next) or a mouse-up.</summary>
    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>();
        internal static bool mouseUp;
        internal static Vector3 mousePos;

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 can report a release here.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Vector3 mousePosition { get { return mousePos; } }

        internal static void Advance()
        {
            touches = touches.Where(t => t.phase == TouchPhase.Began).Select(t => new Touch(TouchPhase.Ended, t.position)).ToList();
            mouseUp = false;
        }

        internal static void Clear() { touches.Clear(); mouseUp = false; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Saved values in a plain text file, one key a line: <c>key=1.5</c> for a number,
    /// <c>key="text"</c> for a string. Written whenever a value changes.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Load(string file)
        {
            values.Clear();
            path = file;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0) continue;
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\"")) values[key] = value.Substring(1, value.Length - 2);
                else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
            }
        }

        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            if (values.TryGetValue(key, out object old) && old.Equals(value)) return;
            values[key] = value;
            if (path != null)
                File.WriteAllLines(path, values.Select(p => p.Key + "=" + (p.Value is string s ? "\"" + s + "\"" : ((float)p.Value).ToString("R", CultureInfo.InvariantCulture))));
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>At the end of the frame every object goes and the host builds that level.</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }
        /// <summary>
        /// Index 0 builds "Menu" and any other index builds the level named by its number, not a
        /// scene from a build list as in Unity.
        /// </summary>
        public static void LoadLevel(int index) { LoadLevel(index == 0 ? "Menu" : index.ToString()); }
        /// <summary>At the end of the frame every behaviour gets OnApplicationQuit and the run ends.</summary>
        public static void Quit() { Host.quitRequested = true; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> registered = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        internal static void Clear() { registered.Clear(); placeholders.Clear(); }

        /// <summary>The prefab registered under the path (or its component of that type); missing art gives a
        /// blank placeholder of that type, named after the path's last part.</summary>
        public static Object Load(string path, Type type)
        {
            // An unregistered path gives a blank placeholder, kept for later calls with that path
            // and type, where Unity gives null.
            if (!registered.TryGetValue(path, out GameObject prefab))
            {
                if (placeholders.TryGetValue(path + "|" + type.Name, out Object made)) return made;
                string name = path.Split('/').Last();
                if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
                    return placeholders[path + "|" + type.Name] = (Object)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { name }, null);
                prefab = new GameObject(name);
                Host.KeepAsPrefab(prefab);
                if (type != typeof(GameObject) && prefab.GetComponent(type) == null)
                {
                    var c = (Component)Activator.CreateInstance(type);
                    c.gameObject = prefab;
                    prefab.components.Add(c);
                }
                placeholders[path + "|" + type.Name] = type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
                return placeholders[path + "|" + type.Name];
            }
            return type == typeof(GameObject) ? prefab : (Object)prefab.GetComponent(type);
        }
    }
}
