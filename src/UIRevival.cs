/*
 * Shows a revival heart with text that rise 2 units and fade out over 1.5 seconds.
 */
using UnityEngine;

public class UIRevival : MonoBehaviour {

	public tk2dSprite heart;
	public tk2dTextMesh text;

	bool isShow;
	float time;

	void Update() {
		if(isShow) {
			time += Time.deltaTime;
			// Alpha falls linearly from 1 to 0 over 1.5 s; at 0.75 s it is 0.5. Both objects stay
			// active after they fade.
			heart.color = new Color(0.8627451f, 0.8627451f, 0.8627451f, 1.0f - time/1.5f);
			text.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - time/1.5f);

			if(time >= 1.5f) {
				isShow = false;
			}
		}
	}

	public void show() {
		heart.gameObject.SetActive(true);
		text.gameObject.SetActive(true);
		heart.gameObject.transform.localPosition = new Vector3(-1f, 0.0f, 0.0f);
		text.gameObject.transform.localPosition = new Vector3(0.5f, 0.0f, 0.0f);
		heart.color = new Color(0.8627451f, 0.8627451f, 0.8627451f, 1.0f);
		text.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		// Cancelling running tweens lets a second call restart the rise from the reset positions.
		LeanTween.cancel(heart.gameObject);
		LeanTween.cancel(text.gameObject);

		LeanTween.moveLocalY(heart.gameObject, 2.0f, 1.5f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.moveLocalY(text.gameObject, 2.0f, 1.5f).setEase(LeanTweenType.easeOutQuart);

		isShow = true;
		time = 0.0f;
	}
}
