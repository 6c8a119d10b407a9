/*
 * A tougher black worm with higher stats and reduced knockback. It repeats the parent's start
 * reset and inherits its death handling.
 */
using UnityEngine;

public class BlackWormKing : BlackWorm
{
	public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.BlackWormKing;
        speed = 2.5f;
        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 1200f;
		gold = 70;
        exp = 200;
        def = 35;
        nockbackValue = 0.05f;
    }

	public override void StartPoolItem()
	{
		init();
		HPBar.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        EnableCollider = true;
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
	}
}
