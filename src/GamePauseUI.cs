/*
 * Pause-menu panel whose buttons only forward to GamePlayUIManager: main menu, restart, music and
 * sound toggles, and close, which resumes play. The camera-speed slider is applied every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePauseUI : MonoBehaviour
{
    public Button mainMenuButton; //主菜单按钮
    public Button restartButton; //重启按钮

    public Button musicClickButton;
    public Button soundClickButton;

    public Slider cameraSpeedSlider;

    public Button closeButton;

    public Sprite[] musicImg; //音乐图片

    public Sprite[] soundImg; //声音图片

    void Awake()
    {
    }

    void Start()
    {
        mainMenuButton.onClick.AddListener(GamePlayUIManager.instance.MainMenu);
        restartButton.onClick.AddListener(GamePlayUIManager.instance.RestartGame);

        musicClickButton.onClick.AddListener(GamePlayUIManager.instance.Music);
        soundClickButton.onClick.AddListener(GamePlayUIManager.instance.Sound);

        closeButton.onClick.AddListener(GamePlayUIManager.instance.GamePlay);
    }

    // Update is called once per frame
    void Update()
    {
        // The slider value is added, times 2, to the look speeds GamePlayUI saved at its Start. A
        // value of 0 therefore restores the original speeds.
        GamePlayUIManager.instance.SetCameraSpeed(cameraSpeedSlider.value);
    }
}
