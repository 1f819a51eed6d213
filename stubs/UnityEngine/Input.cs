// Stand-in for the Unity engine (UnityEngine): Input reads axes, keys and tilt that the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>();

        /// <summary>Device tilt; the host sets it.</summary>
        public static Vector3 acceleration { get; set; }
        public static bool multiTouchEnabled { get; set; }

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
        public static bool GetKey(KeyCode key) => downFrames.ContainsKey(key);

        /// <summary>True only during the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => downFrames.TryGetValue(key, out var frame) && frame == Time.frameCount;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) downFrames.Remove(key);
            else if (!downFrames.ContainsKey(key)) downFrames[key] = Time.frameCount + 1;
        }

        internal static void ResetAll()
        {
            axes.Clear();
            downFrames.Clear();
            acceleration = Vector3.zero;
            multiTouchEnabled = false;
        }
    }
}
