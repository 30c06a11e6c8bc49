/*
 * Level-select screen that keeps unlock state in PlayerPrefs keys "UnlockLevel"+index, where 1
 * means unlocked. Each button's second child is shown while its level is locked. A click either
 * starts the level or opens the unlock flow. The clicked index is kept in selectLevelIndex, so
 * UnlockLevelCallBack, called later once unlocking succeeds, knows which key to set and which
 * button to update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectLevelUI : MonoBehaviour
{
    public Button backButton;

    public Button[] selectButtons;

    private int selectLevelIndex;

    // Start is called before the first frame update
    void Start()
    {
        // Level 0 is always unlocked, so the key "UnlockLevel0" is forced to 1 on every start.
        PlayerPrefs.SetInt("UnlockLevel" + 0, 1);
        PlayerPrefs.Save();
        Animator animator = GetComponent<Animator>();
        animator.StartPlayback();
        backButton.onClick.AddListener(MainMenuUIManager.instance.SelectLevel);
        for(int i = 0; i < selectButtons.Length; i++)
        {
            Button button = selectButtons[i];
            // A per-iteration copy, so each click handler captures its own index rather than the
            // final loop value.
            int index = i;
            button.transform.GetChild(1).gameObject.SetActive(PlayerPrefs.GetInt("UnlockLevel" + index, 0) != 1);
            button.onClick.AddListener(
                () =>
                {
                    // Stored before branching because the unlock path finishes later in
                    // UnlockLevelCallBack, which reads this field.
                    selectLevelIndex = index;
                    if (PlayerPrefs.GetInt("UnlockLevel" + index, 0) == 1)
                    {
                        SelectLevel();
                    }
                    else
                    {
                        UnlockLevel();
                    }
                }
            );
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SelectLevel()
    {
        PlayerPrefs.SetInt("SelectLevel", selectLevelIndex);
        MainMenuUIManager.instance.StartGame("TaskMode");
    }

    void UnlockLevel()
    {
        MainMenuUIManager.instance.UnlockLevel();
    }

    public void UnlockLevelCallBack()
    {
        MainMenuUIManager.instance.UnlockLevel();
        // Persists the unlock for the level last clicked, then hides that button's second child to
        // match.
        PlayerPrefs.SetInt("UnlockLevel" + selectLevelIndex, 1);
        PlayerPrefs.Save();
        selectButtons[selectLevelIndex].transform.GetChild(1).gameObject.SetActive(false);
    }
}
