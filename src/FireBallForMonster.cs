/*
 * Monster projectile that moves along local X by speed times dir each frame and returns to the
 * pool at destroyTime. Its trail fades in over fadeTime, holds for fadeStayTime, then fades out
 * over another fadeTime. Touching an object tagged "Player" spawns a FireBallExplosion, releases
 * the ball and damages the player by the value passed to setDamage. Particles pause while the game
 * is paused, and setting resetFlag restarts the ball on the next Update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FireBallForMonster : MonoBehaviour ,IPoolItem 
{
	public bool resetFlag = false;
	public ParticleSystem[] particles;
	public TrailRenderer trails;
	public float destroyTime;
	public float speed;
	public float fadeTime;
	public int dir = 1;
	public float fadeStayTime = 2f;
	private float fadePercent = 0f;
	private float fadeLastTime = 0f;
	
	private float time;
	private float damage;

	public virtual void AwakePoolItem()
	{
		reset ();
	}
	
	public virtual void StartPoolItem()
	{
	}

	/// <summary>
	/// Clears and restarts each particle system so a reused ball does not show the previous
	/// flight's particles.
	/// </summary>
	void reset()
	{
		time = 0f;
		fadeLastTime = 0f;
		dir = 1;
		resetFlag = false;
		for(int i = 0; i < particles.Length; i++)
		{
			particles[i].Clear();
			particles[i].Play();
		}
		
		if(trails != null)
		{
			if(trails.time < 0f)
			{
				// Subtracting the value from itself turns a negative trail time into 0.
				trails.time -= trails.time;
			}
		}
		
		collider2D.enabled = true;
	}

	void Update()
	{
		if(GameMap.IsPause)
		{
			for(int i = 0; i < particles.Length; i++)
			{
				particles[i].Pause();
			}
			// Returning here stops movement and the fade timers as well as the particles.
			return;
		}
		else
		{
			for(int i = 0; i < particles.Length; i++)
			{
				if(particles[i].isPaused)
				{
					particles[i].Play();
				}
			}
		}

		if(resetFlag){
			reset ();
		}
		
		time += Time.deltaTime;
		
		transform.Translate(speed * dir * Time.deltaTime,0,0);
		
		if(time <= fadeTime)
		{
			// For example, with fadeTime 0.5 at time 0.25 the trail alpha is 0.5.
			fadePercent = time/fadeTime;
			trails.material.color = new Color(0.5f,0.5f,0.5f,fadePercent);
		}	
		
		if(time > fadeTime && time < fadeTime + fadeStayTime)
		{
			trails.material.color = new Color(0.5f,0.5f,0.5f,1f);
		}
		
		if(time >= fadeTime + fadeStayTime && time < fadeTime + fadeStayTime + fadeTime)
		{
			// fadeLastTime counts only this phase, so with fadeTime 0.5 alpha falls from 1 to 0
			// over the half second after fadeTime + fadeStayTime.
			fadeLastTime += Time.deltaTime;
			fadePercent = 1.0f - fadeLastTime / fadeTime;
			trails.material.color = new Color(0.5f,0.5f,0.5f,fadePercent);
		}
		
		// Release happens at destroyTime whatever the fade phase, so a destroyTime below the fade
		// total cuts the fade short.
		if(time >= destroyTime)
		{
			ObjectPool.Release(gameObject);
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag.Equals("Player"))
		{
			GameObject exlposion = ObjectPool.Obtain("FireBallExplosion");
			exlposion.transform.position = transform.position;
			ObjectPool.Release(gameObject);
			GameMap.Player.damaged(damage);
		}
	}
	
	public void setDamage(float damage)
	{
		this.damage = damage;
	}
}
