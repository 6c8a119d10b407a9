/*
 * Each show restarts the pop-up at alpha 1 and local position 0 and cancels any running tween.
 * Update then fades it linearly while the tween lifts it 1.5 over the same 1.5 seconds, so alpha
 * is 0.5 at 0.75 s, and hides it at the end.
 */
using UnityEngine;

// The "level up" pop-up over the player: it rises and fades out.
public class UILevelUP : MonoBehaviour {

	const float SHOW_TIME = 1.5f;

	public tk2dTextMesh text;

	bool isShow;
	float time;

	void Awake() {
		text.gameObject.SetActive(false);
	}

	void Update() {
		if (isShow) {
			time += Time.deltaTime;
			text.color = new Color(text.color.r, text.color.g, text.color.b, 1.0f - time / SHOW_TIME);

			if (time >= SHOW_TIME) {
				isShow = false;
				text.gameObject.SetActive(false);
			}
		}
	}

	public void show() {
		text.gameObject.SetActive(true);
		text.transform.localPosition = Vector3.zero;
		text.color = new Color(text.color.r, text.color.g, text.color.b, 1.0f);

		LeanTween.cancel(text.gameObject);
		LeanTween.moveLocalY(text.gameObject, 1.5f, SHOW_TIME).setEase(LeanTweenType.easeOutQuart);

		isShow = true;
		time = 0.0f;
	}
}
