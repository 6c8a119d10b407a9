/*
 * A Bow that spawns BombArrow prefabs, adding a second arrow 0.5 above when the archer's
 * DoubleShot flag is set.
 */
using UnityEngine;

public class DoubleB : Bow
{
	public DoubleB():
		base()
	{
	}

	void Start()
	{
		Type = Item.Weapon.W_DOUBLEB;

		reset();
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}
		
		resetShotTime();
		string prefab = "BombArrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}
		
		return shotArrow(1, x, y, prefab);
	}
}
