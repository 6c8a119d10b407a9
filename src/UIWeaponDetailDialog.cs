using UnityEngine;

// The weapon detail popup (UIManager.showWeaponDialogDialog): name, icon and the level of each upgrade.
public class UIWeaponDetailDialog : Dialog {

	public tk2dSprite icon;

	public void setWeapon(Item.Weapon type) {
		PlayerDefaultData.Weapon weapon = PlayerData.Current.getWeapon(type);
		icon.spriteId = weapon.spriteID;

		string explain = string.Empty;
		for (int i = 0; i < weapon.upgrades.Length; ++i) {
			WeaponBase.Spec spec = weapon.upgrades[i];
			if (spec.MaxLevel > 0) {
				explain += "\n" + spec.name.ToUpper() + "  ^cFA0F" + spec.Level + " / " + spec.MaxLevel + "^cFFFF";
			}
		}
		setMessage(weapon.name, explain);
	}
}
