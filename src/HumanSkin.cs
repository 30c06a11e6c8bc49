/*
 * Holds a BloodType chosen in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;

public class HumanSkin : MonoBehaviour
{
    public BloodType bloodType;
    
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
