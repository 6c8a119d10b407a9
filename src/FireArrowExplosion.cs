/*
 * Area damage effect. One frame after it starts from the pool, it hits every monster whose
 * layer-10 collider overlaps a circle of size radius around it. The damage per monster is Damage,
 * which is kept in SimpleEnc form.
 */
using UnityEngine;
using System.Collections;

public class FireArrowExplosion : EffectPool 
{
	public float radius;
	public float damage;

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
	}

	public override void StartPoolItem()
	{
		StopCoroutine(boom());
		StartCoroutine(boom());
	}

	IEnumerator boom()
	{
		// Waiting a frame lets the code that obtained the effect set Damage and position first.
		yield return null;
		
		RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position,radius,Vector2.zero,radius,1<<10);
		
		for(int i = 0; i < hits.Length; i++)
		{
			Monster monster = hits[i].transform.parent.GetComponent<Monster>();
			
			if(monster==null) { monster = hits[i].transform.GetComponent<Monster>(); }
			
			if(monster != null)
			{
				monster.damaged(hits[i].collider,Damage,0.1f);
			}
		}
	}
}
