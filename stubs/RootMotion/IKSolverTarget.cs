// Stand-in for the IK add-on's solvers: they keep their target.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKSolverTarget
    {
        public Transform target;
    }
}
