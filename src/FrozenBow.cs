/*
 * A Bow that fires IceArrow prefabs, adding a second arrow 0.5 above when the archer's DoubleShot
 * flag is set.
 */
using UnityEngine;

public class FrozenBow : Bow
{
	public FrozenBow():
		base()
	{}

	void Start()
	{
		Type = Item.Weapon.W_FROZENBOW;
		
		reset();
	}

	public override float shot(float x, float y)
	{
		if (IsAttackable == false)
		{
			return 0;
		}

		resetShotTime();

		string prefab = "IceArrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}
		
		return shotArrow(1, x, y, prefab);
	}
}
