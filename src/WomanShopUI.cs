/*
 * Builds the clothing shop screen for a woman model, with one generated button per upper and lower
 * body sprite. Selecting a button previews that outfit on woman and saves it only if PlayerPrefs
 * marks it unlocked; otherwise the matching unlock button appears. That button's ad callback
 * unlocks and saves whichever item is currently previewed. Going back reverts a locked preview to
 * the saved selection, and in each button child 1 marks the selection while child 2 covers locked
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

public class WomanShopUI : MonoBehaviour
{
    public Button backButton;
    public Button unlockButton1;
    public Button unlockButton2;
    public RectTransform upperBody;
    public RectTransform lowerBody;
    public GameObject selectButtonPre;

    public GameObject woman;
    public Sprite[] uppperBodyImage;
    public Sprite[] lowerBodyImage;

    /// <summary>
    /// Index of the highlighted button in each list; the back, select and unlock handlers all read
    /// or update it.
    /// </summary>
    int currentUpBodySelect = 0;
    int currentDownBodySelect = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Item 0 of each list is always unlocked, and missing saved selections default to 0, so
        // the highlights set at the end of Start have an index to use.
        PlayerPrefs.SetInt("UnlockUpBodySkin" + 0, 1);
        PlayerPrefs.SetInt("UnlockDownBodySkin" + 0, 1);

        if (PlayerPrefs.GetInt("UpBodySkinSet", -1) == -1)
            PlayerPrefs.SetInt("UpBodySkinSet", 0);

        if (PlayerPrefs.GetInt("DownBodySkinSet", -1) == -1)
            PlayerPrefs.SetInt("DownBodySkinSet", 0);

        PlayerPrefs.Save();

        currentUpBodySelect = PlayerPrefs.GetInt("UpBodySkinSet");
        currentDownBodySelect = PlayerPrefs.GetInt("DownBodySkinSet");

        print(PlayerPrefs.GetInt("UpSkin"));

        GetComponent<Animator>().StartPlayback();

        unlockButton1.gameObject.SetActive(false);
        unlockButton2.gameObject.SetActive(false);

        // Leaving the shop with a locked item still previewed restores the saved selection on the
        // model and moves the highlight back to it.
        backButton.onClick.AddListener(() =>
        {
            unlockButton1.gameObject.SetActive(false);
            unlockButton2.gameObject.SetActive(false);
            MainMenuUIManager.instance.ShowWomanShop();
            ChangingClothes changingClothes = woman.GetComponent<ChangingClothes>();
            if (PlayerPrefs.GetInt("UnlockUpBodySkin" + changingClothes.clothesIndex, 0) == 0)
            {
                int newSelect = PlayerPrefs.GetInt("UpBodySkinSet");
                print(newSelect);
                changingClothes.SetClothes(newSelect);
                if (currentUpBodySelect >= 0)
                    upperBody.transform.GetChild(currentUpBodySelect).GetChild(1).gameObject.SetActive(false);

                if (newSelect >= 0)
                    upperBody.transform.GetChild(newSelect).GetChild(1).gameObject.SetActive(true);

                currentUpBodySelect = newSelect;
            }

            if (PlayerPrefs.GetInt("UnlockDownBodySkin" + changingClothes.trousersIndex, 0) == 0)
            {
                int newSelect = PlayerPrefs.GetInt("DownBodySkinSet");
                changingClothes.SetTrousers(newSelect);
                if (currentDownBodySelect >= 0)
                    lowerBody.transform.GetChild(currentDownBodySelect).GetChild(1).gameObject.SetActive(false);
                if (newSelect >= 0)
                    lowerBody.transform.GetChild(newSelect).GetChild(1).gameObject.SetActive(true);

                currentDownBodySelect = newSelect;
            }
        });

        unlockButton1.onClick.AddListener(UnlockUpBodySkin);
        unlockButton2.onClick.AddListener(UnlockDownBodySkin);

        // n is copied on each pass because the lambda would otherwise capture the shared loop
        // variable and see its final value, Length; the lock overlay can read i directly since it
        // is evaluated immediately.
        for (int i = 0; i < uppperBodyImage.Length; i++)
        {
            int n = i;
            Button upperBodyButton = AddButton(uppperBodyImage[i], upperBody);
            upperBodyButton.onClick.AddListener(() =>
            {
                SelectUpperBody(n);
            });
            upperBodyButton.transform.GetChild(2).gameObject.SetActive(PlayerPrefs.GetInt("UnlockUpBodySkin" + i, 0) != 1);
        }

        for (int i = 0; i < lowerBodyImage.Length; i++)
        {
            int n = i;
            Button lowerBodyButton = AddButton(lowerBodyImage[i], lowerBody);
            lowerBodyButton.onClick.AddListener(() =>
            {
                SelectLowerBody(n);
            });
            lowerBodyButton.transform.GetChild(2).gameObject.SetActive(PlayerPrefs.GetInt("UnlockDownBodySkin" + i, 0) != 1);
        }

        // The saved indices must be within the number of buttons created above.
        upperBody.transform.GetChild(PlayerPrefs.GetInt("UpBodySkinSet")).GetChild(1).gameObject.SetActive(true);
        lowerBody.transform.GetChild(PlayerPrefs.GetInt("DownBodySkinSet")).GetChild(1).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Instantiates the button prefab under the given list, resets its scale after reparenting, and
    /// sets child 0's Image to the sprite.
    /// </summary>
    Button AddButton(Sprite sprite,RectTransform father)
    {
        Button button = Instantiate(selectButtonPre).GetComponent<Button>();
        RectTransform rect = button.GetComponent<RectTransform>();
        rect.SetParent(father);
        rect.transform.localScale = Vector3.one;

        button.transform.GetChild(0).GetComponent<Image>().sprite = sprite;

        return button;
    }

    void SelectUpperBody(int newSelect)
    {
        // The selection is always previewed, but it is saved as UpBodySkinSet only when unlocked;
        // a locked one shows unlockButton1 instead. UpSkin is written either way.
        if (PlayerPrefs.GetInt("UnlockUpBodySkin" + newSelect, 0) == 1)
        {
            unlockButton1.gameObject.SetActive(false);
            // 保存
            PlayerPrefs.SetInt("UpBodySkinSet", newSelect);
            PlayerPrefs.Save();
        }
        else
            unlockButton1.gameObject.SetActive(true);

        if (currentUpBodySelect >= 0)
            upperBody.transform.GetChild(currentUpBodySelect).GetChild(1).gameObject.SetActive(false);

        upperBody.transform.GetChild(newSelect).GetChild(1).gameObject.SetActive(true);
        woman.GetComponent<ChangingClothes>().SetClothes(newSelect);
        currentUpBodySelect = newSelect;
        PlayerPrefs.SetInt("UpSkin", newSelect);
        woman.GetComponent<Mosaic>().OffMosaic();

        print("111");
        // After each selection, calls the Java method ChaPing on the current Unity Android
        // activity.
        using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("ChaPing");
            }
        }
    }

    void SelectLowerBody(int newSelect)
    {
        // Mirrors SelectUpperBody using DownBodySkinSet, unlockButton2 and DownSkin, but does not
        // turn off the mosaic.
        if (PlayerPrefs.GetInt("UnlockDownBodySkin" + newSelect, 0) == 1)
        {
            unlockButton2.gameObject.SetActive(false);
            // 保存
            PlayerPrefs.SetInt("DownBodySkinSet", newSelect);
            PlayerPrefs.Save();
        }
        else
            unlockButton2.gameObject.SetActive(true);

        if (currentDownBodySelect >= 0)
            lowerBody.transform.GetChild(currentDownBodySelect).GetChild(1).gameObject.SetActive(false);
        lowerBody.transform.GetChild(newSelect).GetChild(1).gameObject.SetActive(true);
        woman.GetComponent<ChangingClothes>().SetTrousers(newSelect);
        currentDownBodySelect = newSelect;
        PlayerPrefs.SetInt("DownSkin", newSelect);
        print("222");
        using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("ChaPing");
            }
        }
    }

    /// <summary>
    /// Requests an ad event; the unlock happens only in the callback.
    /// </summary>
    void UnlockUpBodySkin()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockUpBodySkin, UnlockUpBodySkinBack);
    }

    private void UnlockUpBodySkinBack()
    {
        // Unlocks currentUpBodySelect, the last previewed item rather than a fixed index, then
        // saves it as the selection and hides its lock overlay.
        PlayerPrefs.SetInt("UnlockUpBodySkin" + currentUpBodySelect, 1);
        PlayerPrefs.SetInt("UpBodySkinSet", currentUpBodySelect);
        PlayerPrefs.Save();
        upperBody.transform.GetChild(currentUpBodySelect).GetChild(2).gameObject.SetActive(false);
        unlockButton1.gameObject.SetActive(false);
        using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("BodySkin");
            }
        }
    }

    void UnlockDownBodySkin()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockDownBodySkin, UnlockDownBodySkinCallBack);
    }

    public void UnlockDownBodySkinCallBack()
    {
        // Does the same as the upper-body callback for the lower list, then calls BodySkin on the
        // activity.
        PlayerPrefs.SetInt("UnlockDownBodySkin" + currentDownBodySelect, 1);
        PlayerPrefs.SetInt("DownBodySkinSet", currentDownBodySelect);
        PlayerPrefs.Save();
        lowerBody.transform.GetChild(currentDownBodySelect).GetChild(2).gameObject.SetActive(false);
        unlockButton2.gameObject.SetActive(false);
        using (AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                currentActivity.Call("BodySkin");
            }
        }
    }
}
