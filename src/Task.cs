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
        /// Target progress; TaskManager marks the goal done once progress reaches it.
        /// </summary>
        public int count;

        public string taskTip;
    }
}
