using UnityEngine;
using System.Collections;

// The game-over panel of UIGameOverScene (and the base of UIMissionComplete): it comes in, then tells the scene.
public class UIGameOver : MonoBehaviour {

	const float SHOW_TIME = 2.0f;

	System.Action callback;

	public virtual void show(System.Action onCompleteShow) {
		callback = onCompleteShow;

		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one * 2.0f;
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutQuart);

		StartCoroutine(coShow());
	}

	IEnumerator coShow() {
		yield return new WaitForSeconds(SHOW_TIME);
		if (callback != null) {
			callback();
		}
	}
}
