/*
 * Blinks a sprite and text while the player holds a second weapon, polling every 0.25 seconds and
 * toggling both every 0.5 seconds; it deactivates its own GameObject once the saved "swaped"
 * preference reaches 1.
 */
using UnityEngine;

public class UIAlertSwap : MonoBehaviour
{
	public GameObject sprite;
	public GameObject text;
	float time;
	float showTime;
	bool hasSecondWeapon;
	bool isTurnShow;
	bool swaped;
	// Use this for initialization
	void Awake ()
	{
		if (sprite != null) {
			sprite.gameObject.SetActive (false);
		}
		if (text != null) {
			text.gameObject.SetActive (false);
		}
	}
	
	void needHelpCheck ()
	{
		// Any stored value of 1 or more counts as swapped; the default of 0 keeps the alert
		// running.
		swaped = PlayerPrefs.GetInt ("swaped", 0) >= 1 ? true : false;
		if (swaped) {
			gameObject.SetActive (false);
		}
	}

	// Update is called once per frame
	void Update ()
	{	
		time += Time.deltaTime;
		if (time >= 0.25f) {
			time = 0;
			if (GameMap.Player.SecondWeapon > 0) {
				hasSecondWeapon = true;
			} else {
				hasSecondWeapon = false;
				if (sprite != null) {
					sprite.gameObject.SetActive (false);
				}
				if (text != null) {
					text.gameObject.SetActive (false);
				}
			}

			needHelpCheck ();
		}
		if (hasSecondWeapon) {
			showTime += Time.deltaTime;
			if (showTime >= 0.5f) {
				showTime = 0;
				isTurnShow = !isTurnShow;
				if (sprite != null) {
					sprite.gameObject.SetActive (isTurnShow);
				}
				if (text != null) {
					text.gameObject.SetActive (isTurnShow);
				}
			}
		}
	}
}
