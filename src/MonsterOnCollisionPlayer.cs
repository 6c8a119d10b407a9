using UnityEngine;

public class MonsterOnCollisionPlayer : MonoBehaviour
{
	public Monster monster;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (monster != null)
		{
			monster.OnTriggerEnter2DEX(other, isBodyPart() ? "Body" : "Weapon");
		}
	}

	// head, body and armour colliders are the monster's body; any other (hammer, axe, saw, ...) is its weapon
	private bool isBodyPart()
	{
		return contains(monster.headCollider) || contains(monster.bodyCollider) || contains(monster.armmorCollider);
	}

	private bool contains(Collider2D[] colliders)
	{
		for (int i = 0; i < colliders.Length; ++i)
		{
			if (colliders[i] != null && colliders[i].gameObject == gameObject)
			{
				return true;
			}
		}

		return false;
	}
}
