// Plain stand-in for the Unity engine: input the host sets, time, the log and the cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, E, Q, F, Space, Mouse0, Mouse1 }

    public enum CursorLockMode { None, Locked }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static float mouseX, mouseY;

        // The host's call: what is held from the next frame on, and the mouse axes.
        public static void Hold(IEnumerable<KeyCode> keys, float x, float y)
        {
            held = new HashSet<KeyCode>(keys);
            mouseX = x;
            mouseY = y;
        }

        // Down and Up come from comparing with the frame before.
        internal static void Next()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
        }

        internal static void Clear()
        {
            Hold(new KeyCode[0], 0, 0);
            Next();
            Next();
        }

        public static bool GetKey(KeyCode key) { return now.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Enum.Parse<KeyCode>(name, true)); }
        public static bool GetKeyUp(KeyCode key) { return !now.Contains(key) && before.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && GetKeyDown(KeyCode.Space); }
        /// <summary>
        /// GetAxis gives the raw value with no smoothing, unlike Unity's keyboard axes, which ease
        /// toward the held value.
        /// </summary>
        public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }

        public static float GetAxisRaw(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
                case "Vertical": return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
                case "Mouse X": return mouseX;
                case "Mouse Y": return mouseY;
            }
            return 0;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 seconds every frame, where Unity measures each frame's real time.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }
}
