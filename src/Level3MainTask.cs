/*
 * Runs the bath task. MainTask, called every frame, adds up how far the woman walks while
 * following the player. Once that distance reaches taskTargetWalkDistance and every task in
 * TaskManager reports ok, she walks to the shower door switch. When the door is open she is sent
 * once to the bathroom, and she stops when her area trigger reports her. The task is done while
 * the player stands in the checked area.
 */
using UnityEngine;
using UnityEngine.AI;
using RootMotion.FinalIK;
public class Level3MainTask : MonoBehaviour, IMainTask
{
    public DoorSwitch doorSwitch;
    [SerializeField]
    private string _taskTips = "让小姐姐去洗澡";
    public float taskTargetWalkDistance = 100;
    public float currentWalkDistance = 0;
    public CheckTargetInArea checkPlayerInArea;
    public CheckTargetInArea checkWomanInArea;
    private Woman woman;
    private Vector3 lastPos;
    private bool toBath = false;
    private TaskManager taskManager;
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

    void OnEnable()
    {
        // The two area checkers are active only while this component is enabled.
        checkPlayerInArea.gameObject.SetActive(true);
        checkWomanInArea.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        // The Unity object test skips checkers that are already destroyed, which can happen while
        // the scene unloads.
        if (checkPlayerInArea)
            checkPlayerInArea.gameObject.SetActive(false);

        if (checkWomanInArea)
            checkWomanInArea.gameObject.SetActive(false);

    }

    void Start()
    {
        woman = GameManager.instance.woman.GetComponent<Woman>();
        lastPos = woman.transform.position;
        taskManager = TaskManager.instance;
    }

    private void Update()
    {
        MainTask();
    }

    public void MainTask()
    {
        var complete = true;

        // An empty taskings array leaves complete true.
        for (int i = 0; i < taskManager.taskings.Length; i++)
        {
            if (!taskManager.taskings[i].ok)
            {
                complete = false;
                break;
            }
        }

        if (woman.state == Woman.State.GoPlayer)
        {
            // Only frames in the GoPlayer state count. lastPos is still updated every frame, so
            // movement in other states is never added later. For example, 0.5 units per frame
            // takes 200 GoPlayer frames to reach 100.
            currentWalkDistance += (lastPos - woman.transform.position).magnitude;
        }
        lastPos = woman.transform.position;

        // Once toOk is set it stays set.
        if (currentWalkDistance >= taskTargetWalkDistance && complete)
        {
            toOk = true;
        }

        // disable makes the walk to the door start once.
        if (toOk && !disable)
        {
            disable = true;
            woman.state = Woman.State.Interactive;
            woman.human.SetMeshAIPath(new Transform[] { GameManager.instance.toOpenShowerDoorPath });
            woman.human.meshAI.run = false;

            woman.GetComponent<MainTaskInteractive>().target = doorSwitch.interactionObject;
        }
        else if (doorSwitch.open && !toBath && !woman.GetComponent<InteractionSystem>().inInteraction)
        {
            // toBath stops the bathroom path from being set again on later frames.
            toBath = true;

            woman.state = Woman.State.GoBathRoom;
            woman.human.SetMeshAIPath(new Transform[] { GameManager.instance.toBathPath });
        }
        else if (checkWomanInArea.inArea)
        {
            // This branch repeats every frame she is in the area and no earlier branch fired.
            woman.state = Woman.State.Interactive;
            woman.human.StopMove();
        }




        // ok follows the trigger each frame, so it falls back to false when the player leaves.
        ok = checkPlayerInArea.inArea;
    }

}
