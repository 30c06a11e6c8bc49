/*
 * Wires the lose screen's restart and main-menu buttons to GamePlayUIManager. Once the lose
 * panel's first animation layer has played through, it opens the recommend panel a single time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLoseUI : MonoBehaviour
{
    public Button restartButton; //重新开始
    public Button mainMenuButton; //返回菜单

    private bool rec = true;

    void Start()
    {
        restartButton.onClick.AddListener(GamePlayUIManager.instance.RestartGame);
        mainMenuButton.onClick.AddListener(GamePlayUIManager.instance.MainMenu);
    }

    // Update is called once per frame
    void Update()
    {
        if (rec)
        {
            // A normalizedTime above 1 means the current state has finished one full pass.
            // Clearing rec matters because Recommend toggles the panel, so a second call would
            // close it again.
            if (GamePlayUIManager.instance.gameLoseUI.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1f)
            {
                rec = false;
                GamePlayUIManager.instance.Recommend();
            }
        }
    }

    private void OnEnable()
    {
    }
}
