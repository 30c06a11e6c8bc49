// Stand-in for the IK add-on's InteractionObject: its event fires when an interaction with it ends.
using UnityEngine;
using UnityEngine.Events;

namespace RootMotion.FinalIK
{
    public sealed class InteractionObject : Component
    {
        /// <summary> Fires when an interaction with this object ends. </summary>
        public UnityEvent onEnd = new UnityEvent();
    }
}
