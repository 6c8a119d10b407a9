/*
 * A floating monster that bobs on a LeanTween ping-pong loop while its mouth sprite opens and
 * closes by scaling, then drops under gravity with a random sideways push when killed.
 * StartPoolItem cancels old tweens before starting new ones, so a reused object does not run two
 * loops. Every use of spriteMouth is null-checked, so the prefab may leave it unset. Death
 * releases the pooled object after one second instead of waiting for an animation.
 */
using System.Collections;
using UnityEngine;

public class DeathMouth : Zombie {

	public GameObject spriteObject;

    public GameObject spriteMouth;

    public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Float;
		kind = MonsterEnum.Kind.DeathMouth;
        speed = 2.5f;
        atk = 15;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 180f;
        gold = 15;
        exp = 30;
        def = 10;
    }

    public override void StartPoolItem()
    {
        init();
        HPBar.transform.localPosition = new Vector3(0f, 2.5f, 0f);
		gameObject.transform.localPosition = new Vector3(0f, -3f, transform.localPosition.z);
		gameObject.transform.localScale = Vector3.one;
		if (spriteMouth != null)
        {
		spriteMouth.transform.localScale = Vector3.one;
        }
		UseGravity = false;
		velocityX = velocityY = 0;
		EnableCollider = true;
		LeanTween.cancel(gameObject);
		if (spriteMouth != null)
        {
			LeanTween.cancel(spriteMouth);
        }

		// Moves between the start height of -3 and -2 over one second and back, forever.
		LeanTween.moveLocalY(gameObject, -2f, 1f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		if (spriteMouth != null)
        {
			LeanTween.scaleY(spriteMouth, 0.01f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
        }
	}

	public override void die(Collider2D collider, float value)
	{
		if (EnableCollider)
		{
			ObjectPool.Release(HPBar.gameObject);
            EnableCollider = false;
			LeanTween.cancel(gameObject);
			if (spriteMouth != null)
			{
			LeanTween.cancel(spriteMouth);
			}
            // Sideways velocity comes from MathUtil.random(-3, 3), so corpses scatter.
            velocityX = MathUtil.random(-3, 3);
            UseGravity = true;

            if (isHeadShot(collider))
            {
                UseGravity = true;
                AudioManager.instance.headShot.Play();
                AudioManager.instance.gore.Play();
                dropGold(1.5f * PlayerData.Current.BonusHeadGold);
            }
            else
            {
                UseGravity = true;
                dropGold(1f);
            }
            StartCoroutine(coDie(1f));
		}
	}

	IEnumerator coDie(float time)
	{
		yield return new WaitForSeconds(time);
		ObjectPool.Release(gameObject);
	}
}
