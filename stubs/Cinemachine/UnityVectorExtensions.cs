// Stand-in for Cinemachine.Utility.UnityVectorExtensions: ProjectOntoPlane.
using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityVectorExtensions
    {
        public static Vector3 ProjectOntoPlane(this Vector3 vector, Vector3 planeNormal)
        {
            // Unity's ProjectOnPlane divides by the normal's squared length, while Cinemachine's
            // version assumes a unit normal.
            return Vector3.ProjectOnPlane(vector, planeNormal);
        }
    }
}
