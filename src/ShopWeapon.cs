/*
 * Each cell shows one weapon of PlayerData.Current. refresh reads the weapon's name, icon, buy or
 * upgrade price and which slot it fills, and Update reruns refresh every quarter second so changes
 * to gold and equipment made elsewhere show up. Buy and upgrade clicks open a confirm dialog
 * through UIManager. Only the yes callbacks, onBuyYes and onUpgradeYes, spend gold; they then
 * refresh the cell and call PlayerData.update.
 */
using UnityEngine;

// A weapon cell of the shop (prefab "UI/Item", made by ItemList): buy the weapon with gold, upgrade it,
// equip it as the main or the second weapon, or open its detail.
public class ShopWeapon : MonoBehaviour
{
    public tk2dTextMesh nameText;
    public tk2dSprite icon;
    public tk2dTextMesh price;
    public tk2dTextMesh upgradeText;
    public tk2dTextMesh equipText;

    protected Item.Weapon type;
    protected PlayerDefaultData.Weapon weapon;

    protected float updateTime;

    void Update()
    {
        updateTime += Time.deltaTime;

        if (0.25f <= updateTime)
        {
            refresh();
        }
    }

    public void setType(Item.Weapon type)
    {
        this.type = type;
        refresh();
    }

    public void refresh()
    {
        // Reset here, so any refresh, whether from a click or the timer, restarts the
        // quarter-second wait.
        updateTime = 0;

        weapon = PlayerData.Current.getWeapon(type);
        icon.spriteId = weapon.spriteID;
        nameText.text = weapon.name;

        if (weapon.Have)
        {
            WeaponBase.Spec spec = upgradeSpec();

            // A weapon with no upgradable spec, or with its spec at the top level, shows "-" and
            // "MAX". A spec at level 3 of 7 would show its price and "3 / 7".
            if (spec == null || spec.Level >= spec.MaxLevel)
            {
                price.text = "-";
                upgradeText.text = "MAX";
            }
            else
            {
                price.text = spec.Price.ToString();
                upgradeText.text = spec.Level.ToString() + " / " + spec.MaxLevel.ToString();
            }
        }
        else
        {
            price.text = weapon.Price.ToString();
            upgradeText.text = string.Empty;
        }

        // This reads GameMap.Player, so a player must exist whenever the cell refreshes.
        if (GameMap.Player.MainWeapon == type)
            equipText.text = "MAIN";
        else if (GameMap.Player.SecondWeapon == type)
            equipText.text = "SECOND";
        else
            equipText.text = string.Empty;
    }

    // the upgrade the cell buys: the weapon's first spec that has levels
    WeaponBase.Spec upgradeSpec()
    {
        // Only the first spec with a MaxLevel above 0 is shown and upgraded here; later specs are
        // never upgraded from this cell.
        for (int i = 0; i < weapon.upgrades.Length; ++i)
        {
            if (weapon.upgrades[i].MaxLevel > 0)
            {
                return weapon.upgrades[i];
            }
        }
        return null;
    }

    protected void onClickBuyUpgrade(GameObject obj)
    {
        if (weapon.Have)
        {
            upgradeItem();
        }
        else
        {
            buyWeapon();
        }

        AudioManager.instance.button.Play();
    }

    protected void onClickEquip(GameObject obj)
    {
        if (weapon.Have == false)
        {
            buyWeapon();
        }
        else
        {
            // When the current second weapon is equipped as main, the second slot first takes the
            // old main weapon.
            if (GameMap.Player.SecondWeapon == type)
            {
                GameMap.Player.SecondWeapon = GameMap.Player.MainWeapon;
            }
            GameMap.Player.eqiupWeapon(type);

            refresh();

            PlayerData.update();
        }

        AudioManager.instance.button.Play();
    }

    protected void onClickEquipSecond(GameObject obj)
    {
        if (weapon.Have == false)
        {
            buyWeapon();
        }
        else if (GameMap.Player.MainWeapon != type)
        {
            GameMap.Player.SecondWeapon = type;

            refresh();

            PlayerData.update();
        }

        AudioManager.instance.button.Play();
    }

    protected void onClickDetail(GameObject obj)
    {
        Dialog dialog = UIManager.showWeaponDialogDialog(UI.self.transform);
        dialog.GetComponent<UIWeaponDetailDialog>().setWeapon(type);

        dialog.transform.localPosition = new Vector3(0, 0, -5);

        AudioManager.instance.button.Play();
    }

    void buyWeapon()
    {
        Dialog dialog = null;

        // The price is checked against gold when the dialog opens, and onBuyYes later subtracts
        // it.
        if (weapon.Price <= PlayerData.Gold)
        {
            // Dialogs are placed under the UI camera's first child; the ^c sequences are inline
            // colour codes of the text mesh.
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "BUY", "are you sure want to\n" +
            "^c0AFFBUY ^cFB0F" + weapon.name.ToUpper() + " ^cFFFF?", onBuyYes);
        }
        else
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the gold", null);
        }

        dialog.transform.localPosition = new Vector3(0, 0, -5);
    }

    void upgradeItem()
    {
        Dialog dialog = null;
        WeaponBase.Spec spec = upgradeSpec();

        if (spec == null || spec.Level >= spec.MaxLevel)
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Already this weapon is max!", null);
        }
        else if (spec.Price <= PlayerData.Gold)
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "UPGRADE", "are you sure want to\n" +
            "^c0AFFUPGRADE ^cFB0F" + weapon.name.ToUpper() + " ^cFFFF?", onUpgradeYes);
        }
        else
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the gold", null);
        }

        dialog.transform.localPosition = new Vector3(0, 0, -5);
    }

    void onBuyYes()
    {
        AudioManager.instance.cash.Play();

        PlayerData.Gold -= weapon.Price;

        weapon.Have = true;

        refresh();

        PlayerData.update();
    }

    void onUpgradeYes()
    {
        // The spec is looked up again, so the level that rises is the one the cell currently
        // shows.
        WeaponBase.Spec spec = upgradeSpec();

        AudioManager.instance.cash.Play();

        PlayerData.Gold -= spec.Price;

        spec.Level = spec.Level + 1;

        // the equipped weapon takes the new level at once
        Gun gun = GameMap.Player.Weapon as Gun;
        if (gun != null && gun.Type == type)
        {
            gun.refreshSpec();
        }

        refresh();

        PlayerData.update();
    }
}
