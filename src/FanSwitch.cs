using RootMotion;
using RootMotion.FinalIK;

using UnityEngine;

public class FanSwitch : MonoBehaviour
{
    public Animator[] fans;
    public InteractionObject interactionObject;
    public bool open;

    // Start is called before the first frame update
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // Pushed to every animator each frame, so setting open directly works as well as Switch.
        foreach (var f in fans)
        {
            f.SetBool("Open", open);
        }

    }
    public void Switch()
    {
        this.open = !this.open;
    }
}
