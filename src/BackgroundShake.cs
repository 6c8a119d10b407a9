/*
 * Shakes this object's local position by up to ±0.05 on x and y for 0.1 s after each Play. It then
 * restores the position saved in Awake.
 */
using UnityEngine;

public class BackgroundShake : MonoBehaviour
{
	private const float SHAKE_TIME = 0.1f;
	private const float SHAKE_POWER = 0.05f;

	private static BackgroundShake self;

	private Vector3 position;
	private float shakeTime;

	void Awake()
	{
		self = this;
		position = transform.localPosition;
	}

	void Update()
	{
		if (shakeTime <= 0)
		{
			return;
		}

		shakeTime -= Time.deltaTime;

		if (shakeTime > 0)
		{
			transform.localPosition = new Vector3(position.x + MathUtil.random(-SHAKE_POWER, SHAKE_POWER), position.y + MathUtil.random(-SHAKE_POWER, SHAKE_POWER), position.z);
		}
		else
		{
			transform.localPosition = position;
		}
	}

	public static void Play()
	{
		if (self != null)
		{
			// A Play during a shake restarts the full 0.1 s.
			self.shakeTime = SHAKE_TIME;
		}
	}
}
