/*
 * Character-select screen. It cycles index through playerFBX with wrap-around, showing one model,
 * its PlayerAttr bars and its name, and sets the select button to use, unlock, or in-use with no
 * action. Unlock state and the chosen skin persist in PlayerPrefs under "UnlockPlayerSkin" plus
 * index and "PlayerSkinSet". Skin 0 is marked unlocked on every Start. playerAttr is read with the
 * same index as playerFBX, so it needs at least as many entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShopUI : MonoBehaviour
{
    public Button backButton;
    public Button befromButton;
    public Button nextButton;
    public Button selectButton;
    public Sprite selectImg;
    public Sprite unlockImg;
    public Sprite useImg;
    
    public GameObject[] playerFBX;
    int index;
    Animator animator;
    public float maxHp;
    public float attack;
    public float speed;
    public float smokingTime;
    public Text userName;
    public Image[] playerAttrSlider;
    public PlayerAttr[] playerAttr;
    // Start is called before the first frame update
    void Start()
    {
        backButton.onClick.AddListener(MainMenuUIManager.instance.ShowPlayerShop);
        befromButton.onClick.AddListener(Previous);
        nextButton.onClick.AddListener(Next);
        animator = GetComponent<Animator>();
        animator.StartPlayback();
        // Skin 0 is always unlocked, so the default choice is usable.
        PlayerPrefs.SetInt("UnlockPlayerSkin" + 0, 1);
        PlayerPrefs.Save();
        index =PlayerPrefs.GetInt("PlayerSkinSet",0);
        UpdateSkin(index);
        UpdateButton();

        UpdateAttr();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Next()
    {
        index++;
        // Wraps around, e.g. with 3 models index 2 goes to 3 and then to 0.
        if (index==playerFBX.Length)
        {
            index = 0;
        }
        UpdateButton();
        UpdateAttr();
        UpdateSkin(index);
    }

    private void Previous()
    {
        index--;
        if (index==-1)
        {
            index = playerFBX.Length-1;
        }
        UpdateButton();
        UpdateAttr();
        UpdateSkin(index);
    }

    private void UpdateButton()
    {
        // Order matters: the in-use check runs last, so it overrides the sprite and leaves the
        // button with no listener.
        if (PlayerPrefs.GetInt("UnlockPlayerSkin"+index,0)==1)
        {
            selectButton.image.sprite = selectImg;
            selectButton.onClick.RemoveAllListeners();
            selectButton.onClick.AddListener(Use);
        }
        else
        {
            selectButton.image.sprite = unlockImg;
            selectButton.onClick.RemoveAllListeners();
            selectButton.onClick.AddListener(Unlock);
        }
        if (index==PlayerPrefs.GetInt("PlayerSkinSet", 0))
        {
            selectButton.image.sprite = useImg;
            selectButton.onClick.RemoveAllListeners();
        }
    }

    private void UpdateAttr()
    {
        PlayerAttr attr = playerAttr[index];
        // The public fields act as bar maxima, e.g. attr.maxHp 100 over maxHp 200 fills half;
        // smokingTime is the shortest feed, so a quicker skin fills more.
        playerAttrSlider[0].fillAmount = attr.maxHp / maxHp;
        playerAttrSlider[1].fillAmount = attr.attack / attack;
        playerAttrSlider[2].fillAmount = attr.speed / speed;
        playerAttrSlider[3].fillAmount = smokingTime / attr.smokingTime;
        userName.text = attr.name;
    }

    private void UpdateSkin(int index)
    {
        for (int i = 0; i < playerFBX.Length; i++)
        {
            playerFBX[i].SetActive(false);
        }

        playerFBX[index].SetActive(true);
    }

    private void Use()
    {
        PlayerPrefs.SetInt("PlayerSkinSet", index);
        PlayerPrefs.Save();
        UpdateButton();
    }

    private void Unlock()
    {
        // Unlocking happens only in UnlockCallBack, which is passed as the callback here.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockPlayerSkin, UnlockCallBack);
    }

    public void UnlockCallBack()
    {
        PlayerPrefs.SetInt("UnlockPlayerSkin", index);
        // Use below saves this key together with the new selection.
        PlayerPrefs.SetInt("UnlockPlayerSkin" + index, 1);
        Use();
        // Calls a Java method by name on the current Android activity through Unity's player
        // class.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("PlayerSkin");
            }
        }
    }
}
