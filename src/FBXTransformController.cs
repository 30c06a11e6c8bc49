/*
 * Rotates a target object by touch drags and ignores touches over UI. With one finger it follows
 * that touch; with two or more it considers only the second touch. Each move step turns the target
 * by a fixed angle, around Y for mostly horizontal drags and around X for mostly vertical ones. A
 * step is undone if the accumulated angle leaves its limit range, and Start shifts those ranges by
 * the target's starting angles.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class FBXTransformController : MonoBehaviour
{
    [HideInInspector]
    public Vector2 mobileAxis;
    [HideInInspector]
    public Vector2 lastMobileAxis;
    public GameObject target;
    [SerializeField]
    private float xSpeed = 6f;
    [SerializeField]
    private float ySpeed = 6f;
    private Transform targetTransform;
    private Vector3 lastPos;
    private int lastHitId;

    private float yAngle;
    private float xAngle;


    [SerializeField]
    private Limet xLimet;
    [SerializeField]
    private Limet yLimet;
    // Use this for initialization
    void Start ()
    {
        targetTransform = target.GetComponent<Transform>();
        lastHitId = 1;

        yAngle = targetTransform.eulerAngles.y;
        xAngle = targetTransform.eulerAngles.x;
        // The limits are offsets from the starting pose: xLimet bounds the Y angle and yLimet
        // bounds the X angle. For example, a starting Y of 30 with the default -180..180 allows
        // -150 to 210.
        xLimet.min += yAngle;
        xLimet.max += yAngle;
        yLimet.min +=xAngle;
        yLimet.max +=xAngle;
    }
    // Update is called once per frame
    void Update ()
    {
        Touch[] touches = Input.touches;
        if (touches.Length == 1)
        {
            //点击到UI上就停止响应
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
            if (touches[0].phase == TouchPhase.Began)
            {
                lastPos = Input.mousePosition;
            }else if(touches[0].phase == TouchPhase.Moved)
            {
                MoveVision(Input.mousePosition);
            }
        }else if (touches.Length >= 2)
        {
            // The loop only visits index 1, the second finger.
            for (int i = 1; i < 2; i++)
            {
                //点击到UI上就停止响应
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
                {
                    continue;
                }
                if (touches[i].phase == TouchPhase.Began)
                {
                    lastPos = touches[i].position;
                    lastHitId = i;
                }
                else if (touches[i].phase == TouchPhase.Moved)
                {
                    if (lastHitId == i)
                        MoveVision(touches[i].position);

                }
            }

        }
    }

    private void MoveVision(Vector3 currPos)
    {
        Vector3 rot = targetTransform.rotation.eulerAngles;
        Vector3 lastRot = rot;
        float lastYAngle = yAngle;
        float lastXAngle = xAngle;
        // Only the dominant axis turns on each call, by a fixed step whatever the drag length. For
        // example, a move of (+12, +4) pixels adds ySpeed (6 by default) to the Y rotation.
        if (Mathf.Abs(currPos.x - lastPos.x) > Mathf.Abs(currPos.y - lastPos.y))
        {
            if (lastPos.x > currPos.x)
            {
                rot.y -= ySpeed;
                yAngle -= ySpeed;

            }
            else if (lastPos.x < currPos.x)
            {
                rot.y += ySpeed;
                yAngle += ySpeed;
            }
            // Leaving the range reverts to the previous angle, so the target stops at the last
            // in-range step rather than clamping to the limit.
            if (yAngle > xLimet.max|| yAngle < xLimet.min)
            {
                rot.y = lastRot.y;
                yAngle = lastYAngle;
            }
        }
        else
        {
            // Dragging up lowers the X angle and dragging down raises it.
            if (lastPos.y < currPos.y)
            {
                rot.x -= xSpeed;
                xAngle -= xSpeed;
            }
            else if (lastPos.y > currPos.y)
            {
                rot.x += xSpeed;
                xAngle += xSpeed;
            }
            if (xAngle > yLimet.max || xAngle<yLimet.min )
            {
                rot.x = lastRot.x;
                xAngle = lastXAngle;
            }
        }

        if (rot.x < 0)
            rot.z += 360;
        // Negative Y and Z components are wrapped by adding 360 before the rotation is written
        // back.
        if (rot.y < 0)
            rot.y += 360;
        if (rot.z < 0)
            rot.z += 360;
        targetTransform.eulerAngles = rot;
        lastPos = currPos;
    }

    [System.Serializable]
    public class Limet
    {
        public float min=-180f;
        public float max=180f;
    }
}
