/*
 * Ice variant of Arrow that flies under scaled gravity, turns along its motion and casts a short
 * ray against layers 9 and 14. On impact it damages the monster hit, if any, spawns an IceCloud
 * and returns to the pool. The cloud's freeze time and radius come from the frozen bow's "frozen
 * time" and "ice arrow" skill values. An arrow that has flown a second and is more than 50 px off
 * screen is also released.
 */
using UnityEngine;

public class IceArrow : Arrow
{
	public override void StartPoolItem()
	{			
		base.StartPoolItem();
		// Status supplies both IceCloud values on impact, so it must be set before the arrow can
		// hit.
		Status = PlayerData.Archer.getWeapon (Item.Weapon.W_FROZENBOW);
	}
	
	override protected void onDamage(Monster monster,Collider2D collider)
	{
		monster.damaged(collider , Damage, PlayerData.Archer.NockBack);
	}
	
	void FixedUpdate()
	{		
		if(moving && !GameMap.IsPause)
		{			
			time += Time.fixedDeltaTime;
			
			velocity += gravity * (1 - ignoreGravityValue) * Time.fixedDeltaTime ;
			// time is positive by now, so the exponent is above 1; with drag at 0 this leaves
			// velocity unchanged.
			velocity -= velocity * Mathf.Pow(drag,(time + Time.deltaTime)/time);
			Vector3 moveByVelocity = velocity * Time.deltaTime;
			
			transform.LookAt(transform.position + moveByVelocity);
			transform.position += moveByVelocity;
			// The LookAt X tilt is moved onto Z for the 2D plane, and Y 180 mirrors the sprite
			// when flipped.
			transform.localEulerAngles = new Vector3(0f,flipHorizen?180:0,-transform.localEulerAngles.x);
			
			RaycastHit2D hitsObject = Physics2D.Raycast(transform.position , -Vector2.right, 0.2f,1<<9 | 1<<14);
			
			if(hitsObject.collider!=null)
			{
				Monster hitMonster = hitsObject.collider.transform.parent.GetComponent<Monster>();
				if(hitMonster!=null)
				{
					onDamage(hitMonster, hitsObject.collider);
				}

				GameObject effectExplode = ObjectPool.Obtain("IceCloud");
				// Parenting and then unparenting drops the cloud at the arrow's world position,
				// detached.
				effectExplode.transform.parent = transform;
				effectExplode.transform.localPosition = Vector3.zero;
				effectExplode.transform.parent = null;

				effectExplode.GetComponent<IceCloud>().FrozenTime = Status.getSkillValue("frozen time");
				// This value becomes the cloud's radius.
				effectExplode.GetComponent<IceCloud>().CloudRange = Status.getSkillValue("ice arrow");
				
				velocity = new Vector3(velocity.x,0f,0f);
				moving = false;
				ObjectPool.Release(gameObject);
				// Returning skips the off-screen check for the arrow that was just released.
				return;
			}
			
			screenOutTime += Time.deltaTime;
			
			// Off-screen release starts after a second of flight and allows a 50 px margin.
			if(screenOutTime >= 1.0f)
			{
				bool isScreenOut = false;
				Vector3 position = Camera.mainCamera.WorldToScreenPoint(transform.position);
				if(position.x < -50f)
				{
					isScreenOut = true;
				}
				else if(position.x > Screen.width + 50)
				{
					isScreenOut = true;
				}
				else if(position.y < -50f)
				{
					isScreenOut = true;
				}
				else if(position.y > Screen.height + 50)
				{
					isScreenOut = true;
				}
				
				if(isScreenOut)
				{
					ObjectPool.Release(gameObject);	
				}
			}
		}		
	}	
}
