/*
 * Shows at most one top and one bottom by activating a single entry in each array. The starting
 * choice is read from the PlayerPrefs keys "UpSkin" and "DownSkin", which give 0 when unset.
 */
using UnityEngine;

 public class ChangingClothes : MonoBehaviour
{
    public GameObject[] clothes;
    public GameObject[] trousers;
    public int clothesIndex=-1;
    public int trousersIndex = -1;

    // Start is called before the first frame update
    void Start()
    {
        SetClothes(PlayerPrefs.GetInt("UpSkin"));
        SetTrousers(PlayerPrefs.GetInt("DownSkin"));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetClothes(int index)
    {
        clothesIndex = index;
        for (int i = 0; i < clothes.Length; i++)
        {
            clothes[i].SetActive(false);
        }
        // An out-of-range index is still stored but leaves every item hidden. For example, the
        // default -1, or index 3 with three clothes, shows none.
        if (clothes.Length > index && index >= 0)
        {
            clothes[index].SetActive(true);
        }
    }

    public void SetTrousers(int index)
    {
        trousersIndex = index;
        for (int i = 0; i < trousers.Length; i++)
        {
            trousers[i].SetActive(false);
        }
        if (trousers.Length > index && index >= 0)
        {
            trousers[index].SetActive(true);
        }
    }
}
