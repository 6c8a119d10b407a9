using UnityEngine;

public class ReloadBar : MonoBehaviour
{
	public tk2dSprite sprite;

	public void set(float cur, float max)
	{
		float rate = max > 0 ? cur / max : 1;

		if (rate < 0)
		{
			rate = 0;
		}
		else if (rate > 1)
		{
			rate = 1;
		}

		sprite.scale = new Vector3(rate, sprite.scale.y, sprite.scale.z);
	}
}
