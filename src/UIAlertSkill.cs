/*
 * Blinks a sprite and text while the player has unspent skill points: points are polled every 0.25
 * seconds, and while any remain both objects toggle together every 0.5 seconds.
 */
using UnityEngine;

public class UIAlertSkill : MonoBehaviour
{
	public GameObject sprite;
	public GameObject text;
	float time;
	float showTime;
	bool hasSkillPoint;
	bool isTurnShow;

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
	
	// Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if (time >= 0.25f) {
			time = 0;
			if (PlayerData.Current.SkillPoint > 0) {
				hasSkillPoint = true;
			} else {
				// With no points left both objects are hidden at once rather than waiting for the
				// next toggle.
				hasSkillPoint = false;
				if (sprite != null) {
					sprite.gameObject.SetActive (false);
				}
				if (text != null) {
					text.gameObject.SetActive (false);
				}
			}
		}
		if (hasSkillPoint) {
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
