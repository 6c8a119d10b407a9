using UnityEngine;
using System.Collections.Generic;

public static class Joystick
{
	// on-screen joysticks register themselves (JoystickCircle.Awake)
	private static List<JoystickCircle> joysticks = new List<JoystickCircle>();

	public static void Register(JoystickCircle joystick)
	{
		if (joysticks.Contains(joystick) == false)
		{
			joysticks.Add(joystick);
		}
	}

	// is that screen point on an active joystick, or on a button (a tk2dUIItem with a 2D collider)
	public static bool IsCollidingButton(Vector2 screenPos)
	{
		for (int i = joysticks.Count - 1; i >= 0; --i)
		{
			if (joysticks[i] == null)
			{
				joysticks.RemoveAt(i);
			}
			else if (joysticks[i].gameObject.activeInHierarchy && joysticks[i].isTouching(screenPos))
			{
				return true;
			}
		}

		Camera camera = UICamera.Camera != null ? UICamera.Camera : Camera.main;
		Vector3 world = camera.ScreenToWorldPoint(screenPos);
		RaycastHit2D[] hits = Physics2D.CircleCastAll(world, 0.01f, Vector2.zero, 0f, -1);

		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].collider.GetComponent<tk2dUIItem>() != null)
			{
				return true;
			}
		}

		return false;
	}
}
