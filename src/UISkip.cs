/*
 * A skip button that fades in repeatedly for a limited time and then hides itself. Clicking it
 * turns on skip mode.
 */
using UnityEngine;

public class UISkip : MonoBehaviour {

	public tk2dSprite skipSprite;

	int LoopCount = 3;

	public void show() {
		gameObject.SetActive(true);
		collider.enabled = true;

		// Alpha goes from 0 to 1 over one second, repeats LoopCount (3) times, then the object is
		// deactivated.
		LeanTween.value(gameObject, onShow, 0.0f, 1.0f, 1.0f).setEase(LeanTweenType.easeInOutQuart).setLoopType(LeanTweenType.clamp).setLoopCount(LoopCount).setOnComplete(onCompleteShow);
	}

	void onShow(float value) {
		skipSprite.color = new Color(1.0f, 1.0f, 1.0f, value);
	}

	void onCompleteShow() {
		gameObject.SetActive(false);
	}

	void onClickSkip(tk2dUIItem item) {
		AudioManager.instance.button.Play();
		GameMap.IsSkipMode = true;
		// Cancelling the tween keeps onCompleteShow from running a second time after a click.
		LeanTween.cancel(gameObject);
		onCompleteShow();
	}
}
