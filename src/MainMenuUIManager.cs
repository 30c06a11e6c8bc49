/*
 * Runs the main menu as a singleton that other menu scripts call into. Start loops the background
 * music. StartGame stores the scene name, asks the Android side for app configs on the first run,
 * and then hides the panels and loads the scene asynchronously. Music and Sound flip 0/1 flags,
 * save them to PlayerPrefs and swap the button sprite. The level select and shop buttons play
 * their panel and camera animations forwards to open and backwards to close, and each open also
 * calls the activity's ChaPing method. Update opens the player shop when RecommendState requests
 * it.
 */
using System.Collections;
using UnityEngine;

public class MainMenuUIManager : MonoBehaviour
{
    [HideInInspector]
    public static MainMenuUIManager instance;
    public GameObject mainMenuUI;
    public GameObject womanShopUI;
    public GameObject playerShopUI;
    public GameObject loadSceneUI;
    public GameObject selectLevelUI;
    public GameObject unlockLevelUI;
    private Animator animator;
    private AudioSource audioSource;
    private string sceneName = "";
    private void Awake()
    {
        // Any later instance overwrites the static reference.
        instance = this;
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.loop = true;
        // Uses this object's AudioSource, which Music later pauses and resumes.
        AudioManager.instance.PlayMusic(audioSource, "BGM");


        Camera.main.GetComponent<Animator>().StartPlayback();
        mainMenuUI.GetComponent<Animator>().StartPlayback();



        
    }
    //开始游戏
    public void StartGame(string _sceneName)
    {
        // Kept in a field because the AppconfigsBack callback takes no arguments and
        // AdendStartGame reads it.
        sceneName = _sceneName;

        // GetInt returns 0 for a missing key, so a fresh install takes the config path once.
        if(PlayerPrefs.GetInt(AppConfig.firstPlay) == 0)
        {
            AndroidTool.single.CallAdEvent(AndroidToolEnum.Appconfigs, AppconfigsBack);
        }
        else
        {
            AdendStartGame();
        }
    }

    private void AppconfigsBack()
    {
        // Marking firstPlay before loading means later starts skip the Android call.
        PlayerPrefs.SetInt(AppConfig.firstPlay, 1);
        AdendStartGame();
    }

    public void AdendStartGame()
    {
        // The menu panels are hidden before the load screen shows and starts the async load.
        mainMenuUI.SetActive(false);
        playerShopUI.SetActive(false);
        womanShopUI.SetActive(false);
        selectLevelUI.SetActive(false);
        loadSceneUI.SetActive(true);
        loadSceneUI.GetComponent<AsyncLoadScene>().Load(sceneName);
    }

    void Update()
    {

        if (RecommendState.goPlayerShop)
        {
            // The flag is cleared before the call, so one request opens the shop once.
            RecommendState.goPlayerShop = false;
            ShowPlayerShop();
        }

    }
    //音乐按钮
    public void Music()
    {
        var button = mainMenuUI.GetComponent<MainMenuUI>();
        var music = AudioManager.instance.music;
        // 1 means playing, so pressing it while 1 pauses the music and saves 0.
        if (music == 1)
        {
            music = 0;
            audioSource.Pause();
        }
        else
        {
            music = 1;
            audioSource.UnPause();
        }
        AudioManager.instance.music = music;
        PlayerPrefs.SetInt("Music", music);

        // The flag is also the sprite index, so musicImg needs entries at 0 and 1.
        button.musicClickButton.image.sprite = button.musicImg[music];
    }
    //声音按钮
    public void Sound()
    {
        var button = mainMenuUI.GetComponent<MainMenuUI>();
        var sound = AudioManager.instance.sound;
        if (sound == 1)
        {
            // Only the flag and sprite change here; no audio is stopped.
            sound = 0;

        }
        else
        {
            sound = 1;
        }
        AudioManager.instance.sound = sound;
        PlayerPrefs.SetInt("Sound", sound);

        button.soundClickButton.image.sprite = button.soundImg[sound];
    }

    //选择关卡
    public void SelectLevel()
    {
        var mainMenuAnima = mainMenuUI.GetComponent<Animator>();
        var selectLevelAnima = selectLevelUI.GetComponent<Animator>();

        // normalizedTime above 1 means the open animation finished, so this press closes the panel
        // by playing it backwards from the end.
        if (mainMenuAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {

            mainMenuAnima.speed = -1f;
            selectLevelAnima.speed = -1f;
            mainMenuAnima.Play("UIShowWomanShop", 0, 1);
            selectLevelAnima.Play("UIShowSelectLevel", 0, 1);
            return;
        }
        else
        {
            mainMenuAnima.speed = 1f;
            selectLevelAnima.speed = 1f;
            mainMenuAnima.Play("UIShowWomanShop", 0, 0);
            selectLevelAnima.Play("UIShowSelectLevel", 0, 0);
        }

        // The using blocks release the Java references after the call; the close path returns
        // earlier and does not reach it.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("ChaPing");
            }
        }
    }

    public void UnlockLevel()
    {
        // Flips the unlock panel on or off each time it is called.
        unlockLevelUI.SetActive(!unlockLevelUI.activeInHierarchy);
    }


    //浏览女人界面
    public void ShowWomanShop()
    {
        var cameraAnima = Camera.main.GetComponent<Animator>();
        var mainMenuAnima = mainMenuUI.GetComponent<Animator>();
        var womanShopAnima = womanShopUI.GetComponent<Animator>();

        // The camera animator decides the direction, and the menu and shop animators follow it, so
        // all three move together.
        if (cameraAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            cameraAnima.speed = -1f;
            mainMenuAnima.speed = -1f;
            womanShopAnima.speed = -1f;
            mainMenuAnima.Play("UIShowWomanShop", 0, 1);
            cameraAnima.Play("CameraShowWomanShop", 0, 1);
            womanShopAnima.Play("UIWomanShop", 0, 1);
            return;
        }
        else
        {
            cameraAnima.speed = 1f;
            mainMenuAnima.speed = 1f;
            womanShopAnima.speed = 1f;
            mainMenuAnima.Play("UIShowWomanShop", 0, 0);
            cameraAnima.Play("CameraShowWomanShop", 0, 0);
            womanShopAnima.Play("UIWomanShop", 0, 0);
        }

        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("ChaPing");
            }
        }
    }

    //进入玩家商店界面
    public void ShowPlayerShop()
    {
        var cameraAnima = Camera.main.GetComponent<Animator>();
        var mainMenuAnima = mainMenuUI.GetComponent<Animator>();
        var playerShopAnima = playerShopUI.GetComponent<Animator>();

        // The direction follows the same open or close rule as ShowWomanShop, with the player shop
        // clips in place of the woman shop ones.
        if (cameraAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            cameraAnima.speed = -1f;
            mainMenuAnima.speed = -1f;
            playerShopAnima.speed = -1f;
            mainMenuAnima.Play("UIShowWomanShop", 0, 1);
            cameraAnima.Play("CameraShowPlayerShop", 0, 1);
            playerShopAnima.Play("UIShowPlayerShop", 0, 1);
            return;
        }
        else
        {
            cameraAnima.speed = 1f;
            mainMenuAnima.speed = 1f;
            playerShopAnima.speed = 1f;
            mainMenuAnima.Play("UIShowWomanShop", 0, 0);
            cameraAnima.Play("CameraShowPlayerShop", 0, 0);
            playerShopAnima.Play("UIShowPlayerShop", 0, 0);
        }

        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("ChaPing");
            }
        }
    }

    private IEnumerator WaitUITranstion(System.Action action)
    {
        bool wait = true;
        // The do-while yields at least one frame before it checks again and then calls action.
        do
        {
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                wait = false;
            }
            yield return null;
        } while (wait);
        action();
    }
}
