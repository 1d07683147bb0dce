// Stand-in for UnityEngine.Input, Touch and TouchPhase: state set by the host (headless engine for running the game under .NET).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Per key: held now, and the frame counts at which the host last pressed and released it.
        static readonly Dictionary<KeyCode, (bool held, int down, int up)> keys = new Dictionary<KeyCode, (bool, int, int)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
        {
            ["Fire1"] = new[] { KeyCode.LeftControl, KeyCode.Mouse0 }, ["Fire2"] = new[] { KeyCode.LeftAlt, KeyCode.Mouse1 },
            ["Fire3"] = new[] { KeyCode.LeftShift, KeyCode.Mouse2 }, ["Jump"] = new[] { KeyCode.Space },
            ["Submit"] = new[] { KeyCode.Return }, ["Cancel"] = new[] { KeyCode.Escape },
        };

        // Host API (example/ and tests). A change counts as "down"/"up" during the next frame.
        public static void HostSetKey(KeyCode key, bool down)
        {
            if (!keys.TryGetValue(key, out var k)) k = (false, -2, -2);
            if (k.held == down) return;
            keys[key] = down ? (true, Time.frameCount, k.up) : (false, k.down, Time.frameCount);
        }
        public static void HostSetMouseButton(int button, bool down) => HostSetKey(KeyCode.Mouse0 + button, down);
        public static void HostSetAxis(string name, float value) => axes[name] = value;
        public static Vector3 HostMousePosition { get; set; }
        public static Vector3 HostAcceleration { get; set; }
        public static List<Touch> HostTouches { get; } = new List<Touch>();
        public static void HostReset()
        {
            keys.Clear();
            axes.Clear();
            HostTouches.Clear();
            HostMousePosition = HostAcceleration = Vector3.zero;
            multiTouchEnabled = true;
        }

        /// <summary>
        /// The host's change is stored with the frame it was made in, and GetKeyDown or GetKeyUp is
        /// true only on the frame after that. For example, a press set at frame 5 reads as down
        /// only while frameCount is 6. Unity reports the press in the frame it happens.
        /// </summary>
        static bool Frame(KeyCode key, bool down) =>
            keys.TryGetValue(key, out var k) && (down ? k.down : k.up) == Time.frameCount - 1;

        public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out var k) && k.held;
        public static bool GetKeyDown(KeyCode key) => Frame(key, true);
        public static bool GetKeyUp(KeyCode key) => Frame(key, false);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));

        // Unity's key names: "mouse 0", "space", "a", "1", "up", "left shift"...
        static KeyCode Parse(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int b)) return KeyCode.Mouse0 + b;
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n == "up" || n == "down" || n == "left" || n == "right") n += "arrow";
            if (n == "enter") n = "return";
            if (Enum.TryParse(n.Replace(" ", ""), true, out KeyCode key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static Vector3 mousePosition => HostMousePosition;

        /// <summary>
        /// An axis the host never set gives 0 here, while Unity throws an ArgumentException for an
        /// axis that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// This gives the same value as GetAxis, because neither applies smoothing here. In Unity,
        /// GetAxis smooths keyboard input and GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        static KeyCode[] Button(string name) =>
            buttons.TryGetValue(name, out var k) ? k : throw new ArgumentException("Input Button " + name + " is not setup.");
        public static bool GetButtonDown(string name) => Array.Exists(Button(name), GetKeyDown);

        public static int touchCount => HostTouches.Count;
        public static Touch GetTouch(int index) => HostTouches[index];
        public static Touch[] touches => HostTouches.ToArray();
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration => HostAcceleration;
    }
}
