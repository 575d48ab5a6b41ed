// Stand-in for the Unity engine (Input, KeyCode, Screen). Not Unity itself: the host sets the pointer; each
// Engine.Frame turns it into this frame's down / held / up states. The screen is 1024 x 768.
namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }

    public static class Input
    {
        static Vector3 hostPointer; static bool hostHeld;
        static bool held, wasHeld;

        // Host API: pointer in pixels, y up from the bottom (as mousePosition); held = button 0 is down.
        public static void SetPointer(float x, float y, bool held) { hostPointer = new Vector3(x, y, 0); hostHeld = held; }

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        // The host has no keyboard: the only key ever down is Mouse0, the pointer's button.
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && held;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonUp(0);
        public static bool anyKey => held;

        internal static void NextFrame()
        {
            wasHeld = held; held = hostHeld; mousePosition = hostPointer;
        }
        internal static void Reset()
        {
            hostPointer = Vector3.zero; hostHeld = held = wasHeld = false; mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width => 1024;
        public static int height => 768;
    }
}
