/*
 * Bow whose Start sets Type to W_WOODENBOW, then calls reset.
 */
using UnityEngine;

public class WoodenBow : Bow
{
	public WoodenBow():
		base()
	{
	}

	void Start()
	{
		Type = Item.Weapon.W_WOODENBOW;

		reset();
	}
}
