using UnityEngine;

/// <summary> 受吸部位 </summary>
public enum BloodType
{
    Arm
}
