/*
 * The weapon contract Gun implements: ammo counts, attack readiness, reset, firing, aim direction
 * and a ray probe at an angle.
 */
using UnityEngine;

public interface IWeapon
{
	Item.Weapon Type { get; }
	int CurBullet { get; set; }
	int MaxBullet { get; }
	bool IsAttackable { get; }

	void reset();
	float shot(float x, float y);
	Vector3 getLookAtDir(float rebound);
	GameObject shotRayCast(float angle);
}
