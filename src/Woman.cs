/*
 * Runs a woman character's behaviour each frame as a state machine keyed on state and on
 * human.sleep. Update handles the bathroom, shower, bathtub, interaction and death states itself.
 * While she sleeps it hands off to SleepFindPlayer and Sleeping; otherwise it hands off to
 * FindPlayer, which chases and attacks the player or walks her back to bed through GoSleep. The
 * branches coordinate through Animator bools they set and animator states they read back, plus the
 * shared weapon, useWeaponIndex and timer fields. Start must run first, since it calls human.Init
 * and caches the Bag and ChangingFace components the other methods use.
 */
using UnityEngine;

public class Woman : MonoBehaviour, IHuman, IDestructibleObjects
{
    [HideInInspector]
    public State state;
    /// <summary>
    /// GoBed, InBed, GoPlayer and ToSleep have no branch of their own in Update; those states fall
    /// through to the sleep branch or to FindPlayer, depending on human.sleep.
    /// </summary>
    public enum State { GoBed, InBed, GoPlayer, Interactive, Dead, ToSleep,GoBathRoom,InBathRoom, GoShowerRoom, InShowerRoom, WipeFace, GoBathtub, InBathtub, ToDigOut}

    [SerializeField]
    private Human _human;
    /// <summary>
    /// Update reads this as a gate, and BeAttack checks it after passing damage to human.BeAttack;
    /// at zero or below, BeAttack switches to Dead.
    /// </summary>
    public int hp { get; set; }
    [HideInInspector]
    public int maxHp;
    public GameObject eye
    {
        get { return _eye; }
        set { _eye = value; }
    }

    [SerializeField]
    private GameObject _eye;

    /// <summary>
    /// The weapon currently in use, or null when empty-handed; it is either an item taken from the
    /// bag or handWeapon itself.
    /// </summary>
    GameObject weapon;
    public GameObject handWeapon;
    public Transform leftHand;
    public Transform rightHand;
    public Human human
    {
        get { return _human; }
        set { _human = value; }
    }

    /// <summary>
    /// -1 selects the hand attack through handWeapon and 0 selects bag item 0, whose Insecticide
    /// spout is aimed at the player; the attack switches in FindPlayer act only on these two
    /// values.
    /// </summary>
    [SerializeField]
    int useWeaponIndex = -1;
    public int handAttack = 1;
    [SerializeField]
    private float attackTime = 2.0f;
    [SerializeField]
    private float attackDurationTime = 1.5f;
    [SerializeField]
    private float moveDelay = 2.0f;
    public bool useHand;
    Bag bag;

    /// <summary>
    /// Integer Random.Range excludes its maximum, so with 3 and 6 enduranceCount starts at 3, 4 or
    /// 5; the float time range of 3.0 to 6.0 includes both ends.
    /// </summary>
    [SerializeField]
    private int enduranceMinCount = 3;
    [SerializeField]
    private int enduranceMaxCount = 6;
    [SerializeField]
    private float enduraceMinTime = 3.0f;
    [SerializeField]
    private float enduraceMaxTime = 6.0f;

    /// <summary>
    /// attackTimer paces repeated weapon-0 attacks, attackDuration turns the weapon off between
    /// them, and moveDelayTimer throttles GoPlayer calls while out of range.
    /// </summary>
    private float attackTimer;
    private float attackDuration;
    private float moveDelayTimer;

    public GameObject[] FBX;

    void Start()
    {
        human.Init(gameObject);
        bag = GetComponent<Bag>();
        changingFace = GetComponent<ChangingFace>();

        // Rolls how many smoke intervals the sleeper endures before waking and how long the first
        // interval lasts; SleepFindPlayer rerolls both after she wakes.
        enduranceCount = UnityEngine.Random.Range(enduranceMinCount, enduranceMaxCount);
        enduranceTime = UnityEngine.Random.Range(enduraceMinTime, enduraceMaxTime);
        // The hand weapon's damage comes from handAttack.
        handWeapon.GetComponent<HumanWeapon>().attack = this.handAttack;

        if (GameManager.instance.gameMode == GameMode.Battle)
        {
            state = State.GoPlayer;
            GameManager.instance.player.GetComponent<PlayerManager>().Found();
            // Battle mode starts her already hunting; maxHp snapshots whatever hp holds at this
            // point.
            maxHp = hp;
        }
        else if (GameManager.instance.gameMode == GameMode.FreeRoam)
        {
            // Free roam starts her walking the sleep path; GoSleep puts her in bed when she
            // arrives.
            human.SetMeshAIPath(new Transform[] { GameManager.instance.sleepPath });
            human.meshAI.ExecutionPath(0);
        }
    }

    void Update()
    {
        // At zero or negative hp only the Dead state runs.
        if (hp > 0 || state == State.Dead)
        {
            // Dead re-applies the faint face and the Dead animator bool every frame; nothing here
            // leaves this state.
            if (state == State.Dead)
            {
                human.animator.SetBool("Dead", true);
                changingFace.Play("Faint");
            }
            else if(state == State.ToDigOut)
            {
                // The path is reissued every frame in this state; on arrival the rotation is reset
                // and DigOut is set, but the state itself stays ToDigOut.
                changingFace.Play("OpenEye");
                human.animator.SetBool("Scrub", false);
                human.SetMeshAIPath(new Transform[] { GameManager.instance.toBathPath});
                human.meshAI.ExecutionPath(0);
                UnityEngine.AI.NavMeshAgent meshAgent = human.meshAgent;

                meshAgent.enabled = true;
                human.Move();

                // && binds tighter than ||, so this reads as (no path pending and zero distance
                // left) or agent stopped.
                if (!meshAgent.pathPending && meshAgent.remainingDistance == 0 || meshAgent.isStopped)
                {
                    transform.rotation = Quaternion.identity;
                    human.animator.SetBool("DigOut", true);
                }
            }
            else if (state == State.InShowerRoom)
            {
                // Halts the agent and meshAI while she scrubs; this branch has no exit, and
                // InBathtub has an empty branch, so both wait for state to be changed from outside
                // Update.
                changingFace.Play("Scrub");
                human.animator.SetBool("Scrub", true);
                human.meshAgent.isStopped = true;
                human.meshAI.run = false;
            }
            else if (state == State.InBathtub)
            {

            }
            else if (state == State.GoBathtub)
            {
                // Unlike ToDigOut, this branch never calls human.Move; on arrival it sets
                // ToBathtub, stops meshAI and moves to InBathtub.
                human.SetMeshAIPath(new Transform[] { GameManager.instance.toBathPath });
                human.meshAI.ExecutionPath(0);

                UnityEngine.AI.NavMeshAgent meshAgent = human.meshAgent;

                if (!meshAgent.pathPending && meshAgent.remainingDistance == 0 || meshAgent.isStopped)
                {
                    transform.rotation = Quaternion.identity;
                    human.animator.SetBool("ToBathtub", true);
                    human.meshAI.run = false;
                    state = State.InBathtub;
                }
            }
            else if (state == State.GoShowerRoom)
            {
                // Clears the WipeFace and ToBathtub bools so the animator can leave those poses.
                // The shower path starts only once meshAI is idle and layer 0 has reached Move,
                // and the state switches to InShowerRoom on arrival.
                changingFace.Play("Faint");
                NavMeshAI meshAI = human.meshAI;
                UnityEngine.AI.NavMeshAgent meshAgent = human.meshAgent;

                Animator animator = human.animator;

                animator.SetBool("WipeFace", false);
                animator.SetBool("ToBathtub", false);

                human.Move();

                if (!meshAI.run)
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Move")) 
                    {
                        human.SetMeshAIPath(new Transform[] { GameManager.instance.toShowerPath });
                        human.meshAI.ExecutionPath(0);
                    }
                }

                if (!meshAgent.pathPending && meshAgent.remainingDistance == 0 || meshAgent.isStopped)
                {
                    state = State.InShowerRoom;
                }
            }
            else if(state == State.WipeFace)
            {
                human.animator.SetBool("WipeFace", true);
                changingFace.Play("Faint");
            }
            else if (state == State.GoBathRoom)
            {
                // The first frame here starts meshAI on the shower path; later frames only move
                // her, and no transition out of GoBathRoom happens in this class.
                NavMeshAI meshAI = human.meshAI;
                if (!meshAI.run)
                {
                    meshAI.run = true;
                    human.SetMeshAIPath(new Transform[] { GameManager.instance.toShowerPath });
                    human.meshAI.ExecutionPath(0);
                }
                else
                {
                    human.Move();
                }
            }
            else if (state == State.Interactive)
            {
                // A sleeping woman is first taken out of bed. She starts the path only when layer
                // 0 reaches Move, which is also when sleep is cleared, so the else branch runs
                // from then on.
                if (human.sleep)
                {
                    Animator animator = human.animator;

                    if (animator.GetBool("InBed"))
                        changingFace.Play("OpenEye");

                    animator.SetBool("InBed", false);

                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Move"))
                    {
                        human.sleep = false;
                        human.meshAI.ExecutionPath(0);
                    }
                }
                else
                {
                    // With the agent enabled she walks to the interaction point and, on arrival,
                    // disables the agent and calls InteractionTarget; with it disabled she waits
                    // for the interaction to finish.
                    UnityEngine.AI.NavMeshAgent meshAgent = human.meshAgent;
                    if (meshAgent.enabled)
                    {
                        human.meshAI.ExecutionPath(0);
                        human.Move();
                        if (!meshAgent.pathPending && meshAgent.remainingDistance == 0 || meshAgent.isStopped)
                        {
                            human.meshAI.run = false;
                            meshAgent.enabled = false;
                            GetComponent<MainTaskInteractive>().InteractionTarget();
                        }
                    }
                    else
                    {
                        // Eases the Forward parameter toward zero each frame so the walk blend
                        // settles while she stands still.
                        human.animator.SetFloat("Forward", Mathf.Lerp(human.animator.GetFloat("Forward"), 0f, Time.deltaTime));
                        if (!GetComponent<MainTaskInteractive>().interactionSystem.inInteraction)
                        {
                            human.meshAI.run = true;
                            meshAgent.enabled = true;
                            // FindPlayer then picks up ToSleep and sends her back to bed if the
                            // player is not found.
                            state = State.ToSleep;
                        }
                    }
                   
                }
            }
            else if (human.sleep)
            {
                // SleepFindPlayer reacts to smoke and decides when to wake; Sleeping only drives
                // the face and random sleep poses.
                SleepFindPlayer();
                Sleeping();
            }
            else
            {
                // When she is awake and in no special state, she keeps walking and checks for the
                // player.
                human.Move();
                FindPlayer();
            }
        }
    }
    /// <summary>
    /// Cached in Start; every face change in this class goes through it.
    /// </summary>
    ChangingFace changingFace;
    /// <summary>
    /// Called each frame while she is awake. It mirrors playerManager.beFind into human.findPlayer
    /// and re-arms or disarms only when that differs from human.lastFindPlayer. It then either
    /// heads back to bed through GoSleep or runs the attack and approach logic.
    /// </summary>
    public void FindPlayer()
    {
        GameObject player = GameManager.instance.player;
        PlayerManager playerManager = player.GetComponent<PlayerManager>();
        human.LookPlayer();

        human.findPlayer = playerManager.beFind;
        if (human.lastFindPlayer != human.findPlayer)
        {
            changingFace.Play("Attack");
            attackTimer = 0f;
            if (useHand)
            {
                useWeaponIndex = -1;
            }
            else if (weapon == null)
            {
                // Random.Range(-1, 1) returns -1 or 0 with equal odds; while a weapon is still
                // held, the previous index is kept.
                useWeaponIndex = UnityEngine.Random.Range(-1, 1);
            }
            // Weapon 0 uses attackDis 2 and targetDis 1, and the hand uses 1 and 0.9, so she stops
            // farther from the player when armed.
            if (useWeaponIndex >= 0)
            {
                human.attackDis = 2f;
                human.targetDis = 1f;

                if (human.findPlayer && weapon == null)
                {
                    // Takes bag item 0 into the right hand and aims its spout at the player; the
                    // item goes back into the bag when the player is lost.
                    weapon = bag.GetItem(useWeaponIndex);
                    weapon.transform.parent = rightHand;
                    weapon.transform.position = rightHand.position;
                    weapon.GetComponent<Insecticide>().spoutPos.GetComponent<LookTarget>().target = GameManager.instance.player.transform;
                }
                else if (!human.findPlayer && weapon != null)
                {
                    bag.SetItem(weapon);
                    weapon.GetComponent<IHumanWeapon>().use = false;
                    weapon = null;
                }
            }
            else
            {
                human.attackDis = 1f;
                human.targetDis = 0.9f;

                human.animator.SetLayerWeight(2, 1);

                if (human.findPlayer && weapon == null)
                {
                    // The hand collider is a trigger only while the hand is the active weapon.
                    handWeapon.GetComponent<Collider>().isTrigger = true;
                    weapon = handWeapon;
                }
                else if (!human.findPlayer && weapon != null)
                {
                    weapon.GetComponent<Collider>().isTrigger = false;
                    weapon.GetComponent<IHumanWeapon>().use = false;
                    weapon = null;
                }
            }
        }

        if (human.lookPlayer && human.findPlayer)
        {
            human.lookAtIK.solver.target = player.transform;
            human.lookAtIK.enabled = true;
        }
        else
        {
            human.lookAtIK.enabled = false;
        }

        // Losing the player from GoPlayer or ToSleep resets her to the bed path as GoBed and
        // clears layers 1 to 3. GoSleep then runs every frame until she arrives, and the return
        // skips all attack logic.
        if (!human.findPlayer)
        {
            if (state == State.GoPlayer || state == State.ToSleep)
            {
                human.lastFindPlayer = false;
                human.SetMeshAIPath(new Transform[] { GameManager.instance.sleepPath });
                human.meshAI.ExecutionPath(0);
                state = State.GoBed;
                human.lookAtIK.enabled = false;
                human.animator.SetLayerWeight(1, 0);
                human.animator.SetLayerWeight(2, 0);
                human.animator.SetLayerWeight(3, 0);
            }
            GoSleep();
            return;
        }

        // A finished Boxing face (normalized time past 1) returns to Attack; otherwise a HitWeight
        // of 0.5 or more starts Boxing from the beginning.
        if (changingFace.IsPlaying("Boxing") && changingFace.GetCurrentAnimaNormalTime() > 1)
        {
            changingFace.Play("Attack");
        }
        else if (human.animator.GetFloat("HitWeight") >= 0.5)
        {
            changingFace.Play("Boxing", 0);
        }

        bool attackPlayer = human.AttackPlayer();
        if (attackPlayer)
        {
            switch (useWeaponIndex)
            {
                // With the defaults (attackTime 2, attackDurationTime 1.5), StandAttack restarts
                // on layer 3 every 2 seconds. attackDuration grows only on frames where the attack
                // did not fire, and each time it passes 1.5 seconds the weapon is switched off.
                case 0:
                    human.animator.SetLayerWeight(3, 1);
                    attackTimer += Time.deltaTime;
                    if (attackTimer >= attackTime)
                    {
                        attackTimer = 0;
                        human.animator.Play("StandAttack", 3, 0f);
                        // The weapon is switched on only if the layer-2 state has played through
                        // at least once at the moment of the restart.
                        if (human.animator.GetCurrentAnimatorStateInfo(2).normalizedTime >= 1)
                        {
                            weapon.GetComponent<IHumanWeapon>().use = attackPlayer;
                        }
                    }
                    else
                    {
                        attackDuration += Time.deltaTime;
                        if (attackDuration >= attackDurationTime)
                        {
                            attackDuration = 0.0f;
                            weapon.GetComponent<IHumanWeapon>().use = false;
                        }
                    }
                    break;
                case -1:
                    human.animator.SetLayerWeight(1, 1);
                    // The hand weapon stays on, and the attack sound is requested on every frame
                    // the player is in range.
                    weapon.GetComponent<IHumanWeapon>().use = attackPlayer;
                    AudioManager.instance.PlaySound(human.audioSource, "WomanAttack");
                    break;
                default:
                    break;
            }

            human.StopMove();
        }
        else
        {
            // Out of range, the weapon is always switched off and the attack layer for the current
            // index is set to zero.
            weapon.GetComponent<IHumanWeapon>().use = attackPlayer;
            switch (useWeaponIndex)
            {
                case 0:
                    human.animator.SetLayerWeight(3, 0);
                    break;
                case -1:
                    human.animator.SetLayerWeight(1, 0);
                    break;
                default:
                    break;
            }

            // Example: with moveDelay 2, GoPlayer is called once per 2 seconds of being out of
            // range, not every frame.
            moveDelayTimer += Time.deltaTime;
            if (moveDelayTimer >= moveDelay)
            {
                human.GoPlayer();
                moveDelayTimer = 0;
            }
        }
    }

    /// <summary>
    /// Acts only in GoBed. Arrival puts her in InBed, stops the agent and sets sleep, so the next
    /// Update routes to the sleeping branch.
    /// </summary>
    void GoSleep()
    {
        UnityEngine.AI.NavMeshAgent meshAgent = human.meshAgent;
        if (state == State.GoBed)
        {
            if (!meshAgent.pathPending && meshAgent.remainingDistance == 0 || meshAgent.isStopped)
            {
                state = State.InBed;
                transform.rotation = Quaternion.identity;
                human.meshAI.run = false;
                human.meshAgent.isStopped = true;
                human.animator.SetBool("InBed", true);
                human.sleep = true;
            }
        }
    }

    /// <summary>
    /// Ignored once Dead. hp is checked after human.BeAttack, so a hit that brings it to zero or
    /// below switches to Dead, and Update then runs only the Dead branch.
    /// </summary>
    public void BeAttack(int attack)
    {
        if (state != State.Dead)
        {
            human.BeAttack(attack);
            AudioManager.instance.PlaySound(human.audioSource, "Attack");
            if (hp <= 0)
            {
                state = State.Dead;
            }
        }
    }

    /// <summary>
    /// enduranceCount counts down the smoke intervals left before waking; enduranceTime is the
    /// current interval's length and enduranceTimer the time spent in it.
    /// </summary>
    int enduranceCount;
    float enduranceTime;
    float enduranceTimer;
    /// <summary>
    /// Called each frame while she is asleep, before Sleeping. It clears one-shot animator
    /// requests, applies the wave and spray reactions, and counts down endurance while the player
    /// is smoking. Once layer 0 heads into Move, it marks the player found and switches to
    /// GoPlayer.
    /// </summary>
    public void SleepFindPlayer()
    {
        Animator animator = human.animator;
        AnimatorStateInfo nextStateInfo = animator.GetNextAnimatorStateInfo(0);
        AnimatorStateInfo currentStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        // When layer 0 is moving back to a sleep pose or out of bed, the wave or attack request is
        // cleared, ToWave first, so each request plays once.
        if (nextStateInfo.IsName("SleepUp") || nextStateInfo.IsName("SleepRight") || nextStateInfo.IsName("SleepClimb") || nextStateInfo.IsName("OutBed"))
        {
            if (animator.GetBool("ToWave"))
            {
                animator.SetBool("ToWave", false);
            }
            else if (animator.GetBool("SleepAttack"))
            {
                animator.SetBool("SleepAttack", false);
            }
        }

        // The player receives BeWave on every frame after the wave animation passes its halfway
        // point.
        if (currentStateInfo.IsName("SleepRightWave") || currentStateInfo.IsName("SleepUpWave"))
        {
            if (currentStateInfo.normalizedTime > 0.5f)
                GameManager.instance.player.GetComponent<PlayerManager>().BeWave();
        }

        // Each enduranceTime seconds of smoke plays sound 0 or 1, rerolls the interval, uses up
        // one endurance count and requests a reaction. Range(0, 1001) > 700 holds for 701 to 1000,
        // which is 300 of 1001 values, so about 30% of reactions are sprays and the rest are
        // waves.
        if (GameManager.instance.player.GetComponent<PlayerManager>().inSmoking)
        {
            enduranceTimer += Time.deltaTime;
            if (enduranceTimer >= enduranceTime)
            {
                AudioManager.instance.PlayMusic(human.audioSource, "WomanBeAttack" + UnityEngine.Random.Range(0, 2));
                enduranceTime = UnityEngine.Random.Range(enduraceMinTime, enduraceMaxTime);
                enduranceTimer = 0;
                enduranceCount--;
                if (UnityEngine.Random.Range(0, 1001) > 700)
                {
                    animator.SetBool("SleepAttack", true);
                }
                else
                {
                    animator.SetBool("ToWave", true);
                }
            }
        }

        // During the attack animations, bag item 0 is fetched into the left hand and switched on
        // every frame; once they end, it is switched off and returned to the bag.
        if (currentStateInfo.IsName("SleepRightAttack") || currentStateInfo.IsName("SleepUpAttack"))
        {
            useWeaponIndex = 0;
            weapon = bag.GetItem(useWeaponIndex);
            weapon.transform.parent = leftHand;
            weapon.transform.position = leftHand.position;
            weapon.GetComponent<Insecticide>().spoutPos.GetComponent<LookTarget>().target = GameManager.instance.player.transform;
            weapon.GetComponent<IHumanWeapon>().use = true;
        }
        else if (weapon != null)
        {
            weapon.GetComponent<IHumanWeapon>().use = false;
            bag.SetItem(weapon);
            weapon = null;
        }

        // At exactly zero endurance, the InBed bool is cleared so the animator can play her out of
        // bed.
        if (enduranceCount == 0)
        {
            if (animator.GetBool("InBed"))
                changingFace.Play("OpenEye");

            animator.SetBool("InBed", false);
        }
        // Waking is confirmed when layer 0 is heading into Move: the endurance is rerolled for the
        // next sleep and she starts chasing.
        if (nextStateInfo.IsName("Move"))
        {
            GameManager.instance.player.GetComponent<PlayerManager>().Found();

            human.sleep = false;

            enduranceCount = UnityEngine.Random.Range(enduranceMinCount, enduranceMaxCount);
            enduranceTime = UnityEngine.Random.Range(enduraceMinTime, enduraceMaxTime);

            state = State.GoPlayer;
        }
    }

    /// <summary>
    /// Plays the close-eye face as she lies down, switches to the sleeping face once it finishes,
    /// and now and then requests a new sleep pose.
    /// </summary>
    public void Sleeping()
    {
        Animator animator = human.animator;

        if (animator.GetNextAnimatorStateInfo(0).IsName("SleepUp") && animator.GetCurrentAnimatorStateInfo(0).IsName("GoBed"))
        {
            changingFace.Play("CloseEye");
        }
        else if (changingFace.IsPlaying("CloseEye") && changingFace.GetCurrentAnimaNormalTime() > 1)
        {
            changingFace.Play("Sleeping");
        }

        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        // A pose is picked only when no requested pose is still pending, meaning each of right and
        // climb is either not requested or already showing.
        if(info.IsName("SleepRight") || !animator.GetBool("ToRightSleep"))
        {
            if (info.IsName("SleepClimb") || !animator.GetBool("ToClimbSleep"))
            {
                // Range(0f, 1000f) > 998.5 passes on about 0.15% of frames; at 60 frames a second
                // that is roughly once every 11 seconds.
                if (UnityEngine.Random.Range(0f, 1000f) > 998.5)
                {
                    // A pending wave or spray takes priority, so the pose change is skipped this
                    // frame.
                    if (animator.GetBool("SleepAttack") || animator.GetBool("ToWave"))
                    {
                        return;
                    }

                    // The integer range 0 to 3 yields 0, 1 or 2, which clears both pose bools,
                    // requests the right side, or requests the climb.
                    int sleepPose = UnityEngine.Random.Range(0, 3);
                    switch (sleepPose)
                    {
                        case 0:
                            animator.SetBool("ToRightSleep", false);
                            animator.SetBool("ToClimbSleep", false);
                            break;
                        case 1:
                            animator.SetBool("ToRightSleep", true);
                            animator.SetBool("ToClimbSleep", false);
                            break;
                        case 2:
                            animator.SetBool("ToRightSleep", false);
                            animator.SetBool("ToClimbSleep", true);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
