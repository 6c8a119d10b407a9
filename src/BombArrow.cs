/*
 * An arrow that deals its normal hit and then spawns a BazookaExplosion at its position. The blast
 * deals the DOUBLEB weapon's "bomb" value.
 */
using UnityEngine;

public class BombArrow : Arrow
{
	public override void StartPoolItem()
	{
		base.StartPoolItem();
		// Status is read again on every reuse, so it follows the current Archer data.
		Status = PlayerData.Archer.getWeapon(Item.Weapon.W_DOUBLEB);
	}

	override protected void onDamage(Monster monster, Collider2D collider)
	{
		base.onDamage(monster, collider);

		GameObject effectExplode = ObjectPool.Obtain("BazookaExplosion");
		effectExplode.transform.position = transform.position;
		effectExplode.GetComponent<BazookaExplosion>().Damage = Status.getSkillValue("bomb");
	}
}
