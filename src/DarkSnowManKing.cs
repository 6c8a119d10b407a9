/*
 * Boss form of DarkSnowMan with 5300 HP and attack 70, so a weapon hit deals 140 through SnowMan's
 * doubling.
 */
using UnityEngine;



/// <summary>
/// DarkSnowManKing
/// </summary>
public class DarkSnowManKing : DarkSnowMan
{
    public DarkSnowManKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.DarkSnowManKing;

        speed = 4.5f;
        atk = 70;
        atkSpeed = 2f;
        atkRange = 6f;
        hp = 5300f;
        gold = 150;
        exp = 180;
        def = 30;

        weaponCollider.enabled = true;
        enableWeapon = false;

        // This guard stops each pool reuse from adding another relay; the monster reference is
        // reset every time.
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }
}
