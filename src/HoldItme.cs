/*
 * Toggles carrying an object. Picking up parents it under the user and destroys its Rigidbody;
 * dropping unparents it and adds a new gravity Rigidbody. rigFather is cached in Start because rig
 * is destroyed while held.
 */
using UnityEngine;

public class HoldItme : MonoBehaviour
{
    [SerializeField] private bool hold = false; //是否拿起物体
    [SerializeField] private Rigidbody rig;
    private GameObject rigFather;
    private void Start()
    {
        rigFather = rig.gameObject;
    }

    void Update()
    {
        
    }

    public void Hold(GameObject user)
    {
        hold = !hold;
        if (hold)
        {

            gameObject.transform.parent = user.transform;
            Destroy(rig);
        }
        else
        {
            transform.parent = null;
            rigFather.AddComponent<Rigidbody>().useGravity=true;
            rig = rigFather.GetComponent<Rigidbody>();
        }
    }
}
