// Stand-in for the IK add-on's FullBodyBipedEffector.
namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector
    {
        RightHand
    }
}
