/*
 * Tougher AxZombie (4000 HP against 1900). Its AwakePoolItem repeats the parent's weapon setup
 * instead of calling base, so changes to that setup must be made in both.
 */
using UnityEngine;



/// <summary>
/// AxZombieKing
/// </summary>
public class AxZombieKing : AxZombie
{
    public AxZombieKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.IceFurnace;
        kind = MonsterEnum.Kind.AxZombieKing;

        speed = 3.25f;
        atk = 60;
        atkSpeed = 2.0f;
        atkRange = 3.1f;
        hp = 4000f;
        gold = 120;
        exp = 170;
        def = 40;

        weaponCollider.enabled = true;
        enableWeapon = false;

        // This guard keeps a second relay component from being added when the pooled object is
        // awakened again.
        if (weaponCollider.GetComponent<MonsterOnCollisionPlayer>() == null)
        {
            weaponCollider.gameObject.AddComponent<MonsterOnCollisionPlayer>();
        }

        weaponCollider.GetComponent<MonsterOnCollisionPlayer>().monster = this;
    }
}
