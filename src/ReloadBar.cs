/*
 * Sets the sprite's x scale to cur / max clamped to 0..1; a max of 0 or less shows the bar full.
 */
using UnityEngine;

public class ReloadBar : MonoBehaviour
{
	public tk2dSprite sprite;

	public void set(float cur, float max)
	{
		float rate = Mathf.Clamp01(max > 0 ? cur / max : 1);

		sprite.scale = new Vector3(rate, sprite.scale.y, sprite.scale.z);
	}
}
