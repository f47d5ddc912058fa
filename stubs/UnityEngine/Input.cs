// Stands in for Unity's input, cursor and clock. The host sets what the player holds and moves; the
// scripts read it as they would read Unity's.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Nine keys numbered from 0, unlike Unity's KeyCode, which has many keys with values of its
    /// own.
    /// </summary>
    public enum KeyCode
    {
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
        KeypadPlus,
        KeypadMinus,
        Keypad4,
        Keypad5,
        Keypad6
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;

        // Keys and mouse buttons held now and in the frame before; Down and Up are the changes.
        static readonly HashSet<object> held = new HashSet<object>();
        static readonly HashSet<object> heldBefore = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetMouseButton(int button) => held.Contains(button);

        public static bool GetMouseButtonDown(int button) => held.Contains(button) && !heldBefore.Contains(button);

        public static bool GetMouseButtonUp(int button) => !held.Contains(button) && heldBefore.Contains(button);

        /// <summary>
        /// An unset axis reads 0 here, while Unity throws ArgumentException for an axis name its
        /// input settings lack.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static void SetKey(KeyCode key, bool down) => Hold(key, down);

        public static void SetMouseButton(int button, bool down) => Hold(button, down);

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        static void Hold(object input, bool down)
        {
            if (down)
            {
                held.Add(input);
            }
            else
            {
                held.Remove(input);
            }
        }

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            heldBefore.Clear();
            axes.Clear();
            mousePosition = default;
            mouseScrollDelta = default;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Time
    {
        /// <summary>
        /// This is fixed at 1/60 s per frame, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime => 1f / 60;

        public static float time => Loop.frame * deltaTime;
    }
}
