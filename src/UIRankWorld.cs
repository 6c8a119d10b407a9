/*
 * One world tile in the rank world picker. It shows the sprite and number of a Define.Worlds entry
 * and sets the tile to half opacity when disabled.
 */
using UnityEngine;

public class UIRankWorld : MonoBehaviour {

	public tk2dSprite sprite;
	public tk2dTextMesh worldNumber;
	public tk2dSlicedSprite border;

	public void set(int worldIdx) {
		// ItemIndex is the position in Define.Worlds; WorldNumber is the number shown on the tile.
		ItemIndex = worldIdx;
		int number = Define.Worlds[worldIdx].number;
		sprite.spriteId = Define.Worlds[worldIdx].spriteID;
		sprite.color = Define.Worlds[worldIdx].color;
		gameObject.name = number.ToString();
		worldNumber.text = "WORLD  " + number;
		sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		WorldNumber = number;
	}

	public bool Enable {
		get {
			// A tile counts as enabled only when its alpha is exactly 1.
			return sprite.color.a == 1.0f ? true : false;
		}

		set {
			float alpha = value ? 1.0f : 0.5f;
			sprite.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			worldNumber.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			border.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}
	}

	public int WorldNumber { 
		get; 
		set; 
	}

	public int ItemIndex { 
		get; 
		set; 
	}
}
