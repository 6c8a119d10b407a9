/*
 * Rewrites the HP / max HP label every 0.05 s, starting on the first frame.
 */
using UnityEngine;

public class UIHP : MonoBehaviour {

	public tk2dTextMesh text;
	
	int lastMaxHP;
	float time = 0.05f;
	
	void Update () {
		time = time + Time.deltaTime;
		
		if (0.05f <= time) {
			lastMaxHP = PlayerData.Current.MaxHP;
			text.text = GameMap.Player.HP + " / " + lastMaxHP;
			
			time = 0.0f;
		}

	}
}
