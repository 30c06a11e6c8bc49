/*
 * Drives a NavMeshAgent between targets: either the serialized fixedPath waypoints, or random
 * points sampled inside the box spanned by randomPath.staArea and randomPath.endArea. Start picks
 * the first target. Update then waits until the agent has arrived or is stopped, counts the dwell
 * time, and issues the next destination. Fixed waypoints are chosen at random when randomFixed is
 * set; otherwise NextFixedPath steps through them and turns back at either end when loopPath is
 * set. CheckPathAccessibleState writes both run and the agent's isStopped, so an unreachable
 * target halts the Update loop until ExecutionPath or ExecutionNextPath is called.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshAI : MonoBehaviour
{
    [SerializeField]
    private Path[] fixedPath;
    public bool loopPath;
    public bool randomFixed;
    public RandomPath randomPath;
    public float randomIntervalTime;
    /// <summary>
    /// Seconds spent at the current target; reset to 0 whenever a new destination is issued.
    /// </summary>
    private float intervalTimer;
    private Vector3 nextPos;
    /// <summary>
    /// Index into fixedPath of the current target; in sequential mode it is changed only by
    /// NextFixedPath.
    /// </summary>
    private int indexPath;
    /// <summary>
    /// Direction in which NextFixedPath steps; it only flips when loopPath is set.
    /// </summary>
    private bool ascending = true;
    /// <summary>
    /// Set true when a non-looping walk reaches either end of fixedPath.
    /// </summary>
    private bool noNextPath;
    public NavMeshAgent meshAgent;
    /// <summary>
    /// Gates Update; CheckPathAccessibleState and SetFixedPath change it at run time.
    /// </summary>
    public bool run = true;

    #region 寻路
    private void Start()
    {
        intervalTimer = 0;
        if (randomPath.use)
        {
            nextPos = GetNextRandomPath();
        }
        else
        {
            if (fixedPath.Length > 0)
            {
                indexPath = 0;
                nextPos = fixedPath[indexPath].transform.position;
            }
        }
        if (run)
        {
            // The first destination is issued only when fixedPath has entries, and this applies in
            // random mode too.
            if (fixedPath.Length > 0)
            {
                meshAgent.SetDestination(nextPos);
            }
        }
    }

    private void Update()
    {
        if (run)
        {
            // Arrival means a computed path with exactly zero distance left; an agent with
            // isStopped set is treated the same as one that has arrived.
            if ((!meshAgent.pathPending && meshAgent.remainingDistance == 0) || meshAgent.isStopped)
            {
                intervalTimer += Time.deltaTime;
                if (randomPath.use)
                {
                    if (intervalTimer >= randomIntervalTime)
                    {
                        intervalTimer = 0;
                        nextPos = GetNextRandomPath();
                        meshAgent.SetDestination(nextPos);
                    }
                }
                else
                {
                    // The dwell time used is that of the waypoint just reached, because indexPath
                    // still points at it here.
                    if (intervalTimer >= fixedPath[indexPath].intervalTime)
                    {
                        intervalTimer = 0;
                        if (randomFixed)
                        {
                            // Rerolls until the pick differs from the last one, e.g. with 3
                            // waypoints and last index 1, a roll of 1 is drawn again; with a
                            // single waypoint the loop ends after one roll, which gives 0.
                            int lastIndex = indexPath;
                            do
                            {
                                indexPath = UnityEngine.Random.Range(0, fixedPath.Length);
                            } while (fixedPath.Length > 1 && lastIndex == indexPath);
                        }
                        else
                        {
                            NextFixedPath();
                        }
                        nextPos = fixedPath[indexPath].transform.position;
                        // Must run before SetDestination: on an unreachable target it clears run,
                        // so Update stops advancing until a manual call.
                        CheckPathAccessibleState(nextPos);//检查路径可行性
                        meshAgent.SetDestination(nextPos);
                    }
                }
            }
        }
    }

    //立即执行路径
    public void ExecutionPath(int index)
    {
        // A local that hides the field; indexPath is left unchanged, so a later sequential advance
        // continues from the old index.
        Vector3 nextPos = fixedPath[index].transform.position;
        run = true;//先运行
        intervalTimer = 0;
        CheckPathAccessibleState(nextPos);//检查路径可行性
        meshAgent.SetDestination(nextPos);
        // Runs after the check, so the agent is unstopped even when the check found no path; run
        // stays as the check left it.
        meshAgent.isStopped = false;
    }

    public void ExecutionNextPath()
    {
        intervalTimer = 0;
        if (randomPath.use)
        {
            nextPos = GetNextRandomPath();
        }
        else
        {
            NextFixedPath();
            nextPos = fixedPath[indexPath].transform.position;
        }
        CheckPathAccessibleState(nextPos);//检查路径可行性
        meshAgent.SetDestination(nextPos);
    }

    //检查路径可行性
    private void CheckPathAccessibleState(Vector3 pos)
    {
        // CalculatePath returns false when no route over any area joins the current position to
        // pos.
        if (!NavMesh.CalculatePath(transform.position, pos, NavMesh.AllAreas, meshAgent.path))
        {
            run = false;
            meshAgent.isStopped = true;
        }
        else
        {
            run = true;//可行的
            meshAgent.isStopped = false;
        }
    }

    //设置固定路径
    public void SetFixedPath(Path[] paths)
    {
        indexPath = 0;
        intervalTimer = 0;
        // Leaves the agent idle after a new path is set; ExecutionPath or ExecutionNextPath must
        // be called to start it again. The ascending direction is not reset here.
        run = false;
        fixedPath = paths;
    }
    #endregion

    #region 固定路点顺序

    private void NextFixedPath()
    {
        // With a single waypoint the index stays at 0.
        if (fixedPath.Length == 1)
        {
            return;
        }
        if (ascending)
        {
            indexPath++;
            // Example with 4 waypoints: index 3 becomes 4, which equals Length. With loopPath it
            // flips and becomes 2, giving 0,1,2,3,2,1,0,1…; without it, it settles back at 3.
            if (indexPath == fixedPath.Length)
            {
                if (loopPath)
                {
                    ascending = !ascending;
                    indexPath -= 2;
                }
                else
                {
                    indexPath--;
                    noNextPath = true;
                }
            }
        }
        else
        {
            indexPath--;
            // Mirror of the ascending case: -1 becomes 1 when looping, or stays at 0 otherwise.
            if (indexPath == -1)
            {
                if (loopPath)
                {
                    ascending = !ascending;
                    indexPath += 2;
                }
                else
                {
                    indexPath++;
                    noNextPath = true;
                }
            }
        }
    }

    #endregion 固定路点顺序

    #region 随机随机路点

    //射线检测，y使用碰到的物体的坐标
    private Vector3 RaycastPos(float x, float z)
    {
        RaycastHit hitInfo = new RaycastHit();
        // The ray starts at height 9 and is cast 10 units down, so only surfaces with y between 9
        // and -1 are found.
        Vector3 hitPoint = new Vector3(x, 9, z);
        Vector3 direction = Vector3.down;
        float distance = 10;
        if (Physics.Raycast(hitPoint, direction, out hitInfo, distance))
        {
            Debug.Log(hitInfo.collider.transform.position);
            // Returns the hit object's transform position, not the hit point, so the sample snaps
            // to that object's origin; a miss yields Vector3.zero.
            return hitInfo.collider.transform.position;
        }
        return Vector3.zero;
    }

    //获取下一个随机路点,通过射线检测y取值
    private Vector3 GetNextRandomPath()
    {
        Vector3 next;
        Vector3 thisPos = transform.position;
        Vector3 sta = randomPath.staArea.position;
        Vector3 end = randomPath.endArea.position;
        // x and z are uniform inside the box spanned by staArea and endArea. y is drawn only for
        // the distance test, which keeps points nearer than maxDistance. The loop repeats until a
        // point passes both that test and the path check.
        do
        {
            float x = UnityEngine.Random.Range(sta.x, end.x);
            float z = UnityEngine.Random.Range(sta.z, end.z);
            if ((thisPos - new Vector3(x, UnityEngine.Random.Range(sta.y, end.y), z)).magnitude < randomPath.maxDistance)//限制最大距离
            {
                next = RaycastPos(x, z);
                if (NavMesh.CalculatePath(transform.position, next, NavMesh.AllAreas, meshAgent.path))//检查路径是否可以到达
                {
                    break;
                }
            }
        } while (true);
        return next;
    }
    #endregion

    #region 返回两个选项
    //获取当前路径间隔
    public float GetCurrentPathInterval()
    {
        // Dwell time of the current fixed waypoint; it needs a non-empty fixedPath.
        return fixedPath[indexPath].intervalTime;
    }

    //获取离AI较为远的路线
    public Path GetFarthestPath(Transform[] transforms)
    {
        return GetFarthestPath(transforms, transform.position);
    }

    //获取离目标点较为远的路线
    public Path GetFarthestPath(Transform[] transforms, Vector3 target)
    {
        // Needs at least one transform. The strict > keeps the earlier entry on ties, e.g.
        // distances 5, 8, 8 pick index 1.
        Transform result = transforms[0];
        float farthestDistance = (target - result.position).magnitude;
        for (int i = 1; i < transforms.Length; i++)
        {
            Transform candidate = transforms[i];
            float distance = (target - candidate.position).magnitude;
            if (distance > farthestDistance)
            {
                farthestDistance = distance;
                result = candidate;
            }
        }

        // Wraps the result as a waypoint with no dwell time.
        return new Path
        {
            transform = result,
            intervalTime = 0
        };
    }

    public int GetFixedLength()
    {
        return fixedPath.Length;
    }

    #endregion

    #region 内部结构
    [System.Serializable]
    public class RandomPath
    {
        public bool use;
        public Transform staArea;
        public Transform endArea;
        public string pathLayout;
        public float maxDistance;
    }

    [System.Serializable]
    public class Path
    {
        public Transform transform;
        public float intervalTime;
    }
    #endregion
}
