using UnityEngine;

public class MonsterLookAtPlayer : MonoBehaviour
{
	private bool enable = true;

	// the monster's sprites face left (-x) at y 0, right at y 180
	void Update()
	{
		if (enable == false || GameMap.IsPause || GameMap.Player == null)
		{
			return;
		}

		float y = GameMap.Player.transform.position.x < transform.position.x ? 0 : 180;

		if (transform.localEulerAngles.y != y)
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
		}
	}

	public bool Enable
	{
		get
		{
			return enable;
		}

		set
		{
			enable = value;
		}
	}
}
