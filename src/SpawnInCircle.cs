/*
 * Spawns Amount copies of Prefab at random points in a flat disc of Radius around this object
 * whenever DoIt is set. It then clears DoIt, so each request runs only once.
 */
using System;
using UnityEngine;

public class SpawnInCircle : MonoBehaviour
{
    public GameObject Prefab;
    public float Radius=1000.0f;
    public float Amount=10000.0f;
    public bool DoIt= false;
    private void Update()
    {
        if (DoIt && Prefab != null)
        {
            var center = transform.position;
            var rot = transform.rotation;
            for (int i = 0; i < Amount; i++)
            {
                var angle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
                Vector3 pos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
                // Taking the square root of the random factor spreads points evenly over the
                // disc's area instead of crowding them toward the center.
                pos =center+ pos*Mathf.Sqrt(UnityEngine.Random.Range(0f, 1f))*Radius;

                GameObject.Instantiate(Prefab, pos, rot, transform.parent);
            }
        }
        DoIt = false;
    }

}
