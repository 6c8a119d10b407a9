/*
 * Boss SnowMan with attack 50, so weapon hits deal 100 and body contact 37.5 through SnowMan's
 * trigger handler. Its awake repeats the weapon wiring.
 */
using UnityEngine;



/// <summary>
/// SnowManKing
/// </summary>
public class SnowManKing : SnowMan
{
    public SnowManKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.SnowManKing;

        speed = 3.5f;
        atk = 50;
        atkSpeed = 2f;
        atkRange = 5.5f;
        hp = 2000f;
        gold = 100;
        exp = 120;
        def = 25;

        weaponCollider.enabled = true;
        enableWeapon = false;

        // This prevents duplicate relay components when the pooled object is reused.
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }
}
