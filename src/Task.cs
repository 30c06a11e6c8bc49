using UnityEngine;

[CreateAssetMenu(fileName = "Task", menuName = "Task", order = 0)]
public class Task : ScriptableObject
{
    public _Task[] tasks;

    [System.Serializable]
    public class _Task
    {
        public BloodType bloodType;

        /// <summary>
        /// Target progress; TaskManager marks the goal done only when progress equals this exactly.
        /// </summary>
        public int count;

        public string taskTip;
    }
}
