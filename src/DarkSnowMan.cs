/*
 * Stronger SnowMan variant. It inherits SnowMan's doubled weapon damage, 0.75 body damage and HP
 * bar height, and repeats the weapon collider wiring in its own awake.
 */
using UnityEngine;



/// <summary>
/// DarkSnowMan
/// </summary>
public class DarkSnowMan : SnowMan
{
    public DarkSnowMan()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.DarkSnowMan;

        speed = 4.5f;
        atk = 60;
        atkSpeed = 2f;
        atkRange = 6f;
        hp = 2300f;
        gold = 60;
        exp = 120;
        def = 25;

        weaponCollider.enabled = true;
        enableWeapon = false;

        // Checking first keeps a single relay component across repeated pool awakes.
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }
}
