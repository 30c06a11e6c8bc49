/*
 * Once fireSwitch is on, sends the woman a single time, walking, along toOpenFanPath with the fan
 * switch as her interaction target. The task counts as done while fanSwitch is open.
 */
using RootMotion.FinalIK;
using UnityEngine;

public class Level1MainTask : MonoBehaviour, IMainTask
{
    [SerializeField]
    private string _taskTips = "使小姐姐开风扇";
    public FireSwitch fireSwitch;
    public FanSwitch fanSwitch;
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
    private void Update()
    {
        // Both flags are re-read every frame, so ok falls back to false if the fan is switched
        // off.
        toOk = fireSwitch.open;
        ok = fanSwitch.open;

        MainTask();
    }

    public void MainTask()
    {
        // disable makes this setup run once; no branch re-routes her afterwards if her walk or
        // interaction is interrupted.
        if (toOk && !disable)
        {
            disable = true;
            woman.state = Woman.State.Interactive;
            woman.human.SetMeshAIPath(new Transform[] { GameManager.instance.toOpenFanPath });
            woman.human.meshAI.run = false;
            woman.GetComponent<MainTaskInteractive>().target = fanSwitch.interactionObject;
        }

    }

    void Start()
    {
        woman = GameManager.instance.woman.GetComponent<Woman>();
    }


}
