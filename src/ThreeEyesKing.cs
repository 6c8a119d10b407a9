/*
 * ThreeEyes boss. Calling base.AwakePoolItem restarts the eye blinking, then the king's kind and
 * stats (1100 HP, attack 35) overwrite the parent's.
 */
using UnityEngine;



/// <summary>
/// ThreeEyesKing
/// </summary>
public class ThreeEyesKing : ThreeEyes
{
    public ThreeEyesKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        base.AwakePoolItem();

        type = MonsterEnum.Type.IceFurnace;
        kind = MonsterEnum.Kind.ThreeEyesKing;

        speed = 2.5f;
        atk = 35;
        atkSpeed = 1.0f;
        atkRange = 1f;
        hp = 1100f;
        gold = 70;
        exp = 60;
        def = 20;
    }
}
