/*
 * Short-lived flame bullet that flies Range units toward a direction over 0.8 s while it grows and
 * fades. Its 0.5 s fade tween ends first and cancels the move, so each shot lasts half a second.
 * Damage on contact scales with the sprite's current alpha, so late hits do less. Damage and Range
 * are kept in SimpleEnc form.
 */
using UnityEngine;

public class FlameShotBullet : MonoBehaviour, IPoolItem
{
	public tk2dSprite bulletSprite;
	public CircleCollider2D collider;
		
	private float damage = SimpleEnc.encUFloat(0f);
	private float range = SimpleEnc.encUFloat(9f);
	private float size = SimpleEnc.encUFloat(0.17f);

	/// <summary>
	/// Static starting scale, and the low end of the growth in onUpdateShot.
	/// </summary>
	private static float Size = 0.3f;
	
	private bool moving = false;
	
	private float time = 0f;
	private float angleZ;
	
	private int waveDir;
	private float groundY;
	
	private Vector3 originPosition;
	
	[HideInInspector]public float velocityY = 0f;
	[HideInInspector]public float velocityX = 0f;
	
	public void AwakePoolItem()
	{
		transform.localEulerAngles = Vector3.zero;
		moving = true;
		time = 0f;
	
		// The scale is reset on reuse because onUpdateShot left it at its largest.
		bulletSprite.scale = Vector3.one * Size;
	
		LeanTween.cancel(gameObject);
	}
	
	public void StartPoolItem()
	{			
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{		
		if(other.gameObject.layer == 10)
		{
			IMonster monster;
			
			monster = (IMonster)other.transform.parent.GetComponent(typeof(IMonster));
			
			if(monster==null) { monster = (IMonster)other.transform.GetComponent(typeof(IMonster)); }
			
			if(monster != null)
			{
				// The rate is capped at 1, so alpha 0.3 gives 60% of Damage while any alpha of 0.5
				// or more gives the full amount.
				float damageRate = bulletSprite.color.a * 2f;
								
				if(damageRate > 1f)
				{
					damageRate = 1f;
				}
				
				monster.damaged(other.collider2D, Damage * damageRate, 0.05f);
			}
			
		}
	}
	
	void Update()
	{
		// Adds 1080 degrees a second around Z, three turns a second.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,transform.localEulerAngles.z + (360 * 3) * Time.deltaTime);
	}
	
	public void shot(Vector3 dir)
	{
		originPosition = new Vector3(transform.position.x,transform.position.y,0);
		
		float rotationZ = MathUtil.toAngleUnity(transform.position,new Vector3(dir.x,dir.y,0));
		Vector3 targetPos = MathUtil.angleToPosition(rotationZ,Range);
		
		bulletSprite.color = new Color(bulletSprite.color.r,bulletSprite.color.g,bulletSprite.color.b,1f);
		
		LeanTween.moveLocal(gameObject,transform.position + targetPos,0.8f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteShot);
		// The fade lasts 0.5 s, shorter than the 0.8 s move, so onCompleteAlpha ends the shot and
		// its cancel also stops the move tween.
		LeanTween.value(gameObject,onUpdateShot,1f,0f,0.5f).setDelay(0f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteAlpha);
	}
	
	public void onCompleteShot()
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(false);
	}
	
	public void onUpdateShot(float val)
	{
		// Doubling keeps alpha at 1 or more until val falls below 0.5.
		bulletSprite.color = new Color(bulletSprite.color.r,bulletSprite.color.g,bulletSprite.color.b,val * 2f);
	
		// Growth is linear in val: at val 0.5 the scale is 0.3 + 0.8 * 0.5 = 0.7, and at val 0 it
		// is 1.1.
		float size = Size + (1.1f - Size) * (1 - val / 1f);
		bulletSprite.scale = Vector3.one * size;
	}

	public void onCompleteAlpha()
	{
		LeanTween.cancel(gameObject);
		gameObject.SetActive(false);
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
	
	public float Range
	{
		get
		{
			return SimpleEnc.decUFloat(range);
		}
		
		set
		{
			range = SimpleEnc.encUFloat(value);
		}
	}
}
