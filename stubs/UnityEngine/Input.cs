// Stands in for the Unity engine: Input of a device touched only by the host's taps that the UI does not take, and by its held or dragged finger.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static Vector2 s_Tap;
        static int s_TapFrame = -2;
        static bool s_Held;

        // A tap is one touch, down through the frame after it lands; a held finger is one until it is lifted.
        public static int touchCount { get { return s_Held || Time.frameCount - s_TapFrame == 1 ? 1 : 0; } }

        public static void Tap(Vector2 position)
        {
            s_Tap = position;
            s_TapFrame = Time.frameCount;
        }

        public static void Hold(Vector2 position, bool held)
        {
            s_Tap = position;
            s_Held = held;
        }
        // As on a phone (Input.simulateMouseWithTouches), the first touch is mouse button 0 too:
        // down and held while it lasts, up in the frame after, and the mouse stays where it was.
        public static Vector3 mousePosition { get { return s_Tap; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
            return new Touch { position = s_Tap };
        }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return button == 0 && touchCount == 1; }
        public static bool GetMouseButtonDown(int button) { return GetMouseButton(button); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount - s_TapFrame == 2; }
    }
}
