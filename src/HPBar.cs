using UnityEngine;

public class HPBar : MonoBehaviour
{
	public tk2dSprite sprite;

	/// <summary>
	/// max ≤ 0 gives an empty bar; max 200 with cur 50 scales x to 0.25.
	/// </summary>
	public void set(float max, float cur)
	{
		float rate = Mathf.Clamp01(max > 0 ? cur / max : 0);

		sprite.scale = new Vector3(rate, sprite.scale.y, sprite.scale.z);
	}
}
