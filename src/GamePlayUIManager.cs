/*
 * Central switchboard for the gameplay screens. It toggles the play, pause, win, lose, task and
 * recommend panels and reloads scenes through loadSceneUI's AsyncLoadScene. It also stores the
 * music and sound flags in AudioManager and PlayerPrefs. Other UI scripts hook its methods onto
 * their buttons in Start, relying on instance being set in Awake. Time.timeScale goes back to 1
 * before each scene load and on resume, while pausing sets it to 0 only after the pause animation
 * ends, through a per-frame coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour
{
    [HideInInspector] public static GamePlayUIManager instance;

    public GameObject gamePlayUI;
    public GameObject gamePauseUI;
    public GameObject gameWinUI;
    public GameObject gameLoseUI;

    public GameObject loadSceneUI; //场景加载

    public GameObject gameTaskUI; //显示任务

    public GameObject recommendUI;

    [HideInInspector] public AudioSource audioSource; //场景音乐

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
    }

    public void Recommend()
    {
        // Toggles rather than shows, so each call flips the panel's active state.
        recommendUI.SetActive(!recommendUI.activeInHierarchy);
    }

    /// <summary>
    /// Reloads the mode's scene just like RestartGame. When the new GameManager's level is left at
    /// -1, it picks up the SelectLevel that was advanced on win.
    /// </summary>
    public void NextLevel()
    {
        LoadLevel();
        Debug.Log("222");
    }

    public void RestartGame()
    {
        LoadLevel();
    }

    void LoadLevel()
    {
        Time.timeScale = 1; //继续游戏
        loadSceneUI.SetActive(true);
        if (GameManager.instance.gameMode == GameMode.Battle)
        {
            loadSceneUI.GetComponent<AsyncLoadScene>().Load("BattleMode");
        }
        else
        {
            loadSceneUI.GetComponent<AsyncLoadScene>().Load("TaskMode");
        }
    }

    public void GamePlay()
    {
        Time.timeScale = 1; //继续游戏
        gamePauseUI.SetActive(false);
        gamePlayUI.SetActive(true);
    }

    /// <summary>
    /// Flips the music flag between 1 (on) and 0 (off) and pauses or resumes this scene's
    /// AudioSource. The new value indexes musicImg, so musicImg needs at least two sprites, and any
    /// stored value other than 1 becomes 1.
    /// </summary>
    public void Music()
    {
        int music = AudioManager.instance.music;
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
        GamePauseUI ui = gamePauseUI.GetComponent<GamePauseUI>();
        ui.musicClickButton.image.sprite = ui.musicImg[music];
    }

    /// <summary>
    /// Works like Music for sound effects but touches no AudioSource; the new 0 or 1 indexes
    /// soundImg.
    /// </summary>
    public void Sound()
    {
        int sound = AudioManager.instance.sound;
        if (sound == 1)
        {
            sound = 0;
        }
        else
        {
            sound = 1;
        }

        AudioManager.instance.sound = sound;
        PlayerPrefs.SetInt("Sound", sound);
        GamePauseUI ui = gamePauseUI.GetComponent<GamePauseUI>();
        ui.soundClickButton.image.sprite = ui.soundImg[sound];
    }

    public void SetCameraSpeed(float value)
    {
        GamePlayUI gpui = gamePlayUI.GetComponent<GamePlayUI>();
        MobileVisionInput mvi = gpui.mobileVisionInput;
        // For example, a saved base xSpeed of 3 with slider 0.5 gives 3 + 0.5 × 2 = 4; GamePauseUI
        // calls this every frame.
        mvi.xSpeed = gpui.lastMobileXSpeed + value * 2;
        mvi.ySpeed = gpui.lastMobileYSpeed + value * 2;
    }

    /// <summary>
    /// Shows the pause panel and starts UIPauseUI; time is frozen later by the coroutine below,
    /// once that animation has completed.
    /// </summary>
    public void GamePause()
    {
        AndroidTool.single.InterstitialAd();
        gamePauseUI.SetActive(true);
        gamePlayUI.SetActive(false);
        
        Animator animator = gamePauseUI.GetComponent<Animator>();
        animator.Play("UIPauseUI");
        StartCoroutine(WaitPauseUIAnimaPlay(animator));
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo1.Call("ChaPing");
            }
        }
    }

    IEnumerator WaitPauseUIAnimaPlay(Animator animator)
    {
        bool wait = true;
        // Polls once per frame until the state is UIPauseUI and past its end. The do-while ends
        // each pass with a yield, so timeScale never drops to 0 on the frame GamePause runs.
        do
        {
            AnimatorStateInfo ani = animator.GetCurrentAnimatorStateInfo(0);
            if (ani.IsName("UIPauseUI") && ani.normalizedTime > 1)
            {
                wait = false;
            }
            else
            {
                wait = true;
            }

            yield return null;
        } while (wait);

        Time.timeScale = 0; //暂停游戏
    }


    public void MainMenu()
    {
        Time.timeScale = 1; //继续游戏
        loadSceneUI.SetActive(true);
        loadSceneUI.GetComponent<AsyncLoadScene>().Load("MainMenu");
    }

    public void ShowTaskUI()
    {
        
        // Acts as a toggle based on the animator state. If UIShowTaskUI has already finished, the
        // clip plays backwards from its end (speed -1, time 1) and the HUD returns; otherwise it
        // plays forward from 0 and the HUD is hidden.
        Animator animator = gameTaskUI.GetComponent<Animator>();
        //如果是显示状态
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("UIShowTaskUI") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
        {
            gamePlayUI.SetActive(true);
            animator.speed = -1;
            animator.Play("UIShowTaskUI", 0, 1);
        }
        else
        {
            gamePlayUI.SetActive(false);
            animator.speed = 1;
            animator.Play("UIShowTaskUI", 0, 0);
        }
    }

    public void GoPlayerShop()
    {
        MainMenu();
        // Sets RecommendState.goPlayerShop right after the main-menu load has been started.
        RecommendState.goPlayerShop = true;
    }

    /// <summary>
    /// Called by GameManager after the win is saved; it swaps the HUD for the win panel and plays
    /// GameWin on this scene's AudioSource.
    /// </summary>
    public void GameWin()
    {
        gamePlayUI.SetActive(false);
        gameWinUI.SetActive(true);
        AudioManager.instance.PlayMusic(audioSource, "GameWin");
        using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo1.Call("ChaPing");
            }
        }
    }

    /// <summary>
    /// Swaps the HUD for the lose panel, whose GameLoseUI then opens the recommend panel after its
    /// animation.
    /// </summary>
    public void GameLose()
    {
        AndroidTool.single.InterstitialAd();
        Debug.Log("死亡");
        gamePlayUI.SetActive(false);
        gameLoseUI.SetActive(true);
        AudioManager.instance.PlayMusic(audioSource, "GameLose");
    }

    public void GameWinContinue()
    {
        gameWinUI.SetActive(false);
        MainMenu();
    }

    public void GameLoseContinue()
    {
        gameLoseUI.SetActive(false);
        MainMenu();
    }
}
