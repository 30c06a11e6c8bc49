using UnityEngine;

/// <summary> 人物 </summary>
public interface IHuman
{
    GameObject eye { get; }
}
