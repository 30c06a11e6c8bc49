using UnityEngine;

/// <summary> 人物武器 </summary>
public interface IHumanWeapon
{
    bool use { get; set; }
}
