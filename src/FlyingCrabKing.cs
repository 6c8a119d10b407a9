/*
 * A slightly faster, tougher flying crab. It repeats the parent's start reset and HP bar height
 * and inherits all other behaviour.
 */
using UnityEngine;

public class FlyingCrabKing : FlyingCrab
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.FlyingCrabKing;
        speed = 3.1f;
        atk = 25;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 800f;
		gold = 25;
        exp = 70;
        def = 15;
    }

	public override void StartPoolItem()
    {
		init();
		HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
    }
}
