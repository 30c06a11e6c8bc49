/*
 * Sprayer that, while use is true, spawns one sprayPre every attackTime seconds at spoutPos. Each
 * spray is launched along spoutPos's forward at spraySpeed and destroyed after desTime.
 */
using UnityEngine;

public class Insecticide : MonoBehaviour, IHumanWeapon
{
    public GameObject sprayPre; //喷雾对象
    public Transform spoutPos; //喷出位置

    public float spraySpeed = 1f; //喷雾速度
    public float attackTime = 1f; //喷雾时间
    public float desTime = 3f; //喷雾存在时间

    private AudioSource audioSource;
    private float staAttackTime;
    [SerializeField] private bool _use = false;

    public bool use
    {
        get { return _use; }
        set { _use = value; }
    }

    void Start()
    {
        // If use is already true at Start, the first spray waits attackTime. If use turns on after
        // that, the first spray fires on that frame.
        staAttackTime = Time.time;
        audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (use)
        {
            float time = Time.time;
            if (time - staAttackTime >= attackTime)
            {
                AudioManager.instance.PlaySound(audioSource, "InsecticideAttack");
                staAttackTime = time;
                GameObject spray = Object.Instantiate(sprayPre, spoutPos.position, spoutPos.rotation); //生成喷雾
                spray.GetComponent<Rigidbody>().velocity = spoutPos.transform.forward * spraySpeed; //设置速度
                // sprayPre must carry a Rigidbody and an IHumanWeapon; the spawned copy is marked
                // in use so it can deal damage.
                spray.GetComponent<IHumanWeapon>().use = true;
                Object.Destroy(spray, desTime);
            }
        }
    }
}
