/*
 * A level's main task: state flags, a tip text and MainTask.
 */
using UnityEngine;

/// <summary> 关卡主任务 </summary>
public interface IMainTask
{
    bool ok { get; set; }
    bool toOk { get; set; }
    bool disable { get; set; }
    string taskTips { get; set; }
    void MainTask();
}
