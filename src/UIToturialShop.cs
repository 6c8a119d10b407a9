/*
 * A one-time shop tutorial. Each second it checks whether the player holds W_USP and has at least
 * 30 gold; if so, it pauses the game and blinks a pointing finger until the shop UI opens.
 */
using UnityEngine;

public class UIToturialShop : MonoBehaviour {

	public GameObject shopTutorial;
	public GameObject finger;

	float time;
	bool isShowed;
	bool isShowing;

	void Start() {
	}

	void Update() {
		// Hiding comes before the isShowed check, so it still runs after the tutorial has been
		// shown.
		if(isShowing && UI.IsShownShopUI) {
			Hide();
		}

		if(isShowed)
			return;

		time += Time.deltaTime;

		if(time >= 1.0f) {
			time = 0.0f;

			if(GameMap.Player.Weapon.Type == Item.Weapon.W_USP && PlayerData.Gold >= 30) {
				Show();
			}
		}
	}

	void Show() {
		shopTutorial.SetActive(true);
		isShowed = true;
		isShowing = true;
		GameMap.IsPause = true;
		LeanTween.value(gameObject, onShow, 0.0f, 1.0f, 1.3f).setLoopType(LeanTweenType.clamp);
	}

	/// <summary>
	/// Each tween step clears held left and right input. The finger shows during the first half of
	/// each 1.3 s loop.
	/// </summary>
	void onShow(float value) {
	
		GameMap.Player.IsLeftDown = false;
		GameMap.Player.IsRightDown = false;

		if(value <= 0.5f) {
			finger.SetActive(true);
			
		} else {
			finger.SetActive(false);
		}
	}

	void Hide() {
		shopTutorial.SetActive(false);
		// isShowed stays true, so this component never shows the tutorial again.
		isShowing = false;
		LeanTween.cancel(gameObject);
	}
}
