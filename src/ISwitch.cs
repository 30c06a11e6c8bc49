using UnityEngine;

/// <summary> 开关 </summary>
public interface ISwitch
{
    void Switch();
}
