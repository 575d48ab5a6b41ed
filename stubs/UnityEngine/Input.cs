// Stand-in for the Unity engine (Input, KeyCode, Screen). Not Unity itself: the host sets the pointer, keys and
// screen size; each Engine.Frame turns them into this frame's down / held / up states.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static Vector3 hostPointer; static bool hostHeld;
        static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
        static bool held, wasHeld;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

        // Host API: pointer in pixels, y up from the bottom (as mousePosition); held = button 0 is down.
        public static void SetPointer(float x, float y, bool held) { hostPointer = new Vector3(x, y, 0); hostHeld = held; }
        public static void SetKey(KeyCode key, bool held) { if (held) hostKeys.Add(key); else hostKeys.Remove(key); }

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        public static bool GetKey(KeyCode key) => keys.Contains(key) || (key == KeyCode.Mouse0 && held);
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 ? GetMouseButtonDown(0) : keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 ? GetMouseButtonUp(0) : !keys.Contains(key) && lastKeys.Contains(key);
        public static bool anyKey => held || keys.Count > 0;
        public static bool anyKeyDown
        {
            get { if (GetMouseButtonDown(0)) return true; foreach (var k in keys) if (!lastKeys.Contains(k)) return true; return false; }
        }

        internal static void NextFrame()
        {
            wasHeld = held; held = hostHeld; mousePosition = hostPointer;
            lastKeys = keys; keys = new HashSet<KeyCode>(hostKeys);
        }
        internal static void Reset()
        {
            hostPointer = Vector3.zero; hostHeld = held = wasHeld = false; mousePosition = Vector3.zero;
            hostKeys.Clear(); keys = new HashSet<KeyCode>(); lastKeys = new HashSet<KeyCode>();
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }
}
