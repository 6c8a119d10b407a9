/*
 * Shoots ZombieArrows like Viper: one per shot, a second built with 0.5 under DoubleShot, and only
 * the last arrow's result is returned.
 */
using UnityEngine;

public class ZombieBone : Bow
{
	public ZombieBone():
		base()
	{}

	void Start()
	{
		Type = Item.Weapon.W_ZOMBIEBONE;
		
		reset();
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();

		string prefab = "ZombieArrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}
		
		return shotArrow(1, x, y, prefab);
	}
}
