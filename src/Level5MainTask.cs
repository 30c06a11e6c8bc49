/*
 * Runs the level where the woman is kept in the shower. Start and the first Update place her in
 * the shower room, change her clothes, turn on the light and stop her moving. Once every clothes
 * trigger reports its item in the water, the soap appears and she is set to ToDigOut. The soap
 * reaching her head area sets her Dead and gives it physics. The task is done once the animator
 * plays the Dead state.
 */
using UnityEngine;
using UnityEngine.AI;

public class Level5MainTask : MonoBehaviour, IMainTask
{
    public CheckTargetInArea[] clothesInWaterArea;
    public CheckTargetInArea soapInHeadArea;
    public GameObject soap;
    public Light bathRoomLight;
    private Woman woman;
    [SerializeField]
    private string _taskTips = "阻止小姐姐出浴室";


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
        soap.SetActive(false);
        woman = GameManager.instance.woman.GetComponent<Woman>();
        woman.state = Woman.State.InShowerRoom;

        woman.transform.position = GameManager.instance.toShowerPath.position;
        GameManager.instance.player.transform.position = GameManager.instance.bathRoomSpawn.position;
    }

    bool start = true;

    void Update()
    {

        if (start)
        {
            // start makes this setup run on the first Update only.
            start = false;

            woman.GetComponent<ChangingClothes>().SetClothes(13);
            woman.GetComponent<ChangingClothes>().SetTrousers(-1);

            bathRoomLight.enabled = true;


            woman.human.StopMove();
        }
        MainTask();

    }

    public void MainTask()

    {
        var complete = true;
        // An empty clothesInWaterArea array leaves complete true, so the soap would appear on the
        // first frame.
        for (int i = 0; i < clothesInWaterArea.Length; i++)
        {
            if (!clothesInWaterArea[i].inArea)
            {
                complete = false;
                break;
            }
        }


        if (complete && !disable)
        {
            // disable makes the soap and ToDigOut step happen once.
            disable = true;
            soap.SetActive(true);
            woman.state = Woman.State.ToDigOut;
        }


        if (soapInHeadArea.inArea)
        {
            woman.state = Woman.State.Dead;
            // This check adds the Rigidbody only once, although the Dead state is set on every
            // frame the soap stays in the area.
            if(soap.GetComponent<Rigidbody>() == null)
            {
                soap.AddComponent<Rigidbody>();
            }
        }

        // ok is only ever set to true, so the task stays done even after the animation ends.
        if (woman.human.animator.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
        {
            ok = true;


        }
    }


}
