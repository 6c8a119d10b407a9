/*
 * Every 0.1 seconds, copies the current player's score into a text mesh.
 */
using UnityEngine;

public class UIScore : MonoBehaviour {

	public tk2dTextMesh text;
	float time = 0;

	void Start() {
	}

	void Update() {
		time += Time.deltaTime;
		if (time >= 0.1f) {
			time = 0;
			text.text = PlayerData.Current.Score.ToString();
		}
	}
}
