using UnityEngine;
using UnityEngine.UI;
public class MainMenuUI : MonoBehaviour
{
    public Button[] startGameButton;
    public Button soundClickButton;
    public Button musicClickButton;
    public Button playerShopButton;
    public Button womanShopButton;
    public Button selectLevelButton;
    public Sprite[] soundImg;
    public Sprite[] musicImg;
    public GameObject unlockBattleModeButton;
    void Start()
    {
        startGameButton[0].onClick.AddListener(() => {

            var length = MainMenuUIManager.instance.selectLevelUI.GetComponent<SelectLevelUI>().selectButtons.Length;
            // This finds the first locked level and saves the one before it. For example, with
            // levels 0–2 unlocked and 3 locked, SelectLevel becomes 2. If level 0 is locked it
            // becomes -1. If all levels are unlocked, SelectLevel becomes the last level.
            PlayerPrefs.SetInt("SelectLevel", length - 1);
            for (int i = 0; i < length; i++)
            {
                if (PlayerPrefs.GetInt("UnlockLevel" + i, 0) == 0)
                {
                    i--;
                    PlayerPrefs.SetInt("SelectLevel", i);
                    break;
                }
            }

            MainMenuUIManager.instance.StartGame("TaskMode");
        });


        startGameButton[1].onClick.AddListener(() => {
            // Battle mode always starts from level 0.
            PlayerPrefs.SetInt("SelectLevel", 0);
            MainMenuUIManager.instance.StartGame("BattleMode");
        });
        soundClickButton.onClick.AddListener(MainMenuUIManager.instance.Sound);
        musicClickButton.onClick.AddListener(MainMenuUIManager.instance.Music);
        playerShopButton.onClick.AddListener(MainMenuUIManager.instance.ShowPlayerShop);
        womanShopButton.onClick.AddListener(MainMenuUIManager.instance.ShowWomanShop);
        selectLevelButton.onClick.AddListener(MainMenuUIManager.instance.SelectLevel);


    }


    void Update()
    {

    }
    //解锁战斗模式
    public void UnlockBattleMode()
    {
        // Save writes the flag to disk right away.
        PlayerPrefs.SetInt("UnlockBattleMode", 1);
        PlayerPrefs.Save();
    }
}
