/*
 * Shakes this object by up to SHAKE_POWER on x and y for SHAKE_TIME seconds, around the position
 * it had in Awake, then puts it back there. Shake reaches the last instance to wake through a
 * static field.
 */
using UnityEngine;

public class SmoothFollow2D : MonoBehaviour
{
	private const float SHAKE_TIME = 0.1f;
	private const float SHAKE_POWER = 0.1f;

	private static SmoothFollow2D self;

	private Vector3 position;
	private float shakeTime;

	void Awake()
	{
		self = this;
		position = transform.position;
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
			transform.position = new Vector3(position.x + MathUtil.random(-SHAKE_POWER, SHAKE_POWER), position.y + MathUtil.random(-SHAKE_POWER, SHAKE_POWER), position.z);
		}
		else
		{
			transform.position = position;
		}
	}

	public static void Shake()
	{
		if (self != null)
		{
			self.shakeTime = SHAKE_TIME;
		}
	}
}
