/*
 * Wires the win screen's buttons. When level is 6 or the mode is Battle, Next is hidden and the
 * menu button is centred. GameManager has already incremented level by the time this panel becomes
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameWinUI : MonoBehaviour
{
    public Button mainMenuButton; //返回菜单
    public Button nextButton; //下一个关卡

    void Start()
    {
        mainMenuButton.onClick.AddListener(GamePlayUIManager.instance.MainMenu);
        nextButton.onClick.AddListener(GamePlayUIManager.instance.NextLevel);
        if (GameManager.instance.level == 6 || GameManager.instance.gameMode == GameMode.Battle)
        {
            nextButton.gameObject.SetActive(false);
            mainMenuButton.GetComponent<RectTransform>().localPosition=new Vector3(0,0,0);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
