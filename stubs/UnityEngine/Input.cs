// A plain stand-in for the Unity engine, not the engine itself: input, which the host sets. A key,
// button or mouse press lasts one frame; a touch begins, stays while held and ends on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { B, C, L, P, R, S }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;
        static int nextFingerId;

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>A new finger down at a screen point; returns its fingerId.</summary>
        public static int BeginTouch(Vector2 screenPoint)
        {
            touches.Add(new Touch { position = screenPoint, phase = TouchPhase.Began, fingerId = nextFingerId });
            return nextFingerId++;
        }

        /// <summary>The finger lifts: its phase is Ended for the next frame.</summary>
        public static void EndTouch(int fingerId)
        {
            for (int i = 0; i < touches.Count; i++)
            {
                if (touches[i].fingerId == fingerId) touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Ended, fingerId = fingerId };
            }
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            mouseDown = mouseUp = false;
            touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touches.Count; i++)
            {
                touches[i] = new Touch { position = touches[i].position, phase = TouchPhase.Stationary, fingerId = touches[i].fingerId };
            }
        }

        internal static void Clear()
        {
            EndFrame();
            touches.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
            nextFingerId = 0;
        }
    }
}
