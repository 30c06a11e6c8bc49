/*
 * Makes a click on this object's Button call AndroidTool.single.KeFu().
 */
using UnityEngine;
using UnityEngine.UI;
public class MoreInfo : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(WatchMoreInfo);
    }


    void Update()
    {

    }
    private void WatchMoreInfo()
    {
        AndroidTool.single.KeFu();
    }
}
