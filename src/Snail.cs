/*
 * Slow, armoured walker. Hits that land on its armour collider are reduced by a third, while head
 * shots and other hits pass through unchanged.
 */
using UnityEngine;



/// <summary>
/// Snail
/// </summary>
public class Snail : Zombie
{
	public Snail()
		: base()
	{

	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.Walk;
		kind = MonsterEnum.Kind.Snail;

		speed = 2f;
		atk = 30;
		atkSpeed = 1.0f;
		atkRange = 1f;
		hp = 600f;
		gold = 25;
		exp = 50;
		def = 30;
	}

	public override void StartPoolItem()
	{
		// Uses init() rather than base.StartPoolItem, so only init's setup plus this HP bar height
		// applies.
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
			// Example: 90 damage on the armour becomes 60.
			return base.damaged(collider, value / 1.5f, nockbackValue);
		}
		else
		{
			return base.damaged(collider, value, nockbackValue);
		}
	}
}
