/*
 * Singleton that builds runtime progress counters for the current GameManager level from that
 * level's Task asset and activates that level's main-task object. Callers add progress through
 * SetTasking. Every FixedUpdate checks the side tasks and the main task, announcing each
 * completion once with a sound and a "tips" event. Both tasks and mainTasks are indexed by level
 * number, so each needs an entry for every playable level.
 */
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    [HideInInspector]
    public static TaskManager instance;

    [SerializeField]
    private Task[] tasks;

    private Task asset;

    [HideInInspector]
    public Tasking[] taskings;

    [SerializeField]
    private GameObject[] mainTasks;

    [HideInInspector]
    public IMainTask mainTask;

    [HideInInspector]
    public bool mainTaskOk;

    private void Awake()
    {
        // Set in Awake so other scripts can reach the manager from their own Start.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        int level = GameManager.instance.level;

        // The level indexes the array directly, so a level with no matching asset throws here.
        asset = tasks[level];

        taskings = new Tasking[asset.tasks.Length];

        for (int i = 0; i < taskings.Length; i++)
        {
            taskings[i] = new Tasking()
            {
                task = asset.tasks[i]
            };
        }

        mainTasks[level].SetActive(true);
        // If that object lacks an IMainTask component, mainTask stays null and CheckMainTasking
        // throws.
        mainTask = mainTasks[level].GetComponent<IMainTask>();
    }

    private void FixedUpdate()
    {
        CheckTasking();

        CheckMainTasking();
    }

    public void CheckTasking()
    {
        for (int i = 0; i < taskings.Length; i++)
        {
            Tasking tasking = taskings[i];
            if (!tasking.ok)
            {
                // Done once the goal is reached; ok is set once, so the sound and message fire once
                // per task.
                if (tasking.count >= tasking.task.count)
                {
                    tasking.ok = true;
                    AudioManager.instance.PlayMusic(GamePlayUIManager.instance.audioSource, "TaskOk");
                    // The message puts the goal first and the current count second. Example: a
                    // goal of 5 reached at 6 shows "(5/6)".
                    GameEvent.PushEvent("tips", "完成" + tasking.task.taskTip + "(" + tasking.task.count + "/" + tasking.count + ")");
                }
            }
        }
    }

    public void CheckMainTasking()
    {
        if (!mainTaskOk)
        {
            if (mainTask.ok)
            {
                // Latches completion so the main-task sound and tip fire only once.
                mainTaskOk = true;

                AudioManager.instance.PlayMusic(GamePlayUIManager.instance.audioSource, "TaskOk");
                GameEvent.PushEvent("tips", "完成" + mainTask.taskTips);
            }
        }
    }

    public Task._Task GetTask(int i)
    {
        return asset.tasks[i];
    }

    public Tasking GetTasking(int i)
    {
        return taskings[i];
    }

    /// <summary>
    /// Adds to every side task whose blood type matches, so duplicates all advance. The change may
    /// be negative, and count is never clamped. A task already marked ok stays ok even if its count
    /// later drops.
    /// </summary>
    public void SetTasking(BloodType bloodType, int change)
    {
        for (int i = 0; i < taskings.Length; i++)
        {
            if (taskings[i].task.bloodType == bloodType)
            {
                taskings[i].count += change;
            }
        }
    }

    /// <summary>
    /// Pairs a goal from the asset with its mutable progress. TaskUI reads these same objects
    /// through the taskings array.
    /// </summary>
    public class Tasking
    {
        public bool ok;

        public int count;

        public Task._Task task;
    }
}
