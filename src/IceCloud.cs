/*
 * Freezing area effect. One frame after it starts, it plays its sound and applies a FrozenNerf to
 * every monster with a layer-10 collider inside radius. A monster without one gets a new nerf,
 * which is initialised first. Each nerf then gets FrozenTime as its time and 0.25 s as its tick.
 * CloudRange reads and writes radius directly, while Damage and FrozenTime are kept in SimpleEnc
 * form.
 */
using UnityEngine;
using System.Collections;

public class IceCloud : EffectPool
{
	public float radius;
	public float damage;
	public float frozenTime;
	public float cloudSize;
	public ParticleSystem[] sizableParticle;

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

	public float FrozenTime
	{
		get
		{
			return SimpleEnc.decUFloat(frozenTime);
		}
		
		set
		{
			frozenTime = SimpleEnc.encUFloat(value);
		}
	}

	public float CloudRange
	{
		get
		{
			return radius;
		}
		
		set
		{
			radius = value;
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
		// Waiting a frame lets the arrow set FrozenTime and CloudRange after Obtain.
		yield return null;	
		audio.Play();
		
		// Zero direction cast over radius: the hits are colliders overlapping the circle at the
		// cloud's position.
		RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position,radius,Vector2.zero,radius,1<<10);
		
		for(int i = 0; i < hits.Length; i++)
		{
			Monster monster = hits[i].transform.parent.GetComponent<Monster>();
			
			if(monster==null) { monster = hits[i].transform.GetComponent<Monster>(); }
			
			if(monster != null)
			{
				FrozenNerf frozen = monster.GetComponent<FrozenNerf>();
				if(frozen == null){
					// init runs only on a newly added nerf; an existing one just gets setTime and
					// setTick again.
					frozen = monster.gameObject.AddComponent<FrozenNerf>();
					frozen.init();
				}
				frozen.setTime(FrozenTime);
				frozen.setTick(0.25f);
			}
		}
	}
}
