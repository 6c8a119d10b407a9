/*
 * WoodenBow behaviour with its own weapon type, set before reset so the Status lookup uses it.
 */
using UnityEngine;

public class LongBow : WoodenBow
{
	public LongBow():
		base()
	{
	}

	void Start()
	{
		Type = Item.Weapon.W_LONGBOW;

		reset();
	}
}
