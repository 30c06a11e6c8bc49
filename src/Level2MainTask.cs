using RootMotion.FinalIK;
using UnityEngine;

public class Level2MainTask : MonoBehaviour, IMainTask
{
    public int outBedCount;
    [SerializeField]
    private string _taskTips = "干扰小姐姐作息";
    public int taskTargetOutBedCount = 10;
    private bool lastState;
    private Woman woman;

    public bool ok { get; set; }
    public bool toOk { get; set; }
    public bool disable { get; set; }
    public string taskTips
    {
        get
        {
            return _taskTips;
        }
        set
        {
            _taskTips = value;
        }
    }
    public void MainTask()
    {
        // Once ok is set it stays true. && binds before ||, so the count must reach the target
        // while the Move animation is playing.
        if (ok || (outBedCount >= taskTargetOutBedCount) && woman.human.animator.GetCurrentAnimatorStateInfo(0).IsName("Move"))
        {
            ok = true;
            return;
        }
        var sleep = woman.human.sleep;
        // This counts falling edges of sleep: each change from asleep to awake adds one. For
        // example, 10 wake-ups reach the default target.
        if (lastState != sleep)
        {
            if (lastState)//lastState == true && sleep == false;
            {
                outBedCount++;
            }
            lastState = sleep;
        }
    }

    void Start()
    {
        woman = GameManager.instance.woman.GetComponent<Woman>();
        // Seeding from her current state keeps the first frame from counting as a change.
        lastState = woman.human.sleep;
    }

    private void Update()
    {
        MainTask();
    }
}
