/*
 * A shop tab whose Enable state is shown through tint: white when enabled, mid grey when disabled.
 */
using UnityEngine;

public class UIShopTab : MonoBehaviour {

	public tk2dBaseSprite tab;
	public tk2dTextMesh text;

	public bool Enable {
		set {
			Color color;

			if(value) {
				color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

			} else {
				color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			}

			tab.color = color;
			text.color = color;
		}

		get {
			// Reads the state back from the red channel: 1 means enabled.
			return tab.color.r == 1.0f;
		}
	}
}
