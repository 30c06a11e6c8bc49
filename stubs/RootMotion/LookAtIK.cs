// Stand-in for the IK add-on's LookAtIK: enabled and solver.target are kept.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public sealed class LookAtIK : Behaviour
    {
        public IKSolverTarget solver = new IKSolverTarget();
    }
}
