/*
 * Toggles a set of lights and plays the switch animation forwards or backwards. Update enables or
 * disables every light to match open on each frame.
 */
using UnityEngine;

public class LightSwitch : MonoBehaviour
{
    public bool open;
    public Animator switchAnima;
    public RootMotion.FinalIK.InteractionObject interactionObject;
    public Light[] light;
    void Start()
    {
        switchAnima.StartPlayback();
    }

    void Update()
    {
        if (open)
        {
            foreach (var item in light)
            {
                item.enabled = true;
            }
        }
        else
        {
            foreach (var item in light)
            {
                item.enabled = false;
            }
        }
    }
    public void Switch()
    {
        open = !open;
        if (switchAnima.GetCurrentAnimatorStateInfo(0).IsName("Switch"))
        {
            // When the forward play has finished (normalizedTime above 1), the clip plays
            // backwards from its end. A reversed play drops below 1, so the next call plays it
            // forwards from 0.
            if (switchAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
            {
                switchAnima.speed = -1f;
                switchAnima.Play("Switch", 0, 1);
                return;
            }
        }
        switchAnima.speed = 1f;
        switchAnima.Play("Switch", 0, 0);
    }
}
