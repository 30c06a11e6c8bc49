/*
 * Task panel that, on its first Update, creates one toggle row per TaskManager side task and shows
 * the main-task tip. From then on, otherTaskToggle[i] corresponds to taskings[i] by index. Every
 * Update refreshes each row's progress text and completion look, and ticks the main toggle once
 * the main task is done. The tip button shows the level's hint once it is unlocked. Until then, it
 * requests an AndroidTool ad event, whose callback sets the unlock flag and notifies the Android
 * activity.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TaskUI : MonoBehaviour
{
    public Toggle mainTaskToggle;

    public Text mainTaskTipText;

    public Button closeButton;

    public Button tipButton;

    public RectTransform otherTaskContent;

    private List<GameObject> otherTaskToggle;

    private List<Text> otherTaskText;

    public GameObject otherTaskPre;

    /// <summary>
    /// True only until the first Update, which builds the rows once.
    /// </summary>
    private bool start = true;

    private TaskManager.Tasking[] taskings;

    private IMainTask mainTask;

    public GameObject tip;

    public Text tipText;

    public TipText asset;

    [HideInInspector]
    public bool unlockCurrentLevelTip;

    // Start is called before the first frame update
    void Start()
    {
        Animator animator = GetComponent<Animator>();
        animator.StartPlayback();
        if (tipButton) tipButton.onClick.AddListener(ShowTip);
        closeButton.onClick.AddListener(GamePlayUIManager.instance.ShowTaskUI);
        // Cleared on every Start, so the hint must be unlocked again each time this panel starts.
        unlockCurrentLevelTip = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            start = false;
            otherTaskToggle = new List<GameObject>();
            taskings = TaskManager.instance.taskings;
            foreach (TaskManager.Tasking tasking in taskings)
            {
                GameObject obj = Instantiate(otherTaskPre);
                obj.GetComponent<RectTransform>().SetParent(otherTaskContent);
                obj.GetComponent<RectTransform>().localScale = Vector3.one;
                Toggle toggle = obj.GetComponent<Toggle>();
                toggle.isOn = false;
                // The prefab layout is assumed: child 1 holds the label Text, its child 0 a
                // TMP_Text for progress, and child 2 is shown on completion.
                obj.transform.GetChild(1).GetComponent<Text>().text = tasking.task.taskTip;
                otherTaskToggle.Add(obj);
            }
            mainTask = TaskManager.instance.mainTask;
            mainTaskTipText.text = mainTask.taskTips;
        }

        for (int i = 0; i < taskings.Length; i++)
        {
            TaskManager.Tasking tasking = taskings[i];
            GameObject infoObj = otherTaskToggle[i];
            if (tasking.ok)
            {
                infoObj.GetComponent<Toggle>().isOn = true;
                infoObj.transform.GetChild(2).gameObject.SetActive(true);
                Text text = infoObj.transform.GetChild(1).GetComponent<Text>();
                Color color = text.color;
                // Alpha 0.5019608 equals 128/255, so finished rows are drawn about half
                // transparent.
                text.color = new Color(color.r, color.g, color.b, 0.5019608f);
                // Once done, the row shows the goal on both sides. Example: a goal of 5 reads
                // "(5/5)" even if count went past it.
                infoObj.transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text = 
                    $"<#FF6D83>(</color><#6DC2FF>{tasking.task.count}</color><#FF6D83>/{tasking.task.count})</color>";
            }
            else
            {
                // Example: a count of 2 toward a goal of 5 shows "(2/5)", with rich-text color
                // tags around each part.
                infoObj.transform.GetChild(1).GetChild(0).GetComponent<TMP_Text>().text =
                    $"<#FF6D83>(</color><#6DC2FF>{tasking.count}</color><#FF6D83>/{tasking.task.count})</color>";
            }
        }

        // This code only ever turns the main toggle on, never off.
        if (!mainTaskToggle.isOn)
        {
            if(mainTask.ok)
            {
                mainTaskToggle.isOn = mainTask.ok;
            }
        }
    }

    public void ShowTip()
    {
        if (unlockCurrentLevelTip)
        {
            // Each press flips the tip's visibility. Literal backslash-n sequences in the stored
            // hint become real line breaks.
            tip.SetActive(!tip.activeInHierarchy);
            tipText.text = asset.levelMainTaskTip[GameManager.instance.level].Replace("\\n","\n");
        }
        else
        {
            // Until the flag is set, a press requests the unlock event instead of showing the
            // hint.
            AndroidTool.single.CallAdEvent(AndroidToolEnum.UnlockMainTaskTip, UnlockMainTaskTipBack);
        }
    }

    void UnlockMainTaskTipBack()
    {
        // Sets the flag on the panel that GamePlayUIManager holds as gameTaskUI, which is not
        // necessarily this instance.
        GamePlayUIManager.instance.gameTaskUI.GetComponent<TaskUI>().unlockCurrentLevelTip = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            //通过UnityPlayer的类来获取其中的静态变量，在UnityPlayer里面已经有currentActivity
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Reaches the Android activity through UnityPlayer.currentActivity, so this only
                // works in an Android player.
                jo.Call("UnlockTip");
            }
        }
    }
}
