/*
 * Stronger AntennaEyes with its own kind and nearly double HP (950 to 1800); it inherits the
 * parent's HP bar height.
 */
using UnityEngine;



public class AntennaEyesKing : AntennaEyes
{
    public AntennaEyesKing()
        : base()
    {

    }

    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.AntennaEyesKing;
        speed = 4f;
        atk = 20;
        atkSpeed = 1.0f;
        atkRange = 1f;
        hp = 1800f;
        gold = 100;
        exp = 100;
        def = 20;
    }
}
