/*
 * Caches the player at Start and adds up elapsed time only while the second weapon slot is above
 * 0.
 */
using UnityEngine;

public class UISecondBullet : MonoBehaviour {

	public tk2dTextMesh bulletText;
	Player player;

	float time = 0.05f;

	void Start()
	{
		player = GameMap.Player;
	}

	void Update() {

		if ((int)player.SecondWeapon > 0)
		{
			time += Time.deltaTime;
		}
	}
}
