// Stand-in for Unity's Input: the host sets what the player does (keys, touches, mouse position) through the
// static setters below; a pressed key and the touches last for the next frame (one Player.Tick).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, Menu, Q, UpArrow, DownArrow, LeftArrow, RightArrow, Keypad0, Keypad1 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;

        public Touch(Vector2 position, TouchPhase phase, Vector2 deltaPosition)
        {
            this.position = position;
            this.phase = phase;
            this.deltaPosition = deltaPosition;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        public static bool GetKey(KeyCode key) { return down.Contains(key); }

        public static int touchCount { get { return current.Length; } }

        public static Touch GetTouch(int index) { return current[index]; }

        // host side -------------------------------------------------------------------------------

        // a key pressed during the next frame (GetKeyDown and GetKey are true in it)
        public static void PressKey(KeyCode key) { down.Add(key); }

        // the touches of the next frame
        public static void SetTouches(params Touch[] touches) { current = touches ?? new Touch[0]; }

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        internal static void Clear()
        {
            EndFrame();
            mousePosition = new Vector3(0f, 0f, 0f);
        }

        internal static void EndFrame()
        {
            down.Clear();
            current = new Touch[0];
        }
    }
}
