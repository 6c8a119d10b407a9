/*
 * A stronger blue slime variant with its own stats, which rise again when the current world is 4
 * or higher.
 */
using UnityEngine;

public class RedSlime : BlueSlime
{
    public override void AwakePoolItem()
    {
        type = MonsterEnum.Type.Walk;
        kind = MonsterEnum.Kind.RedSlime;
        speed = 2f;
        atk = 7;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 60f;
        gold = 8;
        exp = 17;
        def = 1;
		if (GameMap.World >= 4)
		{
			hp = 1600f;
			gold = 20;
			exp = 50;
			def = 15;
		}
    }
}
