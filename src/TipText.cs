/*
 * Asset holding one main-task hint string per level, indexed by level.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MainTaskTip", menuName = "TaskTip", order = 0)]
public class TipText : ScriptableObject
{
    public string[] levelMainTaskTip;
}
