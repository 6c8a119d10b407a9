/*
 * Walking monster that reuses the inherited zombie behaviour, with its stats reset on each pool
 * awake.
 */
using UnityEngine;



public class AntennaEyes : Zombie
{
	public AntennaEyes()
		: base()
	{
	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.Zombie;
		speed = 4f;
		atk = 20;
		atkSpeed = 1.0f;
		atkRange = 1f;
		hp = 950f;
		gold = 25;
		exp = 65;
		def = 20;
	}

	public override void StartPoolItem()
	{
		base.StartPoolItem();
		// This runs after base.StartPoolItem, so any HP bar position the base sets is replaced by
		// this height.
		HPBar.transform.localPosition = new Vector3(0f, 6f, 0f);
	}
}
