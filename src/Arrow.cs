/*
 * Moves a pooled projectile each physics step under doubled gravity, weakened by
 * ignoreGravityValue, and turns it to face its motion. Each step a short ray toward -x checks
 * layers 9 and 14. On a hit it damages the Monster on the collider's parent, then returns to the
 * pool. After one second of flight it is also released once it is more than 50 pixels off screen.
 * AwakePoolItem clears the flight state on every reuse.
 */
using UnityEngine;

public class Arrow : MonoBehaviour, IPoolItem
{
	/// <summary>
	/// Points straight down at 2 × 9.81 = 19.62 units/s².
	/// </summary>
	protected static Vector3 gravity = Vector3.up * -9.81f * 2f;

	public Vector3 velocity;

	public bool flipHorizen = false;

	/// <summary>
	/// 0 keeps full gravity and 1 cancels it; 0.5 halves the pull to 9.81.
	/// </summary>
	public float ignoreGravityValue;

	protected float drag = 0;
	protected bool moving = false;
	protected float time = 0;
	protected float screenOutTime = 0;

	private float damage = SimpleEnc.encUFloat(0f);

	protected PlayerDefaultData.Weapon Status{get;set;}

	public virtual void AwakePoolItem()
	{
		velocity = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		moving = true;
		flipHorizen = false;
		time = 0f;
		screenOutTime = 0f;
		ignoreGravityValue = 0;
	}

	public virtual void StartPoolItem()
	{
	}

	void FixedUpdate()
	{
		if(moving && !GameMap.IsPause)
		{
			time += Time.fixedDeltaTime;

			velocity += gravity * (1 - ignoreGravityValue) * Time.fixedDeltaTime;
			// While drag is 0, Pow returns 0 for the positive exponent, so the velocity is left
			// unchanged.
			velocity -= velocity * Mathf.Pow(drag,(time + Time.deltaTime) / time);
			Vector3 moveByVelocity = velocity * Time.deltaTime;

			transform.LookAt(transform.position + moveByVelocity);
			transform.position += moveByVelocity;
			// Rebuilds the rotation from the LookAt pitch: x becomes a negated z tilt, and y is
			// 180 when flipHorizen is set.
			transform.localEulerAngles = new Vector3(0f,flipHorizen?180:0,-transform.localEulerAngles.x);

			RaycastHit2D hitsObject = Physics2D.Raycast(transform.position,-Vector2.right,0.2f,1<<9 | 1<<14);

			if(hitsObject.collider!=null)
			{
				Transform parent = hitsObject.collider.transform.parent;
				Monster hitMonster = parent != null ? parent.GetComponent<Monster>() : null;

				if(hitMonster!=null)
				{
					onDamage(hitMonster,hitsObject.collider);
				}

				// Any collider on these layers ends the flight, even one without a Monster above
				// it.
				ObjectPool.Release(gameObject);
				return;
			}

			screenOutTime += Time.deltaTime;

			if(screenOutTime >= 1.0f)
			{
				Vector3 position = Camera.mainCamera.WorldToScreenPoint(transform.position);

				// A 50-pixel margin outside the screen is allowed before release.
				if(position.x < -50f || position.x > Screen.width + 50 || position.y < -50f || position.y > Screen.height + 50)
				{
					ObjectPool.Release(gameObject);
				}
			}
		}
	}

	protected virtual void onDamage(Monster monster,Collider2D collider)
	{
		monster.damaged(collider, Damage, PlayerData.Archer.NockBack);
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
}
