/*
 * Active grenade skill. Taken from the pool, it starts 2 units above the player and is thrown with
 * velocity (15, 7) under doubled gravity. On touching layer 9 or 14 it spawns a BazookaExplosion
 * carrying its damage and returns to the pool. The skill's cooldown is cleared on spawn and set to
 * its full CoolDown by action.
 */
using UnityEngine;

public class Grenade : MonoBehaviour, IPoolItem, IActiveSkill {	
	/// <summary>
	/// Twice -9.81, so -19.62 units per second squared on Y.
	/// </summary>
	static Vector3 gravity = Vector3.up * -9.81f *2f;
	float drag = 0;
	
	public Vector3 velocity;

	bool moving = false;

	float time = 0;

	private float damage = SimpleEnc.encUFloat(0f);

	public bool flipHorizen = false;

	private PlayerDefaultData.ActiveSkill skill;

	public void AwakePoolItem()
	{
		// Parenting to the player and then clearing the parent places the spawn point relative to
		// the player without following the player afterwards.
		transform.SetParent(GameMap.Player.transform);
		transform.localPosition = new Vector3(0f,2,0);
		transform.localEulerAngles = Vector3.zero;
		transform.parent = null;
		velocity = new Vector3(15f,7f,0);
		moving = true;
		flipHorizen = false;
		time = 0f;

		// skill has to be fetched here, because StartPoolItem reads the damage from it.
		skill = PlayerData.Current.getActiveSkill(Item.Skill.S_A_GRENADE);
		skill.LeftCoolDown = 0;
	}
	
	public void StartPoolItem()
	{				
		audio.Play();		
		Damage = skill.getSkillValue("damage");
	}	
	
	void Start () {	
	}

	void FixedUpdate()
	{		
		if(moving && !GameMap.IsPause)
		{
			time += Time.fixedDeltaTime;
			
			velocity += gravity * Time.fixedDeltaTime ;
			// With drag at 0 the Pow term is 0, so this step subtracts nothing.
			velocity -= velocity * Mathf.Pow(drag,(time + Time.deltaTime) / time);
			Vector3 moveByVelocity = velocity * Time.deltaTime;
			
			transform.position += moveByVelocity;

			// A circle of radius 0.25, offset 0.25 right and 0.03 down, cast over zero distance,
			// so only overlaps at the current position count.
			RaycastHit2D[] hitsObject = Physics2D.CircleCastAll(transform.position + new Vector3(0.25f,-0.03f,0f), 0.25f ,Vector2.zero, 0f, 1<<9 | 1<<14);
		
			if(hitsObject.Length >= 1)
			{					

				// moving is cleared first so FixedUpdate does not test again before the pool takes
				// the grenade.
				velocity = new Vector3(velocity.x,0f,0f);
				moving = false;
	
				GameObject effectExplode = ObjectPool.Obtain("BazookaExplosion");
				effectExplode.transform.parent = transform;
				effectExplode.transform.localPosition = Vector3.zero;
				effectExplode.transform.parent = null;
	
				effectExplode.GetComponent<BazookaExplosion>().Damage = Damage;

				ObjectPool.Release(gameObject);
			}
	
		}		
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

	public void action()
	{
		skill.LeftCoolDown = skill.CoolDown;
	}

	public bool isImmediate()
	{
		return true;
	}
}
