// Stand-in for the IK add-on's InteractionSystem: an interaction lasts a second, then fires its
// InteractionObject's event.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public sealed class InteractionSystem : Behaviour
    {
        public const float duration = 1f;
        private InteractionObject current;
        private float timer;

        public bool inInteraction
        {
            get { return current != null; }
        }

        /// <summary>
        /// The effector is ignored: one interaction runs for the whole system, while the add-on
        /// tracks each effector separately.
        /// </summary>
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

        /// <summary>
        /// A fixed one-second duration ends every interaction here, while the add-on times
        /// interactions from the interaction object's own settings.
        /// </summary>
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
