/*
 * A Bow that fires FireArrow prefabs: one extra 0.5 above for the archer's DoubleShot, and one 0.5
 * below when its own skill roll passes, so up to three per shot.
 */
using UnityEngine;

public class DragonTooth : Bow
{
	public DragonTooth():
		base()
	{}

	void Start()
	{
		Type = Item.Weapon.W_DRAGONTOOTH;
		
		reset();
	}

	public override float shot(float x, float y)
	{
		
		if (IsAttackable == false)
		{
			return 0;
		}
		
		resetShotTime();
		string prefab = "FireArrow";

		if (PlayerData.Archer.DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, 0.5f);
		}
		
		if (DoubleShot == true)
		{
			shotArrow(1, x, y, prefab, -0.5f);
		}
		
		return shotArrow(1, x, y, prefab);
	}

	public bool DoubleShot
	{
		get
		{
			// Each read rolls again; a value of 0.3 passes roughly 30% of the time.
			float doubleShotPropa = Status.getSkillValue("double shot");
			return doubleShotPropa >= MathUtil.random(0f, 1f);
		}
	}
}
