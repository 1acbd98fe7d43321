// A plain stand-in for Unity: the player loop that the host drives, with Time, Input, Cursor, Debug,
// Application and SceneManager; only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host registers a builder for each scene, opens one and plays it frame by frame.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static bool building;
        internal static string sceneToLoad;
        public static bool quit;

        public static void Open(string scene) {
            objects.Clear();
            Physics.touching.Clear();
            Console.WriteLine("scene " + scene);
            building = true;
            scenes[scene]();
            building = false;
            foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) Wake(root);
            Frame();
        }

        /// <summary>
        /// One frame: collisions, Start, Update, then the host's events (clicks, edits), then what
        /// was destroyed goes and a loaded scene opens.
        /// </summary>
        public static void Frame(Action events = null) {
            Physics.Step();
            var behaviours = Running();
            // Only Start and Update are sent here, plus Awake on waking; Unity also sends messages
            // such as OnEnable and LateUpdate.
            foreach (var b in behaviours.Where(b => !b.started)) {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Running().Intersect(behaviours)) Send(b, "Update");
            events?.Invoke();
            // Only destroyed game objects are removed. Destroy on a component does nothing here,
            // while Unity removes the component.
            foreach (var obj in destroyed.OfType<GameObject>()) Remove(obj);
            destroyed.Clear();
            if (sceneToLoad != null) {
                var scene = sceneToLoad;
                sceneToLoad = null;
                Open(scene);
            }
        }

        private static List<MonoBehaviour> Running() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        private static void Remove(GameObject obj) {
            objects.Remove(obj);
            obj.transform.SetParent(null, false);
            foreach (var child in obj.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static void Wake(GameObject obj) {
            if (!obj.activeInHierarchy) return;
            foreach (var b in obj.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var child in obj.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>
        /// Calls a script's message by name, public or private; what it throws is printed and play goes on.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args) {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 second scaled by timeScale, whereas Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public enum KeyCode { A, D, E, M, S, W, Space, Escape }

    public static class Input
    {
        private static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
        private static Vector2 mouse;

        /// <summary>
        /// The host's input for the next frame.
        /// </summary>
        public static void Set(IEnumerable<KeyCode> keysDown, IEnumerable<KeyCode> keysHeld, Vector2 mouseMove) {
            down = new HashSet<KeyCode>(keysDown);
            held = new HashSet<KeyCode>(keysHeld);
            mouse = mouseMove;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Only "Jump" is known. Any other name gives false here, while Unity throws
        /// ArgumentException for a button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        public static float GetAxisRaw(string axisName) => axisName switch {
            "Horizontal" => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0),
            "Vertical" => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0),
            _ => 0,
        };

        /// <summary>
        /// Only the mouse axes have values here: GetAxis("Horizontal") gives 0, while Unity returns
        /// the smoothed key axis.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch {
            "Mouse X" => mouse.x,
            "Mouse Y" => mouse.y,
            _ => 0,
        };
    }

    public enum CursorLockMode { None, Locked }
    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
