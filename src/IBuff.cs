/*
 * An effect that remove ends; FrozenNerf unlocks the monster there and destroys itself.
 */
using UnityEngine;

public interface IBuff
{
	void remove();
}
