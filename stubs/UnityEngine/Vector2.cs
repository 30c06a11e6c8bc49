// Stand-in for UnityEngine.Vector2.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Vector2, no constructor, operators or other members.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }
    }
}
