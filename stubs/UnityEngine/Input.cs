// Stand-in for the Unity engine (Input, Touch, KeyCode, Screen). Not Unity itself: the host sets the pointer, a
// second finger and the wheel; each Engine.Frame turns them into this frame's states. The screen is 1024 x 768.
namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323 }

    public struct Touch { public Vector2 position; }

    public static class Input
    {
        static Vector3 hostPointer; static bool hostHeld;
        static bool held, wasHeld;
        static Vector2 hostSecond, second; static bool hostSecondHeld, secondHeld;
        static float hostWheel, wheel;

        // Host API: pointer in pixels, y up from the bottom (as mousePosition); held = button 0 is down.
        public static void SetPointer(float x, float y, bool held) { hostPointer = new Vector3(x, y, 0); hostHeld = held; }
        // A second finger (a touch while the pointer is down), and the wheel's turn for the next frame.
        public static void SetSecondPointer(float x, float y, bool held) { hostSecond = new Vector2(x, y); hostSecondHeld = held; }
        public static void SetScrollWheel(float turn) { hostWheel = turn; }

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        // The host has no keyboard: the only key ever down is Mouse0, the pointer's button.
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && held;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonUp(0);
        public static bool anyKey => held;
        /// <summary>
        /// A held pointer counts as touch 0 here, unlike Unity, where a mouse press makes no touch.
        /// </summary>
        public static int touchCount => held ? (secondHeld ? 2 : 1) : 0;
        public static Touch GetTouch(int index) => new Touch { position = index == 0 ? new Vector2(mousePosition.x, mousePosition.y) : second };
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0f;

        internal static void NextFrame()
        {
            wasHeld = held; held = hostHeld; mousePosition = hostPointer;
            secondHeld = hostSecondHeld; second = hostSecond; wheel = hostWheel; hostWheel = 0f;
        }
        internal static void Reset()
        {
            hostPointer = Vector3.zero; hostHeld = held = wasHeld = false; mousePosition = Vector3.zero;
            hostSecond = second = Vector2.zero; hostSecondHeld = secondHeld = false; hostWheel = wheel = 0f;
        }
    }

    public static class Screen
    {
        public static int width => 1024;
        public static int height => 768;
    }
}
