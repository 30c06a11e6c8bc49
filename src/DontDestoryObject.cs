/*
 * Keeps its GameObject alive across scene loads from its first frame onward.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {

    }
}
