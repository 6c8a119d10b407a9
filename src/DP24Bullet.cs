/*
 * Spinning pool bullet that flies out toward a direction, then eases back to where it was fired
 * while fading, and deactivates itself when it arrives. shot starts the outbound tween. Its
 * completion, onCompleteShot, starts the return tween and a delayed alpha fade, and onCompleteBack
 * ends the chain. Damage, Range and Size are kept in SimpleEnc form and read back through their
 * properties, so the shooter should set Damage before the bullet can touch enemies.
 */
using UnityEngine;

public class DP24Bullet : MonoBehaviour, IPoolItem
{
	public tk2dSprite bulletSprite;
	public CircleCollider2D collider;

	/// <summary>
	/// Holds whatever SimpleEnc.encUFloat returns; always read it through the Damage property
	/// below.
	/// </summary>
	private float damage = SimpleEnc.encUFloat(0f);
	private float range = SimpleEnc.encUFloat(9f);
	private float size = SimpleEnc.encUFloat(0.17f);

	private bool moving = false;

	private float time = 0f;
	private float angleZ;

	private int waveDir;
	private float groundY;

	private Vector3 originPosition;

	[HideInInspector]public float velocityY = 0f;
	[HideInInspector]public float velocityX = 0f;

	/// <summary>
	/// Cancelling leftover tweens keeps a reused bullet from finishing the previous shot's chain.
	/// </summary>
	public void AwakePoolItem()
	{
		transform.localEulerAngles = Vector3.zero;
		moving = true;
		time = 0f;

		LeanTween.cancel(gameObject);
	}

	public void StartPoolItem()
	{			
	}

	void OnTriggerEnter2D(Collider2D other)
	{		
		// Only colliders on layer 10 are checked; the monster is looked up on the collider's
		// parent first, then on its own object.
		if(other.gameObject.layer == 10)
		{
			IMonster monster;

			monster = (IMonster)other.transform.parent.GetComponent(typeof(IMonster));
			
			if(monster==null) { monster = (IMonster)other.transform.GetComponent(typeof(IMonster)); }
			
			if(monster != null)
			{
				monster.damaged(other.collider2D, Damage, 0.1f);
			}
			
		}
	}
	
	void Update()
	{
		// Adds 720 degrees a second around Z, two turns a second at any frame rate.
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,transform.localEulerAngles.z + (360 * 2) * Time.deltaTime);
	}
	
	public void shot(Vector3 dir)
	{
		// The hit radius follows Size, 0.17 unless it has been set.
		collider.radius = Size;

		originPosition = new Vector3(transform.position.x,transform.position.y,0);

		float rotationZ = MathUtil.toAngleUnity(transform.position,new Vector3(dir.x,dir.y,0));
		// The offset is Range units along the angle toward dir; with the default Range of 9 the
		// bullet stops 9 units away.
		Vector3 targetPos = MathUtil.angleToPosition(rotationZ,Range);
		
		bulletSprite.color = new Color(bulletSprite.color.r,bulletSprite.color.g,bulletSprite.color.b,1f);

		LeanTween.moveLocal(gameObject,transform.position + targetPos,0.8f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteShot);
	}
	
	public void onCompleteShot()
	{
		LeanTween.moveLocal(gameObject,originPosition,0.8f).setEase(LeanTweenType.easeInQuad).setOnComplete(onCompleteBack);
		// The return takes 0.8 s and the fade runs from 0.5 s to 0.8 s, so alpha reaches 0 as the
		// bullet reaches originPosition.
		LeanTween.value(gameObject,onUpdateBack,1f,0f,0.3f).setDelay(0.5f);
	}

	public void onUpdateBack(float val)
	{
		bulletSprite.color = new Color(bulletSprite.color.r,bulletSprite.color.g,bulletSprite.color.b,val);
	}
	
	public void onCompleteBack()
	{
		// The collider stays on during the return, so the bullet can still hit monsters on its way
		// back.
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
	public float Size
	{
		get
		{
			return SimpleEnc.decUFloat(size);
		}
		
		set
		{
			size = SimpleEnc.encUFloat(value);
		}
	}
}
