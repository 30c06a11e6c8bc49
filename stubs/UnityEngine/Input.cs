// Stand-in for UnityEngine.Input: touches, the pointer and axes return what the example last set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// An axis name that was never set gives 0 in this stub. Unity instead throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void Clear()
        {
            axes.Clear();
            touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
