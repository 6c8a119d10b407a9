/*
 * A pooled blast that starts one frame after StartPoolItem. It damages the Monster behind every
 * layer-10 collider within radius, with 0.1 knockback. AwakePoolItem restores radius to its
 * inspector value, so a radius widened for one use does not carry over.
 */
using UnityEngine;
using System.Collections;

public class BazookaExplosion : EffectPool
{
	public float radius = 3f;

	private float defaultRadius;
	private float damage = SimpleEnc.encUFloat(0f);

	void Awake()
	{
		defaultRadius = radius;
	}

	public float Damage
	{
		get
		{
			return SimpleEnc.decUFloat(damage);
		}

		set
		{
			damage = SimpleEnc.encUFloat(value);
		}
	}

	public override void AwakePoolItem()
	{
		base.AwakePoolItem();
		radius = defaultRadius;
	}

	public override void StartPoolItem()
	{
		StartCoroutine(boom());
	}

	// a frame later, once the thrower has set Damage and radius
	IEnumerator boom()
	{
		yield return null;

		RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, radius, Vector2.zero, 0f, 1 << 10);

		for (int i = 0; i < hits.Length; i++)
		{
			// The Monster may sit on the hit object or on its parent. A monster with several
			// colliders in range is damaged once per collider.
			Monster monster = hits[i].transform.GetComponent<Monster>();

			if (monster == null && hits[i].transform.parent != null)
			{
				monster = hits[i].transform.parent.GetComponent<Monster>();
			}

			if (monster != null)
			{
				monster.damaged(hits[i].collider, Damage, 0.1f);
			}
		}
	}
}
