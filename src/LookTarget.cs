/*
 * Turns this object every frame to face target.
 */
using UnityEngine;

public class LookTarget : MonoBehaviour
{
    public Transform target;
    void Start()
    {
        
    }

    void Update()
    {
        transform.LookAt(target);
    }
}
