/*
 * Reads joystick axes from ETCInput every physics step and turns them into a camera-relative move.
 * It steers the Rigidbody by adding velocity along the body's own right and forward axes, with
 * damping. It also drives the Animator: movement floats, plus Play or bool calls for attack, hit,
 * feeding and death, which PlayerManager triggers. Start caches the Animator on child 0 and the
 * sibling PlayerManager, so PlayerManager.ChangeFBX must replace animator whenever the model
 * changes.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    public static PlayerController instance;
    private float h;
    private float v;
    public float forwardSpeed = 1;
    public float turnSpeed = 1;
    public Rigidbody playerRigidbody;
    public float grip;
    public float checkDis = 0.1f;
    Vector3 playerCameraForward;
    [HideInInspector]
    public Vector3 playerMove;
    float playerTurn;
    float playerForward;
    bool inGround;
    [HideInInspector]
    public Animator animator;
    PlayerManager playerManager;
    Vector3 groundNormal;
    [HeaderAttribute("操作模式2")]
    bool lastInSmoking;
    [HideInInspector]
    public AudioSource audioSource;
    void Start()
    {
        instance = this;
        // Taken from the first child; PlayerManager.ChangeFBX later overwrites it with the active
        // model's Animator.
        animator = transform.GetChild(0).gameObject.GetComponent<Animator>();
        playerManager = GetComponent<PlayerManager>();
        audioSource = GetComponent<AudioSource>();
    }

    //死亡
    public void Dead()
    {
        AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Called repeatedly: while the Dead clip is not done it is played, and once normalizedTime
        // passes 1 the body falls, PlayerManager is disabled, this component is removed and the
        // loss is reported.
        if (animatorStateInfo.IsName("Dead") && animatorStateInfo.normalizedTime > 1)
        {
            playerRigidbody.useGravity = true;
            playerManager.enabled = false;
            Destroy(this);
            GamePlayUIManager.instance.GameLose();
        }
        else
        {
            animator.Play("Dead");
        }
    }

    //攻击
    public void Attack()
    {
        animator.Play("Attack");
    }

    //抽血
    public void Smoking()
    {
        animator.SetBool("Smoking", true);
        AudioManager.instance.PlaySound(audioSource, "Smoking");
    }

    public void StopSmoking()
    {
        animator.SetBool("Smoking", false);
    }

    //被攻击
    public void BeAttack()
    {
        // Layer 0 at time 0 restarts the hit clip even when it is already playing, so every hit
        // replays it from the start.
        animator.Play("BeAttack", 0, 0);
        GamePlayUIManager.instance.gamePlayUI.GetComponent<GamePlayUI>().hpAnima.Play("UIHpBeAttack");
        AudioManager.instance.PlaySound(audioSource, "Attack");
    }

    void FixedUpdate()
    {
        h = ETCInput.GetAxis("Horizontal");
        v = ETCInput.GetAxis("Vertical");
        Transform cameraTrans = playerManager.backCamera.transform;
        // The camera forward is flattened onto the horizontal plane and normalized, so camera
        // pitch does not weaken forward input; the right vector is used as is.
        playerMove = (v * Vector3.Scale(cameraTrans.forward, new Vector3(1, 0, 1)).normalized) + (h * cameraTrans.right);
        Move();
        UpdateAnimator();
    }

    #region  在人体表面移动

    //移动
    void Move()
    {
        // No steering while the hit clip plays; the previous velocity carries on.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("BeAttack"))
        {
            return;
        }
        // Caps diagonal input, e.g. (1, 0, 1) of length 1.41 becomes about (0.71, 0, 0.71).
        if (playerMove.magnitude > 1f)
        {
            playerMove.Normalize();
        }
        // In local space, Atan2(x, |z|) is the turn in radians. Straight ahead or back gives 0, and
        // straight right gives π/2.
        playerMove = transform.InverseTransformDirection(playerMove);
        playerTurn = Mathf.Atan2(playerMove.x, Mathf.Abs(playerMove.z));//来求得一个z方向前进的情况下的转向量
        playerForward = playerMove.z;
        if (playerManager.inSmoking)
        {
            // Velocity is zeroed only on the frame feeding begins; after that only the input is
            // discarded.
            if (lastInSmoking != playerManager.inSmoking)
            {
                playerRigidbody.velocity = Vector3.zero;
            }
            playerMove = Vector3.zero;
            playerForward = 0;
            playerTurn = 0;
        }
        else
        {
            if (Mathf.Abs(playerForward) > 0)
            {
                AudioManager.instance.PlaySound(audioSource, "MosquitoMove");
            }
            // Turning adds sideways velocity rather than rotating the body. The Lerp below then
            // removes deltaTime of the velocity each step, e.g. 2% at a 0.02 s step.
            playerRigidbody.velocity += playerTurn * transform.right * turnSpeed;
            playerRigidbody.velocity += playerForward * transform.forward * forwardSpeed;
            playerRigidbody.velocity = Vector3.Lerp(playerRigidbody.velocity, Vector3.zero, Time.deltaTime);
        }
        lastInSmoking = playerManager.inSmoking;
    }

    void UpdateAnimator()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Move"))
        {
            // Raw axes are damped over 0.1 s, so the blend eases toward the stick position.
            animator.SetFloat("Forward", v, 0.1f, Time.deltaTime);
            animator.SetFloat("Turn", h, 0.1f, Time.deltaTime);
        }
        else
        {
            animator.SetFloat("Forward", 0f, 0.1f, Time.deltaTime);
            animator.SetFloat("Turn", 0f, 0.1f, Time.deltaTime);
        }
    }

    void RestoreNormal()
    {
        Vector3 angler = transform.localEulerAngles;

        float ex = Mathf.Abs(angler.x);
        float ez = Mathf.Abs(angler.z);
        // Any nonzero pitch or roll becomes 0, so the result is always (0, y, 0) and only the yaw
        // is kept.
        transform.localEulerAngles = new Vector3(ex != 0 ? 0 : angler.x, angler.y, ez != 0 ? 0 : angler.z);
    }

    private void OnCollisionExit(Collision collision)
    {
        // Cleared when any contact ends, even if another contact remains.
        inGround = false;
    }

    private void OnCollisionStay(Collision collision)
    {
        // Set while touching any collider, whatever its tag.
        inGround = true;
    }
    #endregion

}
