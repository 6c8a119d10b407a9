/*
 * Scales the experience bar's width to current experience over the level's maximum, reaching 50 at
 * full experience.
 */
using UnityEngine;

public class UIExp : MonoBehaviour
{
	public tk2dSprite expBar;
	int lastMaxExp;
	int lastLevel;
	float time = 0.1f;
    // Update is called once per frame
	void Update ()
	{
		time += Time.deltaTime;
		if (0.1f <= time) {
			// MaxEXP is reread only when the level changes; a cached zero leaves the bar empty
			// instead of dividing by zero.
			if (lastLevel != PlayerData.Current.Level) {
				lastLevel = PlayerData.Current.Level;
				lastMaxExp = PlayerData.Current.MaxEXP;
			}
			if (lastMaxExp == 0) {
				expBar.scale = new Vector3 (0, expBar.scale.y, 5);
			} else {
				float per = (float)PlayerData.Current.Exp / lastMaxExp;
				expBar.scale = new Vector3 (per * 50, expBar.scale.y, 5);
			}
		}
	}
}
