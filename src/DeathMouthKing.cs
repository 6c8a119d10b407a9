/*
 * A faster, tougher floating mouth with reduced knockback. Its StartPoolItem repeats the parent's
 * bob and mouth tweens but uses spriteMouth without a null check, so this prefab needs it
 * assigned.
 */
using UnityEngine;

public class DeathMouthKing : DeathMouth
{
	public override void AwakePoolItem()
    {
		type = MonsterEnum.Type.Float;
		kind = MonsterEnum.Kind.DeathMouthKing;
        speed = 3f;
        atk = 20;
        atkSpeed = 1f;
        atkRange = 1f;
        hp = 800f;
        gold = 50;
        exp = 150;
		def = 25;
		nockbackValue = 0.05f;
    }

    public override void StartPoolItem()
    {
        init();
        HPBar.transform.localPosition = new Vector3(0f, 2.5f, 0f);
        gameObject.transform.localPosition = new Vector3(0f, -3f, transform.localPosition.z);
		spriteMouth.transform.localScale = Vector3.one;
		UseGravity = false;
		velocityX = velocityY = 0;
		EnableCollider = true;
		// Old tweens are cancelled first, so a reused object does not stack loops.
		LeanTween.cancel(gameObject);
		LeanTween.cancel(spriteMouth);

		LeanTween.moveLocalY(gameObject, -2f, 1f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
		LeanTween.scaleY(spriteMouth, 0.01f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setLoopPingPong();
	}
}
