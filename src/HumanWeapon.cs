/*
 * Melee hitbox that deals attack damage to a collider tagged Player entering its trigger, but only
 * while use is true.
 */
using UnityEngine;

public class HumanWeapon : MonoBehaviour, IHumanWeapon
{
    public int attack = 1;

    [SerializeField] private bool _use = false;

    public bool use
    {
        get { return _use; }
        set { _use = value; }
    }

    void Start()
    {
    }

    void Update()
    {
    }
    private void OnTriggerEnter(Collider collider)
    {
        print(collider.tag == "Player" && use);
        if (collider.tag == "Player" && use)
        {
            // The ?. skips Player colliders with no IDestructibleObjects.
            collider.GetComponent<IDestructibleObjects>()?.BeAttack(attack);
        }
    }
}
