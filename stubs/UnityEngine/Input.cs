// Engine stand-in: input. No touch screen; a key press comes from the player program through
// EngineHost.PressKey and reads as up during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> current = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return 0; }
        }

        public static Vector3 acceleration
        {
            get { return Vector3.zero; }
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return current.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return current.Contains(key);
        }

        /// <summary>
        /// Always false in this stub, unlike Unity, where it stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        internal static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void EndFrame()
        {
            current.Clear();
            current.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            current.Clear();
        }
    }
}
