// Stand-in for the Unity engine: keyboard and mouse input, fed by the host a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, M, S, W,
        Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8,
        Escape, LeftShift,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
        static Vector3 move;
        static float wheel;

        public static Vector3 mousePosition { get; private set; }

        public static bool anyKeyDown => down.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;

        /// <summary>
        /// "Mouse X" and "Mouse Y" are the pointer's move this frame.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Mouse X" ? move.x : axisName == "Mouse Y" ? move.y : 0;

        // What the player's devices feed, set by the host before a frame.

        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        /// <summary>
        /// Down and held for the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Hold(key);
            once.Add(key);
        }

        public static void Scroll(float delta)
        {
            wheel += delta;
        }

        public static void MovePointer(Vector3 position)
        {
            move += position - mousePosition;
            mousePosition = position;
        }

        internal static void EndFrame()
        {
            held.ExceptWith(once);
            once.Clear();
            down.Clear();
            move = Vector3.zero;
            wheel = 0;
        }
    }
}
