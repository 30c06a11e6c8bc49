// Stand-in for the IK add-on's AimIK: enabled and solver.target are kept.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public sealed class AimIK : Behaviour
    {
        public IKSolverTarget solver = new IKSolverTarget();
    }
}
