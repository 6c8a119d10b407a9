/*
 * Shows a wave banner with the wave number and the last wave. It shrinks and fades it over 1.5
 * seconds, then calls a callback and hides.
 */
using UnityEngine;

public class UIWave : MonoBehaviour {

	const float ANI_TIME = 1.5f;

	public tk2dTextMesh text;

	System.Action callback;

	public void show(int wave, System.Action onCompleteShow) {
		// Each call replaces the stored callback, so only the latest one runs.
		callback = onCompleteShow;
		text.text = "WAVE   ^cF80F" + wave + " / " + GameMap.LastWave;

		LeanTween.cancel(text.gameObject);
		LeanTween.cancel(gameObject);

		// The text starts at double size and scales back to 1 while its alpha falls from 1 to 0.
		text.transform.localScale = Vector2.one * 2.0f;

		LeanTween.scale(text.gameObject, Vector3.one, ANI_TIME).setEase(LeanTweenType.easeOutCubic).setOnComplete(onComplete);
		LeanTween.value(gameObject, onValueUpdate, 1.0f, 0.0f, ANI_TIME).setEase(LeanTweenType.easeOutQuad);
	}

	void onValueUpdate(float v) {
		text.color = new Color(1.0f, 1.0f, 1.0f, v);
		text.color2 = new Color(0.5f, 0.5f, 0.5f, v);
	}
	
	/// <summary>
	/// Runs when the scale tween ends: calls the callback, stops both tweens and deactivates the
	/// banner.
	/// </summary>
	void onComplete() {
		if(null != callback)
			callback();

		LeanTween.cancel(text.gameObject);
		LeanTween.cancel(gameObject);
	
		gameObject.SetActive(false);
	}
}
