/*
 * Shows and fades out the double-jump hint, made of two sprites and two texts.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour {

	public tk2dSprite sprite1;
	public tk2dSprite sprite2;

	public tk2dTextMesh text1;
	public tk2dTextMesh text2;

	public void showDoubleJump() {

		sprite1.gameObject.SetActive(true);
		sprite2.gameObject.SetActive(true);
		text1.gameObject.SetActive(true);
		text2.gameObject.SetActive(true);

		// Only alpha is reset; each element keeps its own RGB tint.
		sprite1.color = new Color(sprite1.color.r, sprite1.color.g, sprite1.color.b, 1.0f);
		sprite2.color = new Color(sprite2.color.r, sprite2.color.g, sprite2.color.b, 1.0f);
		text1.color = new Color(text1.color.r, text1.color.g, text1.color.b, 1.0f);
		text2.color = new Color(text2.color.r, text2.color.g, text2.color.b, 1.0f);
	}

	public void hideDoubleJump(float delay = 0.1f) {
		// Fades every element from 1 to 0 over one second, starting after delay seconds (0.1 by
		// default).
		LeanTween.value(gameObject, onHideDoubleJump, 1.0f, 0.0f, 1.0f).setDelay(delay);
	}

	void onHideDoubleJump(float value) {

		sprite1.color = new Color(sprite1.color.r, sprite1.color.g, sprite1.color.b, value);
		sprite2.color = new Color(sprite2.color.r, sprite2.color.g, sprite2.color.b, value);
		text1.color = new Color(text1.color.r, text1.color.g, text1.color.b, value);
		text2.color = new Color(text2.color.r, text2.color.g, text2.color.b, value);

		// The elements are deactivated only when the value reaches exactly 0.0, the tween's end
		// value.
		if(value == 0.0f) {
			sprite1.gameObject.SetActive(false);
			sprite2.gameObject.SetActive(false);
			text1.gameObject.SetActive(false);
			text2.gameObject.SetActive(false);
		}
	}
}
