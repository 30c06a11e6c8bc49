/*
 * Unlock dialog whose back button calls MainMenuUIManager.UnlockLevel. Its unlock button requests
 * an AndroidTool ad event. When that event's callback runs, the level last clicked on the select
 * screen is marked unlocked, and then UnlockLevel is called on the Android activity.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnlockLevelUI : MonoBehaviour
{
    public Button backButton;

    public Button unlockButton;

    // Start is called before the first frame update
    void Start()
    {
        backButton.onClick.AddListener(MainMenuUIManager.instance.UnlockLevel);
        unlockButton.onClick.AddListener(UnlockLevel);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void UnlockLevel()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockLevel, UnlockLevelBack);
    }

    void UnlockLevelBack()
    {
        // Relies on SelectLevelUI.selectLevelIndex, which was set when the locked level's button
        // was clicked.
        MainMenuUIManager.instance.selectLevelUI.GetComponent<SelectLevelUI>().UnlockLevelCallBack();
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //通过UnityPlayer的类来获取其中的静态变量，在UnityPlayer里面已经有currentActivity
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("UnlockLevel");
            }
        }
    }
}
