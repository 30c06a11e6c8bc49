/*
 * Moves an object by the Horizontal and Vertical input axes, relative to the main camera. It can
 * also turn the object toward the move direction with damping. When a sphere is set, it then snaps
 * the object onto that sphere's surface and aligns its up with the surface normal.
 */
using UnityEngine;
using Cinemachine.Utility;

public class PlayerMoveOnSphere : MonoBehaviour
{
    public float speed = 5.0f;
    public bool rotatePlayer = true;
    public float rotationDamping= 0.5f;

    public SphereCollider Sphere;

    private void Update()
    {
        Vector3 dir = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        if (dir.magnitude > 0)
        {
            dir = Camera.main.transform.rotation * dir;
            if (dir.magnitude > 0.001f)
            {
                transform.position += dir * (speed * Time.deltaTime);

                if (rotatePlayer)
                {
                    var damp = Damper.Damp(1, rotationDamping, Time.deltaTime);
                    var localWeightedForward = dir.normalized;
                    var rot = Quaternion.LookRotation(localWeightedForward, transform.up);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rot, damp);
                }
            }
        }

        if (Sphere != null)
        {
            var up = transform.position-Sphere.transform.position;
            up = up.normalized;
            // Projecting the old forward onto the plane normal to up keeps the heading while
            // standing the object upright.
            var forward = transform.forward.ProjectOntoPlane(up);

            // The object sits half its local Y scale above the radius. For example, radius 10 and
            // scale 2 put its center 11 units from the sphere's center.
            transform.position = Sphere.transform.position+up*(Sphere.radius+ transform.localScale.y/2);
            transform.rotation = Quaternion.LookRotation(forward, up);
        }        

    }

}
