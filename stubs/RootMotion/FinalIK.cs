// Stand-in for the IK add-on (RootMotion.FinalIK): LookAtIK and AimIK keep their target; an
// interaction lasts a second, then fires its InteractionObject's event.
using UnityEngine;
using UnityEngine.Events;

namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector
    {
        RightHand
    }

    public class IKSolverTarget
    {
        public Transform target;
    }

    public sealed class LookAtIK : Behaviour
    {
        public IKSolverTarget solver = new IKSolverTarget();
    }

    public sealed class AimIK : Behaviour
    {
        public IKSolverTarget solver = new IKSolverTarget();
    }

    public sealed class InteractionObject : Component
    {
        /// <summary> Fires when an interaction with this object ends. </summary>
        public UnityEvent onEnd = new UnityEvent();
    }

    public sealed class InteractionSystem : Behaviour
    {
        public const float duration = 1f;
        private InteractionObject current;
        private float timer;

        public bool inInteraction
        {
            get { return current != null; }
        }

        public bool StartInteraction(FullBodyBipedEffector effector, InteractionObject interactionObject, bool interrupt)
        {
            if (inInteraction && !interrupt)
            {
                return false;
            }
            current = interactionObject;
            timer = 0f;
            return true;
        }

        internal override void Tick(float deltaTime)
        {
            timer += deltaTime;
            if (current != null && timer >= duration)
            {
                InteractionObject done = current;
                current = null;
                done.onEnd.Invoke();
            }
        }
    }
}
