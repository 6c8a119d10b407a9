/*
 * Each physics step, rotates this object to the player's LookAt, mirroring it with a 180 y
 * rotation when LookAt is outside the -80 to 90 range.
 */
using UnityEngine;

public class LookAtPlayerDirection : MonoBehaviour
{
	private float rSpeed = 1f;

    void Start()
    {
    }

    void Update()
    {
    }

	void FixedUpdate()
	{
		float rotate = GameMap.Player.LookAt;
		if (rotate >= -80 && rotate < 90)
		{
			rotate--;
			transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, rotate));
		}
		else
		{
			rotate = -rotate - 180f - 1f;
			transform.rotation = Quaternion.Euler(new Vector3(0f, 180, rotate));
		}
	}
}
