// Stand-in for UnityEngine.Collision: the collider touched.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider;
    }
}
