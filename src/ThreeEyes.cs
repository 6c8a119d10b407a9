/*
 * Ice-furnace monster built on DeathMouth whose eye objects blink independently. Each eye squashes
 * its y scale to 0.04 after a random 1.5 to 4 delay, scales back to 1, then repeats, with onStart
 * and onComplete calling each other. Tweens are cancelled on awake before the chain restarts, and
 * again on death.
 */
using UnityEngine;



/// <summary>
/// ThreeEyes
/// </summary>
public class ThreeEyes : DeathMouth
{
	public GameObject[] eyes;

	public ThreeEyes()
		: base()
	{

	}

	public override void AwakePoolItem()
	{
		type = MonsterEnum.Type.IceFurnace;
		kind = MonsterEnum.Kind.ThreeEyes;

		speed = 2.5f;
		atk = 30;
		atkSpeed = 1.0f;
		atkRange = 1f;
		hp = 400f;
		gold = 20;
		exp = 50;
		def = 15;

		// Cancelling before restarting keeps a reused pool object from running two blink chains on
		// the same eye.
		for (int i = 0; i < eyes.Length; i++)
		{
			LeanTween.cancel(eyes[i]);
			onStart(eyes[i]);
		}
	}

	public override void StartPoolItem()
	{
		base.StartPoolItem();
		HPBar.transform.localPosition = new Vector3(0f, 4.5f, 0f);
	}

	private void onStart(object obj)
	{
		GameObject go = (GameObject)obj;
		LeanTween.scaleY(go, 0.04f, 0.25f).setDelay(MathUtil.random(1.5f, 4f)).setLoopPingPong().setLoopOnce().setEase(LeanTweenType.easeInOutQuint).setOnComplete(onComplete, go);
	}

	private void onComplete(object obj)
	{
		GameObject go = (GameObject)obj;
		LeanTween.scaleY(go, 1f, 0.25f).setLoopPingPong().setLoopOnce().setEase(LeanTweenType.easeInOutQuint).setOnComplete(onStart, go);
	}

	public override void die(Collider2D collider, float value)
	{
		for (int i = 0; i < eyes.Length; i++)
		{
			LeanTween.cancel(eyes[i]);
		}
		// The eye tweens are stopped before the base death handling runs.
		base.die(collider, value);
	}
}
