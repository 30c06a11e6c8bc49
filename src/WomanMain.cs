/*
 * Animates a character's idle greeting and winks on timers. Every helloTime seconds, rerolled
 * between helloMinTime and helloMaxTime, it plays Hello on the face and on the animator of FBX[0].
 * It returns the face to Idel when the body starts heading back to Idel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WomanMain : MonoBehaviour
{
    public ChangingFace changingFace;
    public ChangingClothes changingClothes;

    float helloTimer = 0;
    float winkTimer = 0;

    public float helloMinTime = 1.0f;
    public float helloMaxTime = 3.0f;

    public float winkMinTime = 1.0f;
    public float winkMaxTime = 3.0f;

    float helloTime = 0;
    float winkTime = 0;

    public GameObject[] FBX;

    Animator animator;
    private void Start()
    {
        animator = FBX[0].GetComponent<Animator>();
        helloTimer = 0;
        winkTimer = 0;
        helloTime = UnityEngine.Random.Range(helloMinTime, helloMaxTime);
        winkTime = UnityEngine.Random.Range(winkMinTime, winkMaxTime);
    }

    private void Update()
    {
        float deltime = Time.deltaTime;

        helloTimer += deltime;
        if (helloTimer >= helloTime)
        {
            helloTimer = 0;
            helloTime = UnityEngine.Random.Range(helloMinTime, helloMaxTime);
            changingFace.Play("Hello", 0);
            animator.Play("Hello");
        }

        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Hello"))
        {
            if (animator.GetNextAnimatorStateInfo(0).IsName("Idel"))
                changingFace.Play("Idel");
        }

        winkTimer += deltime;
        // The wink timer keeps running outside Idel, so a wink that falls due during Hello plays
        // as soon as the body is back in Idel.
        if (winkTimer >= winkTime)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idel"))
            {
                winkTimer = 0;
                winkTime = UnityEngine.Random.Range(winkMinTime, winkMaxTime);
                changingFace.Play("Wink", 0);
            }
        }
    }
}
