/*
 * Shows the current player's skill points in a text mesh, refreshed from Update once more than 0.1
 * seconds have passed.
 */
using UnityEngine;

public class UISkillPoint : MonoBehaviour {

	public tk2dTextMesh text;
	float time;

	void Update() {
		time += Time.deltaTime;

		if(0.1f < time) {
			time = 1.0f;
			text.text = PlayerData.Current.SkillPoint.ToString();
		}
	}
}
