/*
 * A pooled floating "+N" score label. It rises 1.5 units and fades over 0.75 seconds.
 */
using UnityEngine;

public class UIScorePlus : MonoBehaviour, IPoolItem {

	public tk2dTextMesh text;
	float time;
	private static float AlphaTime = 0.75f;

	public virtual void AwakePoolItem() {
	}

	public virtual void StartPoolItem() {
	}

	void Update() {
		time += Time.deltaTime;
		// At 0.375 s the alpha is 0.5; once it reaches 0 or below, the object goes back to the
		// pool.
		float alpha = 1.0f - time / AlphaTime;

		text.color = new Color(1.0f, 100.0f/255.0f, 100.0f/255.0f, alpha);

		if(alpha <= 0.0f) {
			onComplete();
		}
	}

	public void show(int score) {
		text.text = "+ " + score;
		text.color = new Color(1.0f, 100.0f/255.0f, 100.0f/255.0f, 1.0f);
	
		LeanTween.cancel(gameObject);
		LeanTween.moveLocalY(gameObject, transform.localPosition.y + 1.5f, 0.75f).setEase(LeanTweenType.easeOutQuart);
		
		// Resetting time makes a reused label restart its fade from full opacity.
		time = 0;
	}

	void onValueUpdate(float val) {
		text.color = new Color(1.0f, 100.0f/255.0f, 100.0f/255.0f, val);
	}

	void onComplete() {
		ObjectPool.Release(gameObject);
	}
}
