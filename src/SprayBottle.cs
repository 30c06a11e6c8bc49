/*
 * While use is true, fires a spray prefab from spoutPos every sprayTime seconds, playing a sound
 * each time. Each spray moves along the spout's forward direction and is destroyed after desTime.
 * The timer starts in Start, so the first spray waits a full interval.
 */
using UnityEngine;

public class SprayBottle : MonoBehaviour, IHumanWeapon
{
    public GameObject sprayPre;

    public Transform spoutPos;

    public float spraySpeed = 1;

    public float sprayTime = 1f;

    public float desTime = 3f;

    [SerializeField]
    private bool _use;

    private AudioSource audioSource;

    private float staSprayTime;

    // Start is called before the first frame update
    void Start()
    {
        staSprayTime = Time.time;
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (use)
        {
            float time = Time.time;
            // Example: with sprayTime 1 and the last shot at 5.0, the next fires on the first
            // Update where Time.time is at least 6.0.
            if (time - staSprayTime >= sprayTime)
            {
                AudioManager.instance.PlaySound(audioSource, "InsecticideAttack");
                staSprayTime = time;
                GameObject spray = Instantiate(sprayPre, spoutPos.position, spoutPos.rotation);
                // The prefab must carry a Rigidbody, or GetComponent returns null and this line
                // throws.
                spray.GetComponent<Rigidbody>().velocity = spoutPos.transform.forward * spraySpeed;
                Destroy(spray, desTime);
            }
        }
    }

    public bool use
    {
        get
        {
            return _use;
        }
        set
        {
            _use = value;
        }
    }
}
