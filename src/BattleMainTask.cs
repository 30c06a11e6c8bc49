/*
 * Marks its task complete on each frame when the game's Woman component is in the Dead state. It
 * also resets the player's fleeTimer to zero every frame it runs. Both components are fetched from
 * GameManager.instance at Start.
 */
using UnityEngine;

public class BattleMainTask : MonoBehaviour, IMainTask
{

    private Woman woman;
    private PlayerManager playerManager;
    [SerializeField]
    private string _taskTips = "击败小姐姐！";
    public bool ok { get; set; }
    public bool toOk { get; set; }
    public bool disable { get; set; }
    public string taskTips { get => _taskTips; set => _taskTips = value; }

    public void MainTask()
    {
        ok = woman.state == Woman.State.Dead;
        playerManager.fleeTimer = 0;
    }
    // Start is called before the first frame update
    void Start()
    {
        woman = GameManager.instance.woman.GetComponent<Woman>();
        playerManager = GameManager.instance.player.GetComponent<PlayerManager>();

    }

    // Update is called once per frame
    void Update()
    {
        MainTask();
    }
}
