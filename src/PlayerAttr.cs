/*
 * Asset holding one character's stats. InitPlayer copies them onto the PlayerManager and
 * PlayerController of the given object, starts hp at full, uses speed for both forward and turn
 * speed, and switches the visible model to id.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="PlayerAttr",menuName ="Attr/Player",order = 0)]
public class PlayerAttr : ScriptableObject
{
    public int id;
    public new string name;
    public int maxHp = 100;
    public float smokingTime = 4;
    public float speed = 0.01f;
    public int attack = 1;

    public void InitPlayer(GameObject player)
    {
        PlayerManager pm= player.GetComponent<PlayerManager>();
        PlayerController pc = player.GetComponent<PlayerController>();
        pm.maxHp = maxHp;
        pm.hp = maxHp;
        pc.forwardSpeed = speed;
        pc.turnSpeed = speed;
        pm.attack = attack;
        pm.ChangeFBX(id);
    }
}
