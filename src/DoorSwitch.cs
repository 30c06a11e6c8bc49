using RootMotion;
using RootMotion.FinalIK;

using UnityEngine;

public class DoorSwitch : MonoBehaviour
{
    public InteractionObject interactionObject;
    public Door door;
    public bool open;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Switch()
    {
        // The door holds the state; this flag only mirrors it after each toggle.
        door.open = !door.open;
        this.open = door.open;
    }
}
