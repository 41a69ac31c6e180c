// A plain stand-in for the Unity engine and its Input System package: one input state that the
// host sets each frame and the frame loop clears.
namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        E,
        Alpha1,
        Alpha2,
        Mouse0,
    }

    public static class Input
    {
        // Keys pressed this frame.
        public static readonly HashSet<KeyCode> keysDown = new();
        public static readonly Dictionary<string, float> axes = new();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        internal static void Clear()
        {
            keysDown.Clear();
            axes.Clear();
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        private readonly KeyCode _key;

        internal ButtonControl(KeyCode key) => _key = key;

        public bool wasPressedThisFrame => Input.GetKeyDown(_key);
    }

    public class Keyboard
    {
        public static readonly Keyboard current = new();
        public readonly ButtonControl eKey = new(KeyCode.E);
        public readonly ButtonControl spaceKey = new(KeyCode.Space);
    }

    public class Mouse
    {
        public static readonly Mouse current = new();
        public readonly ButtonControl leftButton = new(KeyCode.Mouse0);
    }
}
