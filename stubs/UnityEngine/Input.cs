// Stand-in for Unity's Input, not the real engine: the mouse, keys and text that Engine sets for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static bool down, wasDown, frameDown;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static string inputString { get; internal set; } = "";

        /// <summary>
        /// Only the left button exists here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && frameDown; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && frameDown && !wasDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !frameDown && wasDown; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void SetMouse(Vector3 pos, bool isDown) { mousePosition = pos; down = isDown; }
        internal static void BeginFrame() { frameDown = down; }
        internal static void EndFrame() { wasDown = frameDown; inputString = ""; keys.Clear(); }
        internal static void Clear() { wasDown = frameDown = false; }
    }
}
