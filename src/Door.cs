/*
 * Drives a door's Open animation from the open flag. Update plays the animation forwards or
 * backwards from the matching end only when the flag changes. FixedUpdate disables the blocking
 * collider while the door is open.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public bool open;
    private bool lastOpen;
    private  Animator animator;
    public Collider doorCollider;
    void Start()
    {
        animator = GetComponent<Animator>();
        animator.speed = 0;
        animator.StartPlayback();
    }

    // Update is called once per frame
    void Update()
    {
        if (open == lastOpen)
            return;
        lastOpen = open;
        if (open)
        {
            animator.speed = 1;
            animator.Play("Open", 0, 0);
        }
        else
        {
            animator.speed = -1;
            animator.Play("Open", 0, 1);
        }
    }
    private void FixedUpdate()
    {
        if (open)
            doorCollider.enabled = false;
        else
            doorCollider.enabled = true;
    }
}
