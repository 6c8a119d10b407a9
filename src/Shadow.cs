using UnityEngine;

public class Shadow : MonoBehaviour
{
	// stays on the ground under its parent (a jumping player, a flying monster)
	void Update()
	{
		Transform owner = transform.parent;

		if (owner == null)
		{
			return;
		}

		RaycastHit2D hit = Physics2D.Raycast(new Vector2(owner.position.x, owner.position.y + 0.1f), -Vector2.up, 30f, 1 << 11);

		if (hit.collider != null)
		{
			transform.position = new Vector3(owner.position.x, hit.point.y, owner.position.z);
		}
	}
}
