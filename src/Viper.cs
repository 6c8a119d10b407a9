/*
 * Fires a PoisonArrow per shot, plus one built with 0.5 under DoubleShot; the last arrow's result
 * is returned.
 */
using UnityEngine;

public class Viper : Bow
{
	public Viper():
		base()
	{}

	void Start()
	{
		Type = Item.Weapon.W_VIPER;
		
		reset();
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();

		string prefab = "PoisonArrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}
		
		return shotArrow(1, x, y, prefab);
	}
}
