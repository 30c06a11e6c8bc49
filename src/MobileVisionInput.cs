/*
 * Turns target in fixed steps from touch drags that are not over UI. With one touch the first
 * finger steers; with two or more only the second finger counts. Each step compares the finger
 * with lastPos, picks yaw or pitch by the larger axis of movement, and keeps the summed pitch in
 * yAngle within ±yLimet.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MobileVisionInput : MonoBehaviour
{
    [SerializeField]
    private float yLimet = 60;
    [HideInInspector]
    public Vector2 mobileAxis;
    [HideInInspector]
    public Vector2 lastMobileAxis;
    public Transform target;
    private Vector3 lastPos;
    private int lastHitId;

    public float xSpeed = 4; // 控制变速度值
    public float ySpeed = 2; // 控制变速度值
    float xAngle = 0; // 控制旋转角度
    float yAngle = 0; // 控制旋转角度

    void Start()
    {
        // Index 1 matches the second finger, the only one checked in the multi-touch branch.
        lastHitId = 1;
        // The angles are seeded from the target. yAngle then tracks pitch accumulated from this
        // start value, read from -180 to 180 so that a slight upward pitch is near 0.
        xAngle = target.eulerAngles.y;
        yAngle = Mathf.DeltaAngle(0, target.eulerAngles.x);

    }

    void Update()
    {

        Touch[] touches = Input.touches;
        // With exactly one finger, the first touch steers, using Input.mousePosition for its
        // position.
        if (touches.Length == 1)
        {
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                if (touches[0].phase == TouchPhase.Began)
                {
                    lastPos = Input.mousePosition;
                }
                else if (touches[0].phase == TouchPhase.Moved)
                {
                    MoveVision(Input.mousePosition);
                }
            }
        }
        if (touches.Length >= 2)
        {
            // The loop covers index 1 only, so a third or later finger is ignored.
            for (int i = 1; i < 2; i++)
            {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
                {
                    if (touches[i].phase == TouchPhase.Began)
                    {
                        lastPos = touches[i].position;
                        lastHitId = i;
                    }
                    else if (touches[i].phase == TouchPhase.Moved)
                    {
                        // Only a second finger whose Began was recorded, or the default index 1,
                        // moves the view.
                        if (lastHitId == i)
                        {
                            MoveVision(touches[i].position);
                        }
                    }
                }
            }
        }


    }

    private void MoveVision(Vector3 nowPos)
    {
        Vector3 rotation = target.rotation.eulerAngles;
        var lastRotation = rotation;
        var lastYAngle = yAngle;
        // The larger axis wins, and one step is applied whatever the drag length. For example,
        // from (100,100) to (130,110) x wins and yaw rises by xSpeed, 4 degrees. Equal movement
        // goes to pitch.
        if (Mathf.Abs(nowPos.x - lastPos.x) > Mathf.Abs(nowPos.y - lastPos.y))
        {
            if (lastPos.x < nowPos.x)
            {
                rotation.y += xSpeed; // 修改自身的y坐标
            }
            else if (lastPos.x > nowPos.x)
            {
                rotation.y -= xSpeed; // 修改自身的y坐标
            }
        }
        else
        {
            if (lastPos.y < nowPos.y)
            {
                // A finger moving up lowers x and yAngle by ySpeed.
                rotation.x -= ySpeed;
                yAngle -= ySpeed; // 修改自身的y坐标
            }
            else if (lastPos.y > nowPos.y)
            {
                rotation.x += ySpeed;
                yAngle += ySpeed; // 修改自身的y坐标
            }
            // With ySpeed 2 and yAngle starting at 0, thirty upward steps reach -60; the next step
            // would give -62, so it is undone.
            if (Mathf.Abs(yAngle) > yLimet)
            {
                rotation.x = lastRotation.x;
                yAngle = lastYAngle;
            }
        }

        if (rotation.x < 0)
        {
            rotation.z += 360;
        }

        // Keeps yaw in 0 to 360 after a negative step.
        if (rotation.y < 0)
        {
            rotation.y += 360;
        }

        if (rotation.z < 0)
        {
            rotation.z += 360;
        }

        target.eulerAngles = rotation;

        // The current position of the dragging finger is the reference for the next frame's direction.
        lastPos = nowPos;
    }
}
