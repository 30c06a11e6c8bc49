/*
 * Pools one inactive copy of each placement prefab under a new root object named after this
 * object's root plus "Bag". GetItem activates and returns the copy at an index. SetItem reparents
 * an object under this transform and hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bag : MonoBehaviour
{
    [SerializeField]
    private GameObject[] placements;
    [HideInInspector]
    public List<GameObject> obj;

    void Start()
    {
        GameObject parentObj = new GameObject(transform.root.name + "Bag");
        obj = new List<GameObject>();
        foreach (GameObject p in placements)
        {
            GameObject temp = Instantiate(p);
            temp.transform.parent = parentObj.transform;
            temp.SetActive(false);
            obj.Add(temp);
        }
    }
    void Update()
    {
    }

    public GameObject GetItem(int index)
    {
        GameObject item = obj[index];
        item.SetActive(true);
        return item;
    }
    public void SetItem(GameObject obj)
    {
        obj.transform.parent = transform;
        obj.SetActive(false);
    }
}
