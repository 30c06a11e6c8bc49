// Stand-in for the on-screen joystick's ETCInput: axes return what the example last set.
using System.Collections.Generic;

public static class ETCInput
{
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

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
    }
}
