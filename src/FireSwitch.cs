/*
 * Lights a fire once something tagged "Fire" enters its trigger. This code only ever sets the flag
 * to true. On the following Update, it copies the lit material onto the fire point and shows the
 * light.
 */
using UnityEngine;

public class FireSwitch : MonoBehaviour
{
    public bool open;
    public Material firePointMaterial;
    public MeshRenderer firePoint;
    public GameObject fireLight;

    void Start()
    {
        fireLight.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (open)
        {
            if (!fireLight.activeInHierarchy)
            {
                firePoint.materials[0].CopyPropertiesFromMaterial(firePointMaterial);
                fireLight.SetActive(true);
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Fire")
        {
            if (!open)
                open = true;
        }
    }
}
