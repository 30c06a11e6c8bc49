/*
 * Tracks whether a UI element is being held. Pointer down sets isDown and stamps the time, while
 * releasing the pointer or leaving the element clears isDown. While it is held, Update refreshes
 * the stamp at most every 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 实现按住操作
/// </summary>
public class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [HideInInspector]
    public bool isDown;
    float delay = 0.2f;
    float lastIsDownTime;

    private void Update()
    {
        if (isDown)
        {
            if (Time.time - lastIsDownTime > delay)
            {
                lastIsDownTime = Time.time;
                
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        lastIsDownTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
    }

}
