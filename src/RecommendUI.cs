using UnityEngine;
using UnityEngine.UI;

public static class RecommendState {
    public static bool goPlayerShop;
}
public class RecommendUI : MonoBehaviour
{
    public Button backButton;
    public Button goPlayerShopButton;
    // Start is called before the first frame update
    void Start()
    {
        // Binds to GamePlayUIManager.instance in Start, so that instance must exist by then.
        backButton.onClick.AddListener(GamePlayUIManager.instance.Recommend);
        goPlayerShopButton.onClick.AddListener(GamePlayUIManager.instance.GoPlayerShop);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
