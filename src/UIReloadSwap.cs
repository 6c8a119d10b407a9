/*
 * Handles the reload and swap buttons. Each action hides its alert, and PlayerPrefs records that
 * the player has used it.
 */
using UnityEngine;

public class UIReloadSwap : MonoBehaviour
{
	public GameObject alertReloadObject;
	public GameObject alertSwapObject;

	bool swaped;
	bool reloaded;

	void Awake()
	{
		swaped = PlayerPrefs.GetInt("swaped", 0) == 0? false:true;
		// reloaded becomes true only after the stored count exceeds 1, which takes two reloads.
		reloaded = PlayerPrefs.GetInt("reloaded", 0) > 1? true:false;
	}

	void Update()
	{

	}
	
	void onClickReload()
	{
		bool full_ammo = false;

		// full_ammo is computed only for Archers and Gunners; for other types it stays false.
		if (GameMap.Player.type == Player.Type.Archer)
			full_ammo = PlayerData.Archer.ArrowCount >= PlayerData.Archer.MaxArrow;
		else if (GameMap.Player.type == Player.Type.Gunner)
			full_ammo = GameMap.Player.Weapon.CurBullet >= GameMap.Player.Weapon.MaxBullet;

		if (false == full_ammo)
		{
			((Gun)GameMap.Player.Weapon).reload();

			if (false == reloaded)
			{
				// The first reload saves a count of 1 and leaves reloaded false. The second saves
				// 2, sets reloaded to true and stops further writes.
				int cnt = PlayerPrefs.GetInt("reloaded", 0) + 1;
				reloaded = cnt > 1 ? true : false;
				PlayerPrefs.SetInt("reloaded", cnt);
				PlayerPrefs.Save();
			}

			alertReloadObject.SetActive(false);
		}
	}

	void onClickSwap()
	{
		// A swap needs a second weapon slot above 0 that differs from the main weapon.
		if((int)GameMap.Player.SecondWeapon > 0 && GameMap.Player.SecondWeapon != GameMap.Player.MainWeapon) {
			GameMap.Player.swqpWeapon();
			audio.Play();

			if(!swaped) {
				PlayerPrefs.SetInt("swaped", 1);
				swaped = true;
				PlayerPrefs.Save();
			}

			alertSwapObject.SetActive(false);
		}
	}
}
