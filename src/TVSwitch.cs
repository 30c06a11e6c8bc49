using RootMotion.FinalIK;
using UnityEngine;

public class TVSwitch : MonoBehaviour, ISwitch
{
    public bool open;

    public GameObject tvScreen;

    public InteractionObject interactionObject;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Visibility is reapplied every frame from open, so setting open directly also takes
        // effect.
        if (open)
        {
            tvScreen.SetActive(true);
        }
        else
        {
            tvScreen.SetActive(false);
        }
    }

    public void Switch()
    {
        open = !open;
    }
}
