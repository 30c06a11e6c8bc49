/*
 * Drives the first level's task from two switches. Once the TV is on, the woman is sent a single
 * time, walking, along toOpenLightPath with the light switch as her interaction target. The task
 * counts as done while the light is on. Each frame Update re-reads both switches and then runs
 * MainTask, whose later branches re-route her whenever she is not mid-interaction.
 */
using RootMotion.FinalIK;
using UnityEngine;

public class Level0MainTask : MonoBehaviour, IMainTask
{
    public TVSwitch tvSwitch;
    public LightSwitch lightSwitch;
    private Woman woman;

    [SerializeField]
    private string _taskTips = "使小姐姐开灯";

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
        toOk = tvSwitch.open;
        ok = lightSwitch.open;

        MainTask();
    }

    public void MainTask()
    {
        // disable makes this setup run once; without it the path and target would be reset every
        // frame while the TV stays on.
        if (toOk && !disable)
        {
            disable = true;
            woman.state = Woman.State.Interactive;
            woman.human.SetMeshAIPath(new Transform[] { GameManager.instance.toOpenLightPath });
            woman.human.meshAI.run = false;
            woman.GetComponent<MainTaskInteractive>().target = lightSwitch.interactionObject;
        }
        else if (lightSwitch.open && tvSwitch.open && !woman.GetComponent<InteractionSystem>().inInteraction)
        {
            // With both switches on and no interaction running, she is sent to the TV switch; this
            // repeats every frame these conditions hold.
            woman.state = Woman.State.Interactive;

            woman.human.SetMeshAIPath(new Transform[] { GameManager.instance.toCloseTVPath });
            woman.GetComponent<MainTaskInteractive>().target = tvSwitch.interactionObject;
        }
        else if (lightSwitch.open && !tvSwitch.open && !woman.GetComponent<InteractionSystem>().inInteraction)
        {
            // With the light on and the TV off, she is routed back to the light switch.
            woman.state = Woman.State.Interactive;

            woman.human.SetMeshAIPath(new Transform[] { GameManager.instance.toOpenLightPath });
            woman.GetComponent<MainTaskInteractive>().target = lightSwitch.interactionObject;
        }
    }


    void Start()
    {
        woman = GameManager.instance.woman.GetComponent<Woman>();
    }


}
