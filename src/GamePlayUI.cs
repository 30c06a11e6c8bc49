/*
 * Drives the in-game HUD each frame from PlayerManager's state. This covers the health bar with
 * its hit or found animations, the smoking bar and upper camera view, queued GameEvent tips, the
 * flee timer, and, in Battle mode, the woman's health. In Task mode it also turns holding the
 * smoking button into Smoking or StopSmoking calls, but only once the aim animation has finished.
 * Start caches PlayerManager.instance and the initial look speeds, which
 * GamePlayUIManager.SetCameraSpeed later adds to.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUI : MonoBehaviour
{
    public Button smokingButton; //烟雾按钮
    public Button pauseButton; //暂停按钮
    public Button taskButton; //显示任务按钮

    public Image hpImg; //血量动画
    public Animator hpAnima; //血量动画

    public GameObject smoking; //抽烟时间条
    public Animator smokingOkAnima; //抽烟时间动画

    public Animator aimAnima; //瞄准射击动画

    public Animator tipsAnima; //事件提示转换数值
    public Text tipsText; //事件提示文本

    public GameObject timer; //发现时间动画

    public GameObject upCameraRaw;

    public MobileVisionInput mobileVisionInput;
    [HideInInspector] public float lastMobileXSpeed;
    [HideInInspector] public float lastMobileYSpeed;

    public Image womanHp;

    private bool showTips = false; //显示事件提示
    private int lastHp;

    private AudioSource audioSource;
    private PlayerManager playerManager;

    void Start()
    {
        playerManager = PlayerManager.instance;

        pauseButton.onClick.AddListener(GamePlayUIManager.instance.GamePause);
        taskButton.onClick.AddListener(GamePlayUIManager.instance.ShowTaskUI);

        smokingButton.onClick.AddListener(playerManager.OtherOperation);

        tipsAnima.gameObject.SetActive(false);

        lastHp = playerManager.hp;

        audioSource = GetComponent<AudioSource>();

        // These are the base look speeds; SetCameraSpeed adds the pause-menu slider to them rather
        // than to the current values, so repeated calls don't compound.
        lastMobileXSpeed = mobileVisionInput.xSpeed;
        lastMobileYSpeed = mobileVisionInput.ySpeed;
    }

    public void TaskClick()
    {
        Debug.Log("showAd");
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo1.Call("ChaPing");
            }
        }
    }

    void Update()
    {
        UpdateButton();
        UpdateHp();
        UpdateTips();
        UpdateSmokingSlider();
        UpdateUpCameraRaw();

        if (GameManager.instance.gameMode == GameMode.Battle)
        {
            UpdateWomanHp();
        }
    }

    //更新按钮
    void UpdateButton()
    {
        if (GameManager.instance.gameMode == GameMode.Task)
        {
            // The smoking button works only while Aim is set and the aim state has played through
            // (normalizedTime at least 1). Otherwise smoking, holding and switching are all
            // stopped every frame.
            if (aimAnima.GetBool("Aim") && aimAnima.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                if (smokingButton.GetComponent<OnButtonPressed>().isDown)
                {
                    playerManager.Smoking();
                }
                else
                {
                    playerManager.StopSmoking();
                }
            }
            else
            {
                playerManager.StopSmoking();
                playerManager.StopHolding();
                playerManager.StopSwitch();
            }
        }
    }

    //更新血量
    void UpdateHp()
    {
        // The float cast avoids integer division; for example, hp 30 of maxHp 100 gives 0.3 rather
        // than 0.
        hpImg.fillAmount = (float)playerManager.hp / playerManager.maxHp; //填充血量条
        if (lastHp <= 0)
        {
            lastHp = playerManager.hp;
        }

        // Only a drop in hp since the last frame plays UIHpBeAttack; a rise just updates lastHp.
        if (lastHp > playerManager.hp)
        {
            lastHp = playerManager.hp;
            hpAnima.Play("UIHpBeAttack");
        }
        else if (lastHp < playerManager.hp)
        {
            lastHp = playerManager.hp;
        }

        AnimatorStateInfo ani = hpAnima.GetCurrentAnimatorStateInfo(0);
        // The found animation starts only when neither it nor the hit animation is playing, so a
        // hit isn't cut off and the found clip isn't restarted every frame.
        if (playerManager.beFind && !ani.IsName("UIHpBeFind") && !ani.IsName("UIHpBeAttack"))
        {
            hpAnima.Play("UIHpBeFind");
        }
    }

    //更新抽烟计时器
    void UpdateSmokingSlider()
    {
        if (playerManager.inSmoking)
        {
            smoking.SetActive(true);
            // The fill is the ratio staSmokingTime / smokingTime, drawn on the first child's
            // Image.
            smoking.transform.GetChild(0).GetComponent<Image>().fillAmount= playerManager.staSmokingTime / playerManager.smokingTime;
        }
        else
        {
            smoking.SetActive(false);
        }

    }


    //更新事件提示
    void UpdateTips()
    {
        // UpdateButton runs earlier in Update, so it reads the Aim value set here on the previous
        // frame.
        aimAnima.SetBool("Aim", playerManager.aim);

        if (!showTips)
        {
            // One tip shows at a time. A new event is popped only when no tip is showing, and
            // showTips clears once UIShowTips has played past its end.
            if (GameEvent.count > 0)
            {
                GameEvent.Event et = GameEvent.PopEvent();
                if (et != null)
                {
                    showTips = true;
                    tipsAnima.gameObject.SetActive(true);
                    tipsAnima.Play("UIShowTips", 0, 0);
                    tipsText.text = et.context;
                }
                // The ChaPing call to the Android activity runs whenever count was positive, even
                // if PopEvent returned null.
                Debug.Log("tips");
                using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo1.Call("ChaPing");
                    }
                }
            }
        }
        else
        {
            if (tipsAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
            {
                showTips = false;
            }
        }
        // Hides the tip panel once its animation has finished; this check runs whatever showTips
        // is.
        if (tipsAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            tipsAnima.gameObject.SetActive(false);
        }


        if (playerManager.beFind)
        {
            timer.SetActive(true);
            timer.GetComponent<Animator>().Play("UITimer");
            // Shows the remaining flee time as a fraction; for example, fleeTime 10 and fleeTimer
            // 4 gives 0.6, so the bar empties as fleeTimer grows.
            timer.transform.GetChild(0).GetComponent<Image>().fillAmount =
                (playerManager.fleeTime - playerManager.fleeTimer) / playerManager.fleeTime;
        }
        else
        {
            timer.SetActive(false);
        }
    }

    //更新上部分相机
    void UpdateUpCameraRaw()
    {
        // The upper camera view is active only while playerManager.inSmoking is true.
        upCameraRaw.SetActive(playerManager.inSmoking);
    }

    void UpdateWomanHp()
    {
        // The Woman component is fetched each frame, and the float cast keeps the ratio
        // fractional.
        Woman woman = GameManager.instance.woman.GetComponent<Woman>();
        womanHp.fillAmount = (float)woman.hp / woman.maxHp;
    }
}
