/*
 * Runs one play session. It picks the level from saved prefs and counts down a 90-second limit
 * shown as mm:ss. On the first frame it applies the saved skins, and each frame it checks whether
 * the main task and every entry in taskings are done, then records a win. When time runs out it
 * freezes play with Time.timeScale 0 and shows TimePan, which Back or WatchAd dismiss, and Reborn
 * re-initialises the player after death. The static instance is set in Awake, so other scripts can
 * read it from their Start onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [HideInInspector] public static GameManager instance;
    public GameMode gameMode=GameMode.Task;

    [Header("游戏角色")]
    public GameObject player; //玩家
    public GameObject woman;//女人

    [Header("睡觉")]
    public Transform sleepPath; //睡觉路线
    [Header("去开浴室门")]
    public Transform toOpenShowerDoorPath; //去开浴室门路线
    [Header("去开风扇")]
    public Transform toOpenFanPath; //去开风扇路线
    [Header("去开灯")]
    public Transform toOpenLightPath; //去开灯路线
    [Header("关电视")]
    public Transform toCloseTVPath; //关电视路线
    [Header("进入浴室")]
    public Transform toBathPath; //进入浴室路线
    [Header("进入淋浴室")]
    public Transform toShowerPath; //进入淋浴室路线
    [Header("玩家浴室出生点")]
    public Transform bathRoomSpawn; //玩家出生点

    //那个关卡
    public int level = -1;
    private bool start = true;

    private TaskManager taskSystem;
    private bool gameWin = false; //游戏胜利
    private bool gameEnd = false; //游戏结束

    public PlayerAttr[] playerAttr;

    public GameObject DiePan;

    public Text mTimeText;
    private float mTime = 90f;
    private float mintervalTime = 1f;
    private bool back = true;

    public GameObject TimePan;

    void Awake()
    {
        instance = this;
        // A level of -1 left in the Inspector means the saved SelectLevel is used instead,
        // defaulting to 0.
        if (level == -1)
        {
            level = PlayerPrefs.GetInt("SelectLevel", 0);
        }
        // Resets GameEvent at scene load, before GamePlayUI starts popping events from it in
        // Update.
        GameEvent.Clear();
    }

    void Start()
    {
        taskSystem = TaskManager.instance;
    }


    public void Reborn()
    {
        // The saved PlayerSkinSet index selects which PlayerAttr re-initialises the player, so it
        // must be below playerAttr.Length.
        playerAttr[PlayerPrefs.GetInt("PlayerSkinSet", 0)].InitPlayer(instance.player);
        DiePan.SetActive(false);
        Time.timeScale = 1;
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo1.Call("LifeVideo");
            }
        }
    }


    /// <summary>
    /// Ticks mTime down in whole seconds. mintervalTime loses frame time until it reaches 0, then
    /// one second comes off and the label is redrawn; for example, 90 becomes 89 and shows 01:29.
    /// </summary>
    private void TimeCount()
    {
        mintervalTime -= Time.deltaTime;
        if (mintervalTime <= 0)
        {
            mintervalTime = 1f;
            mTime -= 1;
            mTimeText.text = string.Format("{0:D2}:{1:D2}", (int)mTime / 60, (int)mTime % 60);
        }
    }

    public void Back()
    {
        Debug.Log("Back");
        TimePan.SetActive(false);
        Time.timeScale = 1;
        // Clearing back stops Update from freezing time and re-showing TimePan every frame while
        // mTime stays at zero.
        back = false;
        mTimeText.gameObject.SetActive(false);
        GamePlayUIManager.instance.MainMenu();
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo1.Call("ChaPing");
            }
        }
    }

    public void WatchAd()
    {
        // Refilling the limit to 90 seconds makes Update resume counting instead of reopening
        // TimePan.
        mTime = 90;
        TimePan.SetActive(false);
        Time.timeScale = 1;
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo1.Call("TimeVideo");
            }
        }
    }

    void Update()
    {
        // While time remains and the game hasn't ended, count down. At zero, time is frozen and
        // TimePan shown every frame until Back clears back or WatchAd refills mTime.
        if (mTime > 0f && !gameEnd)
        {
            TimeCount();
        }
        else if (mTime <= 0f && back)
        {
            Time.timeScale = 0f;
            TimePan.SetActive(true);
        }

        // Runs only on the first Update, after the scene's Start calls, so TaskManager and the
        // other singletons are ready.
        if (start)
        {
            start = false;
            GamePlayUIManager.instance.ShowTaskUI();
            playerAttr[PlayerPrefs.GetInt("PlayerSkinSet", 0)].InitPlayer(instance.player);
            woman.GetComponent<ChangingClothes>().SetClothes(PlayerPrefs.GetInt("UpBodySkinSet", -1));
            woman.GetComponent<ChangingClothes>().SetTrousers(PlayerPrefs.GetInt("DownBodySkinSet", -1));
            // If the woman is left with clothesIndex -1, which is also the UpBodySkinSet default
            // passed above, the mosaic is turned on.
            if (woman.GetComponent<ChangingClothes>().clothesIndex == -1)
            {
                woman.GetComponent<Mosaic>().OpenMosaic();
            }
        }

        if (!gameEnd)
        {
            if (player.GetComponent<PlayerManager>().hp > 0)
            {
                // A win needs mainTaskOk plus every entry in taskings marked ok; the loop stops at
                // the first unfinished one.
                bool win = taskSystem.mainTaskOk;
                if (win)
                {
                    foreach (var i in taskSystem.taskings)
                    {
                        if (!i.ok)
                        {
                            win = false;
                            break;
                        }
                    }
                }
                if (win)
                {
                    gameEnd = true;
                    Debug.Log("游戏胜利");
                    // Advancing level unlocks and selects the next one. For example, finishing
                    // level 2 writes UnlockLevel3 = 1 and SelectLevel = 3, and gameEnd keeps this
                    // block from running again.
                    level++;
                    PlayerPrefs.SetInt("UnlockLevel" + level, 1);
                    PlayerPrefs.SetInt("SelectLevel", level);
                    PlayerPrefs.Save();
                    GamePlayUIManager.instance.GameWin();
                }
            }
        }
    }
}
