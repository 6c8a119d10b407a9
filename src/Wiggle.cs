/*
 * Bow whose Start sets Type to W_WIGGLE, then calls reset.
 */
using UnityEngine;

public class Wiggle : Bow
{
	public Wiggle():
		base()
	{
	}

	void Start()
	{
		Type = Item.Weapon.W_WIGGLE;

		reset();
	}
}
