/*
 * Tougher Snail with 1500 HP and attack 35. It inherits the armour reduction, so a 90-point armour
 * hit still arrives as 60.
 */
using UnityEngine;



/// <summary>
/// SnailKing
/// </summary>
public class SnailKing : Snail
{
    public SnailKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.SnailKing;

        speed = 2f;
        atk = 35;
        atkSpeed = 1.0f;
        atkRange = 1f;
        hp = 1500f;
        gold = 35;
        exp = 70;
        def = 30;
    }

    public override void StartPoolItem()
    {
        // Repeats Snail's init-only start instead of inheriting it.
        init();
        HPBar.transform.localPosition = new Vector3(0f, 4.25f, 0f);
    }
}
