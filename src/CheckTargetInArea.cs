/*
 * Tracks whether one specific target object is inside this trigger collider. It sets inArea while
 * the target stays and clears it when that object leaves.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheckTargetInArea : MonoBehaviour {
    [SerializeField]
    private GameObject target;
    public bool inArea;
	void Start ()
    {
    }
    void Update ()
    {
    }

    private void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject == target)
        {
            inArea = true;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject == target)
        {
            inArea = false;
        }
    }
}
