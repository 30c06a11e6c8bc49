// Stand-in for the on-screen joystick's ETCInput: its axes are the engine's Input axes, which
// the example sets.
public static class ETCInput
{
    public static float GetAxis(string axisName)
    {
        return UnityEngine.Input.GetAxis(axisName);
    }
}
