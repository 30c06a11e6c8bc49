/*
 * Per-character AI helper stored as a ScriptableObject. Init must run first: it binds the asset to
 * a scene character, caches its transform, eye, NavMeshAgent, NavMeshAI, FinalIK components and
 * AudioSource, and seeds the character's health from hp. Afterwards the owner calls LookPlayer for
 * line of sight, GoPlayer or SetMeshAIPath to steer NavMeshAI, Move each frame to match animation
 * to movement, and AttackPlayer to turn toward and reach the player. The cached references live on
 * the asset instance, so binding one instance to two characters keeps only the last Init.
 */
using UnityEngine;
using UnityEngine.AI;
using RootMotion.FinalIK;

[CreateAssetMenu(fileName = "HumanData", menuName = "Human")]
public class Human : ScriptableObject
{
    [HideInInspector] public GameObject human;
    [HideInInspector] public Transform transform;

    [HideInInspector] public GameObject eye;

    //变化的值
    [HideInInspector] public bool lastFindPlayer { get; set; } //是否上次找到玩家
    [HideInInspector] public bool findPlayer { get; set; } //是否找到玩家
    [HideInInspector] public bool lookPlayer { get; set; } //是否看见玩家

    [HideInInspector] public Animator animator; //动画控制者
    [HideInInspector] public NavMeshAgent meshAgent; //人物导航系统
    [HideInInspector] public NavMeshAI meshAI; //人物导航系统
    [HideInInspector] public LookAtIK lookAtIK; //人物看向系统
    [HideInInspector] public AimIK aimIK; //人物指向系统

    [HideInInspector] public AudioSource audioSource; //声音播放组建

    [HideInInspector] public bool sleep; //现在是否睡觉
    [HideInInspector] public bool toSleep; //是否去睡觉

    [SerializeField] private int hp=100; //人物血量
    [SerializeField] private float walkSpeed = 1f; //人物行走速度
    public float attackDis = 1; //人物攻击距离
    public float targetDis = 0.7f; //人物攻击距离

    private bool dead;

    public void Init(GameObject human)
    {
        this.human = human;
        transform = human.transform;
        eye = human.GetComponent<IHuman>().eye;
        // The asset's hp only seeds the runtime health; damage is later taken from the component,
        // not from this field.
        human.GetComponent<IDestructibleObjects>().hp = hp;

        animator = human.transform.GetChild(0).gameObject.GetComponent<Animator>();
        meshAgent = human.GetComponent<NavMeshAgent>();
        meshAI = human.GetComponent<NavMeshAI>();
        lookAtIK = human.transform.GetChild(0).gameObject.GetComponent<LookAtIK>();
        aimIK = human.transform.GetChild(0).gameObject.GetComponent<AimIK>();
        audioSource=human.GetComponent<AudioSource>();
        lastFindPlayer = false;
        findPlayer = false;
        lookPlayer = false;
        sleep = false;
        toSleep = false;
    }

    public void BeAttack(int attack)
    {
        // Being hit marks the player as found and sets findPlayer before any damage is applied.
        GameManager.instance.player.GetComponent<PlayerManager>().Found();
        findPlayer = true;
        IDestructibleObjects iDestructibleObjects = human.GetComponent<IDestructibleObjects>();
        iDestructibleObjects.hp -= attack;


        // At zero or below, navigation and head tracking are switched off and Dead plays; each
        // further hit repeats this.
        if (iDestructibleObjects.hp <= 0)
        {
            meshAI.run = false;
            meshAgent.enabled = false;
            lookAtIK.enabled = false;
            animator.Play("Dead");
        }
    }

    public void LookPlayer()
    {
        GameObject player = GameManager.instance.player;
        PlayerManager pm = player.GetComponent<PlayerManager>();

        // Keeps findPlayer from before this check, so a change can be spotted by comparing the
        // two.
        lastFindPlayer = findPlayer;

        Vector3 start = eye.transform.position;
        Vector3 end = pm.transform.position;

        RaycastHit hit = new RaycastHit();
        // Casts a 10-unit ray from the eye toward the player. Sight counts only if the first
        // collider hit is tagged Player, so anything in between blocks it.
        if (Physics.Raycast(start, (end - start).normalized, out hit, 10f))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                lookPlayer = true;
            }
            else
            {
                lookPlayer = false;
            }
        }
        else
        {
            lookPlayer = false;
        }
    }

    public void GoPlayer()
    {
        ToPlayer();
    }

    private void ToPlayer()
    {
        // Builds a single path entry holding the player's Transform with intervalTime 0.5, then
        // executes it from index 0.
        NavMeshAI.Path[] paths = new NavMeshAI.Path[1]; //路线

        paths[0] = new NavMeshAI.Path();
        paths[0].intervalTime = 0.5f;
        paths[0].transform = GameManager.instance.player.transform;

        meshAI.SetFixedPath(paths);
        meshAI.ExecutionPath(0);
    }

    public void StopMove()
    {
        meshAgent.isStopped = true;
        meshAI.run = false;
    }

    public void Move()
    {
        // While BeAttack plays, the character is halted and no walk blending happens.
        AnimatorStateInfo animaState = animator.GetCurrentAnimatorStateInfo(0);
        if (animaState.IsName("BeAttack"))
        {
            meshAI.run = false;
            meshAgent.isStopped = true;
            return;
        }

        if (meshAgent.remainingDistance > 0 && !animaState.IsName("Move"))
        {
            animator.Play("Move");
        }

        // Forward eases toward 0 after arrival or when stopped, and toward 1 while walking. At 60
        // fps, for example, the walk blend closes about 1/60 of the gap per frame and the stop
        // blend about 4/60.
        if ((!meshAgent.pathPending && meshAgent.remainingDistance == 0) || meshAgent.isStopped)
        {
            animator.SetFloat("Forward", Mathf.Lerp(animator.GetFloat("Forward"), 0, Time.deltaTime * 4));
        }
        else
        {
            AudioManager.instance.PlayMusic(audioSource, "HumanWalk");
            meshAgent.speed = walkSpeed;
           animator.SetFloat("Forward", Mathf.Lerp(animator.GetFloat("Forward"), 1, Time.deltaTime));
        }
    }

    public bool AttackPlayer()
    {

        GameObject player = GameManager.instance.player;
        Transform targetT = player.transform;
        // Distance is measured on the ground plane, so height differences are ignored.
        float playerDis = Vector3.ProjectOnPlane(targetT.position - transform.position, Vector3.up).magnitude;
        
        if (playerDis <= attackDis || lookPlayer && Vector3.ProjectOnPlane(targetT.position - transform.position, Vector3.up).magnitude <= attackDis)
        {
            Vector3 humanForward = transform.forward;
            Vector3 humanTargetVec = player.transform.position - transform.position;
            // Yaw is eased toward the player only when the signed angle exceeds 20° either way.
            // For example, a 40° error at 60 fps turns about 0.67° that frame.
            float humanRotateAngle = LMath.GetToTargetRotateAngle(humanForward, humanTargetVec, transform.up);
            Vector3 humanRe = transform.localEulerAngles;
            if (Mathf.Abs(humanRotateAngle) > 20)
            {
                transform.localEulerAngles = new Vector3(
                    humanRe.x,
                    Mathf.Lerp(humanRe.y, humanRotateAngle + humanRe.y, Time.deltaTime),
                    humanRe.z
                );
            }

            // Returns true only within targetDis (0.7 by default), inside attackDis (1 by
            // default); between the two, the character only turns.
            if (playerDis <= targetDis)
            {
                return true;
            }
        }

        return false;
    }

    public void SetMeshAIPath(Transform[] path)
    {
        // Each transform becomes a path entry with no interval. Here run is set true instead of
        // calling ExecutionPath as ToPlayer does.
        NavMeshAI.Path[] paths = new NavMeshAI.Path[path.Length]; //路线
        for (int i = 0; i < path.Length; i++)
        {
            paths[i] = new NavMeshAI.Path();
            paths[i].intervalTime = 0f;
            paths[i].transform = path[i];
        }

        meshAI.SetFixedPath(paths);
        meshAI.run = true;
    }
}
