using UnityEngine;

public class SmoothFollow2D : MonoBehaviour
{
	private const float SHAKE_TIME = 0.1f;
	private const float SHAKE_POWER = 0.1f;

	private static SmoothFollow2D self;

	// followed on x and y when set; the camera keeps its own z
	public Transform target;
	public float smooth = 5f;

	private Vector3 position;
	private float shakeTime;

	void Awake()
	{
		self = this;
		position = transform.position;
	}

	void Update()
	{
		if (target == null && shakeTime <= 0)
		{
			return;
		}

		if (target != null)
		{
			float rate = smooth * Time.deltaTime;

			if (rate > 1)
			{
				rate = 1;
			}

			position = new Vector3(position.x + (target.position.x - position.x) * rate, position.y + (target.position.y - position.y) * rate, position.z);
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
