/*
 * Toggles a bathtub's switch animation and water-drain animation together. Both animators are put
 * into playback mode at Start.
 */
using RootMotion;
using RootMotion.FinalIK;

using UnityEngine;

public class BathubSwitch : MonoBehaviour,ISwitch
{
    public bool open;
    public Animator waterLoseAnima;
    public Animator switchAnima;
    void Start()
    {
        switchAnima.StartPlayback();
        waterLoseAnima.StartPlayback();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void Switch()
    {
        open = !open;
        if (switchAnima.GetCurrentAnimatorStateInfo(0).IsName("Switch"))
        {
            // Once the Switch clip has finished (normalized time past 1), both clips play
            // backwards from their end. Otherwise both restart forwards from the beginning.
            if (switchAnima.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
            {
                waterLoseAnima.speed = -1;
                switchAnima.speed = -1;
                waterLoseAnima.Play("WaterLose", 0, 1);
                switchAnima.Play("Switch", 0, 1);

                return;
            }
        }
        waterLoseAnima.speed = 1;
        switchAnima.speed = 1;
        waterLoseAnima.Play("WaterLose", 0, 0);
        switchAnima.Play("Switch", 0, 0);

    }

}
