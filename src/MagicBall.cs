/*
 * Base for pooled magic projectiles. FixedUpdate moves the object in a straight line at constant
 * velocity, turns it along its motion and casts a 0.2 unit ray against layers 9 and 14. The type
 * bits decide what a hit does. A monster hit deals Damage, then explodes if EXPLOSION is set and
 * destroys the object if BALL is set. Any other hit explodes if EXPLOSION is set and always
 * destroys it. Destruction waits one frame before the pool takes the object back. Subclasses
 * choose the bits in StartPoolItem.
 */
using UnityEngine;
using System.Collections;

public class MagicBall : MonoBehaviour, IPoolItem
{
	public ParticleSystem particleParent;
	public TrailRenderer trail;
	
	public Vector3 velocity;
	
	public bool flipHorizen = false;
	
	public float ignoreGravityValue;
	
	protected float drag = 0;
	protected bool moving = false;
	protected float time = 0;
	protected float screenOutTime = 0;
	/// <summary>
	/// A bit set of Type flags; the default StartPoolItem sets BALL and EXPLOSION.
	/// </summary>
	protected int type = 0;
	protected float MP;

	private float damage = SimpleEnc.encUFloat(0f);

	protected PlayerDefaultData.Weapon Status{get;set;}
	
	/// <summary>
	/// WALL is 15, all four other bits together, so any single-bit test such as BALL or EXPLOSION
	/// is also true for WALL.
	/// </summary>
	protected struct Type
	{
		public const int BALL = 1;
		public const int EXPLOSION = 2;
		public const int PEIRCE = 4;
		public const int BUFF = 8;
		public const int WALL = 15;
	}
	
	public virtual void AwakePoolItem()
	{				
		velocity = new Vector3(10f,10f,10f);
		transform.localEulerAngles = Vector3.zero;
		moving = true;
		flipHorizen = false;
		time = 0f;
		ignoreGravityValue = 0;
	}

	public virtual void StartPoolItem()
	{
		type = Type.BALL | Type.EXPLOSION;
	}

	void Start () {	
	}

	virtual protected void FixedUpdate()
	{		
		if(moving && !GameMap.IsPause)
		{			
			time += Time.fixedDeltaTime;
			
			// No gravity or drag is applied here, so the path is a straight line.
			Vector3 moveByVelocity = velocity * Time.deltaTime;
			transform.LookAt(transform.position + moveByVelocity);
			transform.position += moveByVelocity;
			transform.localEulerAngles = new Vector3(0f,flipHorizen?180:0,-transform.localEulerAngles.x);
			
			RaycastHit2D hitsObject = Physics2D.Raycast(transform.position , -Vector2.right, 0.2f ,1<<9 | 1<<14);
			
			if(hitsObject.collider!=null)
			{
				Monster hitMonster = hitsObject.collider.transform.parent.GetComponent<Monster>();
				if(hitMonster!=null)
				{
					onDamage(hitMonster,hitsObject.collider);
					
					if((type & Type.EXPLOSION) == Type.EXPLOSION){ onExplosion(); }
					// Without BALL, for example with EXPLOSION and PEIRCE, the object keeps flying
					// after damaging a monster.
					if((type & Type.BALL) == Type.BALL){ onDestroy(); }
				}
				else
				{
					if((type & Type.EXPLOSION) == Type.EXPLOSION) { onExplosion(); }
					onDestroy();
					moving = false;
				}
				
				// Release waits a frame, so stopping here keeps a BALL from moving and hitting
				// again in the meantime.
				if((type & Type.BALL) == Type.BALL){ 
					velocity = new Vector3(velocity.x,0f,0f);
					moving = false;
				}
			}
			
			screenOutTime += Time.deltaTime;
			
			// Off-screen release starts after a second of flight and allows a 50 px margin past
			// each edge.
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
					onDestroy();
				}
			}
		}		
	}

	virtual protected void onDamage(Monster monster,Collider2D collider)
	{
		monster.damaged(collider , Damage, PlayerData.Archer.NockBack);
	}

	virtual protected void onExplosion()
	{
		GameObject effectExplode = ObjectPool.Obtain("FireBallExplosion");
		effectExplode.transform.position = transform.position;
	}

	virtual protected void onDestroy()
	{
		Release ();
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

	void Release()
	{
		// The coroutine puts the release one frame after the call.
		StartCoroutine(coRelease());
	}

	IEnumerator coRelease()
	{
		// Trail time is held at 0 for one frame so existing trail points expire, then restored so
		// the pooled object keeps its trail length.
		if(trail!=null)
		{
			float time = trail.time;
			
			trail.time = 0f;
			
			yield return null;
			
			trail.time = time;
		}
		else
		{
			yield return null;
		}
		
		ObjectPool.Release (gameObject);
	}
}
