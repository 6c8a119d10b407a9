/*
 * Magic ball that stops and explodes on its first hit and takes its MP from the wizard's fireball
 * magic.
 */
using UnityEngine;

public class FireBall : MagicBall {

	public override void StartPoolItem()
	{
		type = Type.BALL | Type.EXPLOSION;
		MP = PlayerData.Wizard.getMagic(Item.Magic.M_FIREBALL).MP;
	}
}
