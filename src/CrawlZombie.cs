/*
 * Ice-furnace crawling monster that uses the zombie base's behaviour.
 */
using UnityEngine;



/// <summary>
/// CrawlZombie
/// </summary>
public class CrawlZombie : Zombie
{
	public CrawlZombie()
		: base()
	{

	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.IceFurnace;
		kind = MonsterEnum.Kind.CrawlZombie;

		speed = 4.2f;
		atk = 37;
		atkSpeed = 1.0f;
		atkRange = 1f;
		hp = 1800f;
		gold = 40;
		exp = 100;
		def = 10;
	}

	public override void StartPoolItem()
	{
		// Calls init() directly instead of base.StartPoolItem, so this method sets the collider,
		// walk loop and HP bar height itself.
		init();
		HPBar.transform.localPosition = new Vector3(0f, 3.25f, 0f);
		EnableCollider = true;

		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
	}
}
