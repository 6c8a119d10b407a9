using UnityEngine;

public class FireBall : MagicBall {

	public override void StartPoolItem()
	{
		type = 1 | 2;
		MP = PlayerData.Wizard.getMagic(Item.Magic.M_FIREBALL).MP;
	}
}
