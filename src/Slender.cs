/*
 * A Bow that fires PiercingArrow; with DoubleShot on, an extra shotArrow call comes first, and
 * only the last call's result is returned.
 */
using UnityEngine;

public class Slender : Bow
{
	public Slender():
		base()
	{}

	void Start()
	{
		Type = Item.Weapon.W_SLENDER;
		
		reset();
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();

		string prefab = "PiercingArrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}
		
		return shotArrow(1, x, y, prefab);
	}
}
