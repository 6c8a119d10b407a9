using UnityEngine;

public class JoystickCircle : MonoBehaviour
{
	// the knob, moved to the finger within radius (world units) of the joystick's centre
	public GameObject joystick;
	public float radius = 2.5f;

	protected bool isFirstDown;
	protected float firstAngleZ;
	protected Vector2 revisionPos;

	private bool isDown;
	private Vector2 touchPos;

	void Awake()
	{
		Joystick.Register(this);
	}

	protected virtual void Update()
	{
		isFirstDown = false;

		int touch = findTouch();

		if (touch < 0)
		{
			if (isDown)
			{
				isDown = false;
				joystick.transform.localPosition = Vector3.zero;
			}
			return;
		}

		if (isDown == false)
		{
			isDown = true;
			isFirstDown = true;
			revisionPos = Vector2.zero;
		}

		touchPos = Input.GetTouch(touch).position;

		Vector2 offset = toLocal(touchPos);
		offset = new Vector2(offset.x + revisionPos.x, offset.y + revisionPos.y);
		float distance = (float)System.Math.Sqrt(offset.x * offset.x + offset.y * offset.y);

		if (distance > radius)
		{
			offset = offset * (radius / distance);
		}

		joystick.transform.position = new Vector3(transform.position.x + offset.x, transform.position.y + offset.y, joystick.transform.position.z);

		// 0 is up, 90 right, -90 left (the player looks at -AngleZ + 90)
		if (offset.x != 0 || offset.y != 0)
		{
			AngleZ = Mathf.Atan2(offset.x, offset.y) * Mathf.Rad2Deg;
		}
	}

	// is that screen point on this joystick, or the finger holding it
	public bool isTouching(Vector2 screenPos)
	{
		if (isDown && screenPos.x == touchPos.x && screenPos.y == touchPos.y)
		{
			return true;
		}

		Vector2 offset = toLocal(screenPos);

		return offset.x * offset.x + offset.y * offset.y <= radius * radius;
	}

	// the finger holding the joystick: when down, the touch nearest to it; else a touch on it
	private int findTouch()
	{
		int found = -1;
		float nearest = 0;

		for (int i = 0; i < Input.touchCount; i++)
		{
			Vector2 offset = toLocal(Input.GetTouch(i).position);
			float distance = offset.x * offset.x + offset.y * offset.y;

			if ((isDown || distance <= radius * radius) && (found < 0 || distance < nearest))
			{
				found = i;
				nearest = distance;
			}
		}

		return found;
	}

	// the joystick is UI: seen through the UI camera when there is one
	private Vector2 toLocal(Vector2 screenPos)
	{
		Camera camera = UICamera.Camera != null ? UICamera.Camera : Camera.main;
		Vector3 world = camera.ScreenToWorldPoint(screenPos);

		return new Vector2(world.x - transform.position.x, world.y - transform.position.y);
	}

	public bool IsDown
	{
		get
		{
			return isDown;
		}
	}

	public float AngleZ
	{
		get;
		set;
	}
}
