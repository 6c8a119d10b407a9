/*
 * A skill slot button for magic index idx. It re-reads the slot every 0.15 seconds.
 */
using UnityEngine;

public class UISelectedSkills : MonoBehaviour {

	public int idx;
	public tk2dSprite buttonSprite;
	public tk2dSprite magicSprite; 
	public tk2dSprite coolTime;

	PlayerDefaultData.Magic magic; 
	float time;
	float refreshTime = 0.15f;

	void Update() {

		time += Time.deltaTime;
		if(time >= refreshTime) {
			time = 0.0f;
			refresh();
		}
	}

	public void refresh() {
		magic = PlayerData.Current.getMagic(idx);

		// An empty slot hides the icon, and clicking it does nothing.
		if(magic != null) {
			magicSprite.enabled = true;
			magicSprite.spriteId = magic.spriteID;

		} else {
			magicSprite.enabled = false;
		}
	}

	void onClick() {
		if(magic != null) {
			// MultiAttack magic is only stored as the current player's active magic; any other
			// kind is cast right away.
			if(magic.range == PlayerDefaultData.Magic.Range.MultiAttack) {
				PlayerData.Current.ActivateMagic = magic;

			} else {
				GameMap.Player.magic(magic.Type);
			}
		}
	}
}
