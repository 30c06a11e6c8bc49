/*
 * Shows or hides every object in mosaic together through OpenMosaic and OffMosaic; an empty array
 * does nothing.
 */
using UnityEngine;

public class Mosaic : MonoBehaviour
{
    public GameObject[] mosaic;
    void Start()
    {

    }

    void Update()
    {

    }
    public void OpenMosaic()
    {
        foreach (var item in mosaic)
        {
            item.SetActive(true);
        }
    }
    public void OffMosaic()
    {
        foreach (var item in mosaic)
        {
            item.SetActive(false);
        }
    }
}
