using UnityEngine;

/// <summary> 游戏模式 </summary>
public enum GameMode
{
    Task,
    Battle,
    FreeRoam
}
