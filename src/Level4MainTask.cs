/*
 * Runs the shower task. Start moves the woman and the player into the bathroom with the light and
 * shower effect off. The first Update changes her clothes and turns the light on. Each frame,
 * holding the shampoo bottle in its area sprays it and sets her to WipeFace. After any spray, an
 * open bathtub switch sends her to the shower room. The task is done while she is inside the
 * shower area.
 */
using UnityEngine;
using UnityEngine.AI;
public class Level4MainTask : MonoBehaviour,IMainTask
{
    public CheckTargetInArea shampooBottleInArea;
    public CheckTargetInArea womanInShowerArea;
    public BathubSwitch bathubSwitch;
    public GameObject shampooBottle;
    private SprayBottle sprayBottle;
    public Light bathRoomLight;
    public GameObject showerEffect;
    private bool sprayIsOver;
    private TaskManager taskManager;
    private Woman woman;
    [SerializeField]
    private string _taskTips = "让小姐姐进淋浴室";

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

    void Start()
    {
        taskManager = TaskManager.instance;

        // Stays off until the first Update turns it on.
        bathRoomLight.enabled = false;
        showerEffect.SetActive(false);
        sprayBottle = shampooBottle.GetComponent<SprayBottle>();
        woman = GameManager.instance.woman.GetComponent<Woman>();
        woman.transform.position = GameManager.instance.toBathPath.position;
        woman.state = Woman.State.GoBathtub;

        GameManager.instance.player.transform.position = GameManager.instance.bathRoomSpawn.position;

    }
    bool start = true;
    void Update()
    {

        // start makes this block run on the first Update only.
        if (start)
        {
            start = false;

            woman.GetComponent<ChangingClothes>().SetClothes(13);
            woman.GetComponent<ChangingClothes>().SetTrousers(-1);

            bathRoomLight.enabled = true;

        }
        MainTask();

    }

    public void MainTask()
    {
        if (shampooBottleInArea.inArea)
        {
            sprayBottle.use = true;
            // sprayIsOver is never cleared, so one spray is enough for the later bathtub check.
            sprayIsOver = true;
            woman.state = Woman.State.WipeFace;

        }
        else
        {
            sprayBottle.use = false;
        }

        // Runs after the WipeFace assignment, so if both conditions hold in one frame,
        // GoShowerRoom wins.
        if (bathubSwitch.open && sprayIsOver)
        {
            woman.state = Woman.State.GoShowerRoom;

        }

        // The effect and ok both follow the trigger each frame and turn off again when she leaves.
        showerEffect.SetActive(womanInShowerArea.inArea);

        ok = womanInShowerArea.inArea;



    }

    void OnEnable()
    {
        shampooBottleInArea.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        if (shampooBottleInArea)
            shampooBottleInArea.gameObject.SetActive(false);


    }
}
