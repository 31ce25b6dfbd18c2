// Stand-in for Unity's input (UnityEngine.Input): state that the host sets before a frame (keys
// held, axis values, mouse button 0 and position, touches); the down and up edges are found by
// comparing with the state at the end of the last frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, C, UpArrow, DownArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Began, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool mouseDown;
        public static Vector3 mousePosition;
        static Touch[] current = new Touch[0];
        static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static bool lastMouse, reset;

        public static Touch[] touches { get => reset ? new Touch[0] : (Touch[])current.Clone(); set => current = value; }
        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => !reset && keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !reset && !keys.Contains(key) && lastKeys.Contains(key);
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Code(name));
        static KeyCode Code(string name) => Enum.Parse<KeyCode>(name, true);

        // The one button the scripts use: "Jump", on the space key.
        public static bool GetButtonDown(string name) => GetKeyDown(KeyCode.Space);

        public static float GetAxis(string name) => !reset && axes.TryGetValue(name, out float v) ? v : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetMouseButton(int button) => !reset && mouseDown;
        public static bool GetMouseButtonUp(int button) => !reset && !mouseDown && lastMouse;

        // Everything reads as released until the frame ends.
        public static void ResetInputAxes() => reset = true;

        internal static void EndFrame()
        {
            lastKeys = new HashSet<KeyCode>(keys);
            lastMouse = mouseDown;
            reset = false;
        }
    }
}
