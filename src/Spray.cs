using UnityEngine;

public class Spray : MonoBehaviour
{
    public float diffusionVelocity = 0.01f;

    public Animator haloAnima;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 scale = transform.localScale;
        // Each axis grows by diffusionVelocity every frame, e.g. 0.01 over 60 frames adds 0.6.
        scale.x += diffusionVelocity;
        scale.y += diffusionVelocity;
        scale.z += diffusionVelocity;
        transform.localScale = scale;
    }
}
