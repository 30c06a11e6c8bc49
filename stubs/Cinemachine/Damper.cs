// Stand-in for Cinemachine.Utility.Damper: the damping the scripts call.
namespace Cinemachine.Utility
{
    public static class Damper
    {
        /// <summary> The part of initial that is covered in deltaTime when it decays with the given time constant. </summary>
        public static float Damp(float initial, float dampTime, float deltaTime)
        {
            if (dampTime <= 0f)
            {
                return initial;
            }
            return initial * (1f - (float)System.Math.Exp(-deltaTime / dampTime));
        }
    }
}
