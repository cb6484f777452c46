// A stand-in for the Unity engine: Input holds the state that the host sets (axes, buttons, keys,
// mouse). "Down" is held now and not at the end of the previous frame; "Up" the reverse.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static bool zeroed; // ResetInputAxes: everything reads released for the rest of the frame

        public static Vector3 mousePosition { get; private set; }

        // host side
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
        public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        public static void SetMouseButton(int button, bool held) => SetKey(KeyCode.Mouse0 + button, held);
        public static void SetMousePosition(Vector3 p) => mousePosition = p;

        /// <summary>
        /// An axis or button that was never set reads 0 or false here. Unity throws an
        /// ArgumentException for a name that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => !zeroed && axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// This returns the same value as GetAxis. In Unity, GetAxis smooths keyboard and joystick
        /// input by the axis's sensitivity and gravity, and only GetAxisRaw gives the unsmoothed
        /// value.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => !zeroed && buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !lastButtons.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !zeroed && !buttons.Contains(buttonName) && lastButtons.Contains(buttonName);
        public static bool GetKey(KeyCode key) => !zeroed && keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !zeroed && !keys.Contains(key) && lastKeys.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static void ResetInputAxes() => zeroed = true;

        // OnGUI once for each key that went down this frame, with Event.current carrying the key
        internal static void GUIEvents()
        {
            // OnGUI runs here only once for each newly pressed key. Unity calls OnGUI every frame
            // for layout and repaint events as well.
            foreach (KeyCode k in new List<KeyCode>(keys))
                if (!lastKeys.Contains(k)) { Event.current.keyCode = k; World.Each("OnGUI"); }
            Event.current.keyCode = KeyCode.None;
        }

        internal static void EndFrame()
        {
            lastButtons.Clear();
            lastButtons.UnionWith(buttons);
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            zeroed = false;
        }

        internal static void Reset()
        {
            axes.Clear();
            buttons.Clear();
            keys.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
    }
}
