/*
 * Starts a FinalIK interaction on the chosen effector, the right hand by default, with whatever
 * target a level task last assigned. It does nothing while target is null.
 */
using RootMotion.FinalIK;
using UnityEngine;

public class MainTaskInteractive : MonoBehaviour
{
    public FullBodyBipedEffector bipedEffector = FullBodyBipedEffector.RightHand;
    [HideInInspector]
    public InteractionObject target;
    public InteractionSystem interactionSystem;

    void Start()
    {

    }
    void Update()
    {
    }
    public void InteractionTarget()
    {
        if (target != null)
        {
            interactionSystem.StartInteraction(bipedEffector, target, true);
        }


    }
}
