/*
 * A tougher red slime with reduced knockback. From world 4 on, its stats are replaced with a
 * higher set.
 */
using UnityEngine;

public class RedSlimeKing : RedSlime
{
    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.RedSlimeKing;
        speed = 2f;
        atk = 10;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 550f;
        gold = 25;
        exp = 100;
		def = 8;
		nockbackValue = 0.05f;
		if (GameMap.World >= 4)
		{
			hp = 2000f;
			gold = 35;
			exp = 60;
			def = 15;
		}
    }
}
