/*
 * Pooled-object hooks: Arrow and EffectPool reset their state in AwakePoolItem, and
 * BazookaExplosion starts its blast in StartPoolItem.
 */
using UnityEngine;

public interface IPoolItem
{
	void AwakePoolItem();
	void StartPoolItem();
}
