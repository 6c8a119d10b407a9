/*
 * The damage entry that takes the hit collider, amount and knockback, the arguments Gun, Arrow and
 * BazookaExplosion pass.
 */
using UnityEngine;

public interface IMonster
{
	float damaged(Collider2D collider, float value, float nockbackValue);
}
