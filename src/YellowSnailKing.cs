/*
 * YellowSnail boss with 5000 HP and attack 65. Its start and damage overrides duplicate
 * YellowSnail's exactly, so armour hits still lose a third.
 */
using UnityEngine;



public class YellowSnailKing : YellowSnail
{
    public YellowSnailKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.YellowSnailKing;

        speed = 4.5f;
        atk = 65;
        hp = 5000f;
        gold = 190;
        exp = 200;
        def = 35;
    }

    public override void StartPoolItem()
    {
        // Only init plus the HP bar height; base.StartPoolItem is skipped.
        init();
        HPBar.transform.localPosition = new Vector3(0f, 4.25f, 0f);
    }

    public override float damaged(Collider2D collider, float value, float nockbackValue = 0.1f)
    {
        if (isHeadShot(collider))
        {
            return base.damaged(collider, value, nockbackValue);
        }
        else if (isArmorShot(collider))
        {
            // Example: 150 on the armour arrives as 100, while head shots and other colliders take
            // full damage.
            return base.damaged(collider, value / 1.5f, nockbackValue);
        }
        else
        {
            return base.damaged(collider, value, nockbackValue);
        }
    }
}
