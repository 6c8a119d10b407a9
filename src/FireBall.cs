using UnityEngine;

public class FireBall : MagicBall {

	public virtual void StartPoolItem()
	{
		type = 1 | 2;
		MP = PlayerData.Wizard.getMagic(Item.Magic.M_FIREBALL).MP;
	}
}
