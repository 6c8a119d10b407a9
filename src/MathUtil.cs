using UnityEngine;

public static class MathUtil
{
	private static System.Random rand = new System.Random();

	// like UnityEngine.Random.Range(int, int): min included, max excluded
	public static int random(int min, int max)
	{
		if (max <= min)
			return min;

		return rand.Next(min, max);
	}

	// like UnityEngine.Random.Range(float, float): both ends included
	public static float random(float min, float max)
	{
		return min + (float)rand.NextDouble() * (max - min);
	}

	// the point at that angle (degrees, counter-clockwise from +x) and distance
	public static Vector3 angleToPosition(float angle, float dist)
	{
		double rad = angle * System.Math.PI / 180.0;

		return new Vector3((float)System.Math.Cos(rad) * dist, (float)System.Math.Sin(rad) * dist, 0);
	}

	// degrees of (to - from) as the joystick's AngleZ counts them: 0 up, 90 right, -90 left
	public static float toAngle(Vector3 from, Vector3 to)
	{
		return (float)(System.Math.Atan2(to.x - from.x, to.y - from.y) * 180.0 / System.Math.PI);
	}

	// the z rotation (0..360, as Unity keeps localEulerAngles.z) that turns an object standing at
	// "from" to face along the direction "to". Its callers pass the object's position and a
	// direction (DP24Bullet.shot(dir), FlameShotBullet.shot(Gun.getLookAtDir(..))), then go
	// angleToPosition(angle, range) from that position; the position does not change the angle.
	public static float toAngleUnity(Vector3 from, Vector3 to)
	{
		float angle = (float)(System.Math.Atan2(to.y, to.x) * 180.0 / System.Math.PI);

		if (angle < 0)
			angle += 360;

		return angle;
	}
}
