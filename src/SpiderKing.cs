/*
 * Spider boss that calls base.AwakePoolItem for Spider's weapon wiring, then overwrites kind and
 * stats with slower, tougher values.
 */
using UnityEngine;



/// <summary>
/// SpiderKing
/// </summary>
public class SpiderKing : Spider
{
    public SpiderKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        base.AwakePoolItem();

        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.SpiderKing;

        speed = 2.5f;
        atk = 40;
        atkSpeed = 1.0f;
        atkRange = 5.5f;
        hp = 3000f;
        gold = 110;
        exp = 120;
        def = 30;
    }
}
