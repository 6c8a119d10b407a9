/*
 * A flying monster that hovers without gravity at a random height, attacks by swooping along a
 * LeanTween path, and falls when killed. attack sets attackInProgress and hands movement to the
 * tween, and onAttackComplete clears it and resets atkTime and vertical velocity. Head hits take
 * double damage, and body contact damages the player only when atkBodyTime has reached
 * atkBodySpeed.
 */
using System.Collections;
using UnityEngine;

public class DarkBat : Monster
{
    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Fly;
		kind = MonsterEnum.Kind.DarkBat;
        speed = 3f;
        atk = 7;
        atkSpeed = 2f;
        atkRange = 10f;
		gold = 15;
		hp = 120f;
        exp = 30;
    }

    public override void StartPoolItem()
    {
		init();
		shadow.transform.localScale = Vector2.one * 2;
		shadow.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);
		transform.localPosition = new Vector3(0,  MathUtil.random(3, 4), transform.localPosition.z);
		UseGravity = false;
        EnableCollider = true;
		animation.AnimationName = "walk";
		animation.loop = true;
		animation.Reset();
        velocityX = velocityY = 0f;
	}

	public override void attack()
	{
        attackInProgress = true;
		// A y rotation of exactly 0 gives dir 1 and anything else gives -1, which mirrors the
		// swoop.
		int dir = transform.localEulerAngles.y == 0f ? 1 : -1;
		// The points drop from height 4 to -6 and climb back to 4 while moving 14 units against
		// dir. A bat at x 0 with dir 1 passes (0,4), (-3,-6), (-10,-6) and (-14,4) over 1.5
		// seconds.
		LeanTween.moveLocal(gameObject, new Vector3[] { 
			new Vector3(transform.localPosition.x, 4),
			new Vector3(transform.localPosition.x - 3 * dir, -6), 
			new Vector3(transform.localPosition.x - 10 * dir, -6), 
			new Vector3(transform.localPosition.x - 14 * dir, 4) 
		}, 1.5f).setEase(LeanTweenType.easeInOutQuad).setOnComplete(onAttackComplete);
	}

    void onAttackComplete()
	{
        attackInProgress = false;
		atkTime = 0f;
		velocityY = 0;
	}

	public override void OnTriggerEnter2DEX(Collider2D other, string arg = null)
	{
        if (other.tag.Equals("Player"))
        {
            for (int i = 0; i < bodyCollider.Length; i++)
            {
                if (other == bodyCollider[i])
                {
                    return;
                }
            }

            if (atkBodyTime >= atkBodySpeed)
            {
                GameMap.Player.damaged(atk);
                atkBodyTime = 0;
            }
        }
	}

	public override float damaged(Collider2D collider, float value, float nockbackValue = 0.1f)
	{
		if (isHeadShot(collider))
		{
			return base.damaged(collider, value * 2, nockbackValue);
		}
		else
		{
			return base.damaged(collider, value, nockbackValue);
		}
	}

	public override void die(Collider2D collider, float value)
    {
		if (EnableCollider)
        {
            // Cancelling stops a running swoop, so it cannot drag the corpse or call
            // onAttackComplete later.
            LeanTween.cancel(gameObject);
            attackInProgress = false;
            ObjectPool.Release(HPBar.gameObject);
            EnableBodyCollider = false;
			EnableHeadCollider = false;
			animation.AnimationName = "dead";
			if (isHeadShot(collider)) {
				AudioManager.instance.headShot.Play();
				AudioManager.instance.gore.Play();
				dropGold(1.5f * PlayerData.Current.BonusHeadGold);
			} else {
				dropGold(1f);
			}
			UseGravity = true;
			// Throws the corpse 4 along its facing and 10 upward, so gravity arcs it before the
			// two-second release.
			velocityX = 4f * (transform.localEulerAngles.y == 0f ? 1 : -1);
			velocityY = 10f;
			animation.loop = false;
			animation.Reset();
			StartCoroutine(coDie(2));
        }
    }

	IEnumerator coDie(float time)
	{
		yield return new WaitForSeconds(time);
		ObjectPool.Release(gameObject);
	}
}
