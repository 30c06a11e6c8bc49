/*
 * Holds the player's health, attack cooldown and interaction state, and runs feeding on human
 * skin. While alive, each Update casts a short forward ray that sets aim and one of findHuman,
 * findHoldItme or findSwitchItem. InSmoking then times feeding on the skin found and heals at
 * intervals, and the up camera is shown only while feeding. OtherOperation attacks in Battle mode
 * and otherwise uses a found hold or switch item. Several exits reset feeding and put the back
 * camera back at its saved local position. At hp 0, Update freezes time and shows DiePan until
 * Cancel.
 */
using Cinemachine;
using UnityEngine;

/// <summary>
/// Anything with hp that takes damage; Attack calls BeAttack on the root of the human it hits.
/// </summary>
public interface IDestructibleObjects
{
    int hp { get; set; }
    void BeAttack(int attack);
}

public class PlayerManager : MonoBehaviour, IDestructibleObjects
{
    [SerializeField]
    private float changeBackCameraPos = 0.25f;
    private float lastChangeBackCameraPos;
    private Vector3 lastBackCameraPos;
    [HideInInspector]
    public static PlayerManager instance;
    #region 人物相关
    //最大hp
    public int maxHp = 10;
    [SerializeField]
    private int _hp = 10;
    /// <summary>
    /// A plain wrapper over _hp with no clamping, so BeAttack can push it below 0; only InSmoking
    /// caps it at maxHp.
    /// </summary>
    public int hp
    {
        set { _hp = value; }
        get { return _hp; }
    }
    public int attack = 1;
    public float attackTime = 1;
    #endregion

    #region 吸食
    public float smokingTime = 15;//一次的吸食时长
    /// <summary>
    /// Seconds until flee becomes true again after Found; Update raises it after each countdown.
    /// </summary>
    public float fleeTime = 3;//两次被逃跑时间
    [HideInInspector]
    public bool flee = true;
    #endregion

    #region 摄像机相关
    public Camera backCamera;
    public Camera upCamera;
    #endregion

    #region 动画控制相关
    public GameObject body;
    private float staAttackTime;
    private CapsuleCollider playerCollider;
    private PlayerController playerController;
    #endregion
    #region 蚊子相关
    [HideInInspector]
    public bool beFind;
    bool lastBeFind;
    [HideInInspector]
    public float fleeTimer;
    #endregion
    #region 轨道移动相关
    [SerializeField]
    Animator attackEffectAnima;
    #endregion

    #region holding
    [SerializeField]
    GameObject hold;
    #endregion

    [SerializeField]
    GameObject[] FBX;
    [HideInInspector]
    public float staSmokingTime;
    [HideInInspector]
    public GameObject findHumanSkin;
    HoldItme holdItme;
    ISwitch switchItem;
    /// <summary>
    /// One counter per BloodType value.
    /// </summary>
    [HideInInspector]
    public int[] smokingPosCount;//受吸部位相关

    #region 蚊子状态相关信息
    [HideInInspector]
    public bool inSmoking;
    [HideInInspector]
    public Quaternion hitRotate;
    [HideInInspector]
    public Vector3 hitPos;

    #endregion

    public GameObject DiePan;
    bool die;
    /// <summary>
    /// Starts true, and Cancel clears it, so the death panel and time freeze happen only until
    /// Cancel is called.
    /// </summary>
    bool dead = true;
    #region 交互类型

    [HideInInspector]
    public bool aim;
    bool findHuman;
    [HideInInspector]
    public bool findHoldItme;
    [HideInInspector]
    public bool findSwitchItem;
    #endregion

    private void Awake()
    {
        instance = this;
        playerCollider = GetComponent<CapsuleCollider>();
        lastChangeBackCameraPos = changeBackCameraPos;
        // Saved so every feeding exit can undo the camera pull-back.
        lastBackCameraPos = backCamera.transform.localPosition;
    }

    void Start()
    {
        staAttackTime = Time.time;
        playerController = GetComponent<PlayerController>();
        // One counter per BloodType value.
        smokingPosCount = new int[typeof(BloodType).GetEnumNames().Length];
        staSmokingTime = 0;
        inSmoking = false;
    }

    public void Cancel()
    {
        Debug.Log("cancel");
        DiePan.SetActive(false);
        dead = false;
        Time.timeScale = 1;
        GamePlayUIManager.instance.MainMenu();
        // Calls a Java method by name on the current Android activity through Unity's player
        // class.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ChaPing");
            }
        }
    }

    void Update()
    {
        // Checking hp first means the raycast, feeding and flee steps all stop while the death
        // panel is up.
        if (hp <= 0 && dead)
        {
            Time.timeScale = 0;
            DiePan.SetActive(true);
        }
        else
        {
            CheckMouthInSkin();

            InSmoking();
            if (inSmoking)
            {
                upCamera.gameObject.SetActive(true);
            }
            else
            {
                upCamera.gameObject.SetActive(false);
            }
            #region 逃跑
            if (!flee)
            {
                fleeTimer += Time.deltaTime;
                if (fleeTimer >= fleeTime)
                {
                    // Random.Range with ints excludes 11, so each countdown adds 1 to 10 seconds,
                    // e.g. 3 becomes 4 to 13.
                    fleeTime += Random.Range(1, 11);//下一次喷出间隔时间增加
                    fleeTimer = 0;
                    flee = true;
                    beFind = false;
                }
            }
            #endregion
        }
    }

    //换皮肤
    public void ChangeFBX(int fbxIndex)
    {
        // FBX entries must be in the same order as the child transforms, since the Animator is
        // taken from child fbxIndex.
        for (int i = 0; i < FBX.Length; i++)
        {
            FBX[i].SetActive(false);
        }
        FBX[fbxIndex].SetActive(true);
        playerController.animator = transform.GetChild(fbxIndex).gameObject.GetComponent<Animator>();
    }

    private void CheckMouthInSkin()//検查嘴与人体的碰撞是否有变化
    {
        RaycastHit hit = new RaycastHit();
        // aim is cleared every frame, but the find flags change only on a hit, so a miss leaves
        // them as they were.
        aim = false;
        if (Physics.Raycast(transform.position, transform.forward.normalized, out hit, 0.05f))
        {
            string hitTag = hit.collider.tag;
            GameObject hitObject = hit.collider.gameObject;
            if (hitTag == "Human" && hitObject.GetComponent<HumanSkin>() != null)
            {
                aim = true;
                findHuman = true;
                findHoldItme = false;
                findSwitchItem = false;
                findHumanSkin = hitObject;
            }
            else
            {
                // Any non-human hit clears the skin, which makes InSmoking end feeding in the same
                // frame.
                findHumanSkin = null;
            }
            //holding
            if (hitTag == "Hold")
            {
                holdItme = hitObject.GetComponent<HoldItme>();
                aim = true;
                findHoldItme = true;
                findHuman = false;
                findSwitchItem = false;
            }//开关
            else if (hitTag == "Switch")
            {
                switchItem = hitObject.GetComponent<ISwitch>();
                aim = true;
                findSwitchItem = true;
                findHuman = false;
                findHoldItme = false;
            }
        }
    }

    #region 攻击吸食hold
    public void Attack()
    {
        float timer = Time.time;
        // Cooldown example: with attackTime 1 and the last attack at 3.0 s, a call at 3.6 does
        // nothing and one at 4.0 attacks. The ray reaches 0.1, twice the interaction range.
        if (timer - staAttackTime >= attackTime)
        {
            staAttackTime = timer;
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(transform.position, transform.forward.normalized, out hit, 0.1f))
            {
                GameObject go = hit.collider.gameObject;
                if (hit.collider.tag == "Human" && go.GetComponent<HumanSkin>() != null)
                {
                    aim = true;
                    // The hit object's root must carry an IDestructibleObjects component.
                    go.transform.root.GetComponent<IDestructibleObjects>().BeAttack(attack);
                    attackEffectAnima.Play("AttackEffect", 0, 0);
                }
            }
        }
    }

    public void BeAttack(int attack)
    {
        if (!die)
        {
            hp -= attack;
            playerController.BeAttack();
            // In Task mode, taking damage interrupts feeding.
            if (GameManager.instance.gameMode == GameMode.Task)
            {
                if (inSmoking)
                {
                    StopSmoking();
                }
            }
        }
    }

    //被发现
    public void Found()
    {
        // Starts the flee countdown that Update runs.
        beFind = true;//被找到了
        flee = false;//离开
        fleeTimer = 0;
    }

    //回复
    public void Fill()
    {
        beFind = false;//发现结束
        flee = true;//不跑了
    }

    //攻击或者吸食
    public void OtherOperation()
    {
        // Battle mode always attacks; in other modes only hold and switch items are used here, and
        // feeding goes through Smoking.
        if (GameManager.instance.gameMode == GameMode.Battle)
        {
            Attack();
            return;
        }
        if (aim)
        {
            if (findHoldItme)
            {
                Holding();
                return;
            }
            if (findSwitchItem)
            {
                Switch();
                return;
            }
        }
    }

    //吸食
    public void Smoking()
    {
        // Called every frame while feeding. Each call lerps the step toward 0 by deltaTime and
        // moves the camera back by it, e.g. 0.25 at 0.02 s gives 0.245, then 0.240, until it drops
        // below 0.01.
        if (findHuman)
        {
            playerController.Smoking();
            inSmoking = true;
            if (changeBackCameraPos > 0.01f)
            {
                changeBackCameraPos = Mathf.Lerp(changeBackCameraPos, 0, Time.deltaTime);
                backCamera.transform.position += transform.forward * -1 * changeBackCameraPos;
            }
        }
    }

    private void Holding()
    {
        holdItme.Hold(hold);
    }

    private void Switch()
    {
        switchItem.Switch();
    }

    public void StopSmoking()
    {
        if (inSmoking)
        {
            // The camera is restored only when feeding was in progress.
            backCamera.transform.localPosition = lastBackCameraPos;
        }
        inSmoking = false;
        findHuman = false;
        playerController.StopSmoking();
        changeBackCameraPos = lastChangeBackCameraPos;
    }

    public void StopHolding()
    {
        findHoldItme = false;
        holdItme = null;
    }

    public void StopSwitch()
    {
        findSwitchItem = false;
        switchItem = null;
    }

    private void InSmoking()
    {
        if (findHumanSkin)
        {
            if (inSmoking)
            {
                HumanSkin humanSkin = findHumanSkin.GetComponent<HumanSkin>();
                if (humanSkin)
                {
                    // The skin's root must carry a Woman component for this lookup to succeed.
                    bool human = findHumanSkin.transform.root.GetComponent<Woman>().human;
                    staSmokingTime += Time.deltaTime;
                    // Every smokingTime seconds, in Task mode the skin's sub-task gets +1 and hp gets +5
                    // capped at maxHp, e.g. 98/100 becomes 100.
                    if (staSmokingTime > smokingTime)
                    {
                        // Reset so each interval gives a single reward.
                        staSmokingTime = 0;
                        //执行任务
                        if (GameManager.instance.gameMode == GameMode.Task)
                        {
                            TaskManager.instance.SetTasking(humanSkin.bloodType, 1);
                        }
                        hp += 5;
                        if (hp > maxHp)
                        {
                            hp = maxHp;
                        }
                        GamePlayUI gamePlayUI = GamePlayUIManager.instance.gamePlayUI.GetComponent<GamePlayUI>();
                        gamePlayUI.smokingOkAnima.Play("UISmokingOk");
                        gamePlayUI.hpAnima.Play("UIHpAdd");

                    }
                }
            }
            else
            {
                if (inSmoking)
                {
                    playerController.StopSmoking();
                    inSmoking = false;
                }
                findHumanSkin = null;
                // A skin that is found but not being fed on keeps the feeding timer at 0.
                staSmokingTime = 0;
            }
        }
        else
        {
            if (inSmoking)
            {
                playerController.StopSmoking();
                inSmoking = false;
                backCamera.transform.localPosition = lastBackCameraPos;
            }
            findHumanSkin = null;
            // With no skin in front, any feeding ends and the timer restarts from 0.
            staSmokingTime = 0;
        }
    }

    /// <summary>
    /// 置规
    /// </summary>
    public void Restry()
    {
        // Resets the whole rotation, yaw included.
        transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 吸附皮肤
    /// </summary>
    public void AdsorbentSkin()
    {
        // Marks feeding without starting the animation or moving the camera.
        if (findHumanSkin)
        {
            inSmoking = true;
        }
    }

    /// <summary>
    /// 停止吸附皮肤
    /// </summary>
    public void StopAdsorbentSkin()
    {
        inSmoking = false;
    }

    #endregion

    #region 碰撞
    private void OnCollisionExit(Collision collision)//离开皮肤
    {
        // Feeding ends only when a skin was found and the collider that separated is tagged Human.
        if (findHumanSkin != null)
        {
            if (collision.collider.tag == "Human")
            {
                findHumanSkin = null;
                aim = false;
                findHuman = false;
                if (inSmoking)
                {
                    backCamera.transform.localPosition = lastBackCameraPos;
                }
                inSmoking = false;
                playerController.StopSmoking();
                changeBackCameraPos = lastChangeBackCameraPos;
            }
        }
    }
    #endregion

    public void BeWave()
    {
        // The same reset as OnCollisionExit, without the tag or skin conditions.
        findHumanSkin = null;
        aim = false;
        findHuman = false;
        if (inSmoking)
        {
            backCamera.transform.localPosition = lastBackCameraPos;
        }
        inSmoking = false;
        playerController.StopSmoking();
        changeBackCameraPos = lastChangeBackCameraPos;
    }

}
