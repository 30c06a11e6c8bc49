// Stand-in for UnityEngine.AI.NavMeshAgent: walks its object straight over the ground plane,
// keeping its height, toward the destination at speed while enabled and not stopped.
namespace UnityEngine.AI
{
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public NavMeshPath path = new NavMeshPath();
        private bool hasDestination;
        private Vector3 destination;

        public bool pathPending
        {
            // Always false here, while Unity computes paths asynchronously and can report a
            // pending path for a while.
            get { return false; }
        }

        public float remainingDistance
        {
            // The straight flat distance to the destination, or 0 with none set, while Unity
            // measures along the computed path.
            get { return hasDestination ? Flat(destination - transform.position).magnitude : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            // Always succeeds and needs no NavMesh, while Unity fails for an agent that is not on
            // a NavMesh.
            return true;
        }

        private static Vector3 Flat(Vector3 v)
        {
            return new Vector3(v.x, 0f, v.z);
        }

        /// <summary>
        /// Moves at full speed from the first frame and snaps rotation to face the destination,
        /// while Unity's agent accelerates, brakes and turns at angularSpeed.
        /// </summary>
        internal override void Tick(float deltaTime)
        {
            if (isStopped || !hasDestination)
            {
                return;
            }
            Vector3 left = Flat(destination - transform.position);
            float step = speed * deltaTime;
            if (left.magnitude <= step)
            {
                transform.position = new Vector3(destination.x, transform.position.y, destination.z);
                return;
            }
            transform.position += left.normalized * step;
            transform.rotation = Quaternion.LookRotation(left);
        }
    }
}
