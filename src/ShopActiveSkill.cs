/*
 * Shows one active skill as a shop row and handles buying and upgrading it with gold. setType
 * stores the skill type, and refresh then reads the skill record from PlayerData.Current and fills
 * in the name, icon, price and level texts. The click handlers choose between buying and upgrading
 * depending on whether the skill is owned, and open a confirm dialog only when the player has
 * enough gold. The Yes callbacks take the gold, change the "damage" level, redraw the row and save
 * with PlayerData.update. setType must run before any click, because every handler reads skill.
 */
using UnityEngine;
using System;

public class ShopActiveSkill : MonoBehaviour
{
    public tk2dTextMesh name;
    public tk2dSprite icon;
    public tk2dTextMesh price;
    public tk2dTextMesh eqiupText;
    public tk2dSprite background;
    public GameObject priceObject;
    public GameObject eqiupObject;

    public tk2dTextMesh upgradeText;

	protected Item.Skill type;
    protected PlayerDefaultData.ActiveSkill skill;

    protected float updateTime;

	void Awake () 
    {
	}
	/// <summary>
	/// Adds up frame time. The 0.1-second branch is empty here, so it only matters to subclasses
	/// that override Update.
	/// </summary>
	protected virtual void Update () 
    {
        updateTime += Time.deltaTime;

        if (0.1f <= updateTime)
        {
        }
	}
	public void setType(Item.Skill type)
	{
		this.type = type;
        refresh();
	}

	public virtual void refresh()
	{
        // A missing record leaves the icon's old sprite in place and shows "NULL". The price and
        // upgrade texts are left as they were.
        skill = PlayerData.Current.getActiveSkill(type);
        if (skill != null)
            icon.spriteId = skill.spriteID;

        if (skill == null)
            name.text = "NULL";
        else
        {
            name.text = skill.Name.ToUpper();

            // An owned skill shows its upgrade cost and level progress, for example "2 / 5" at
            // level 2 of 5; at max level it shows "-" and "MAX". A skill that isn't owned shows
            // its purchase price and a blank level text.
            if (skill.Have)
            {
                if (skill.getSkillLevel("damage") >= skill.getSkillMaxLevel("damage"))
                {
                    price.text = "-";

                    upgradeText.text = "MAX";
                }
                else
                {

			        price.text = skill.getSkillPrice("damage").ToString();

                    upgradeText.text = skill.getSkillLevel("damage").ToString() + " / " + skill.getSkillMaxLevel("damage").ToString();

                    price.text = skill.getSkillPrice("damage").ToString();
                }
            }
            else
            {
                price.text = skill.Price.ToString();

                upgradeText.text = string.Empty;
            }
        }

        // Putting updateTime at the 0.1 threshold and calling Update lets an overriding Update run
        // its timed branch straight away, without waiting for frame time to build up.
        updateTime = 0.1f;
        Update();
    }

	protected virtual void onClickBuyUpgrade(GameObject obj)
    {
        // An owned skill already at max level opens no dialog; only the click sound plays.
        if (skill.Have)
        {
            if (skill.getSkillLevel("damage") < skill.getSkillMaxLevel("damage"))
		        upgradeItem();
        }
        else
        {
            buySkill();
        }

        AudioManager.instance.button.Play();
        
	}

	/// <summary>
	/// Makes the same buy-or-upgrade choice as onClickBuyUpgrade, with the owned test written the
	/// other way round.
	/// </summary>
	protected virtual void onClickActiveSkill(GameObject obj)
    {
        if (skill.Have == false)
        {
            buySkill();
        }
        else
        {
            if (skill.getSkillLevel("damage") < skill.getSkillMaxLevel("damage"))
            {
                upgradeItem();
            }
        }

        AudioManager.instance.button.Play();

    }


    // a bought skill goes on the skill button (activeSkillsStr[0], which JoystickActiveSkill shows and loadFromDB reads back)
    protected void onClickEquip(GameObject obj)
    {
        // Only owned skills can be equipped. The joystick button is refreshed before the save, so
        // it shows the new skill at once.
        if (skill.Have)
        {
            PlayerData.Current.activeSkillsStr[0] = type.ToString();
            UI.self.gameScene.joystickTypeSkill.GetComponent<JoystickActiveSkill>().refresh();
            PlayerData.update();
        }

        AudioManager.instance.button.Play();
    }

    void showDetailWeapon(Item.Weapon type)
    {
        // Places the weapon detail dialog under the UI root, at the origin and at z -5.
        Dialog dialog = UIManager.showWeaponDialogDialog(UI.self.transform);
        dialog.GetComponent<UIWeaponDetailDialog>().setWeapon(type);

        dialog.transform.localPosition = new Vector3(0, 0, -5);
    }

    protected virtual void upgradeItem()
    {
        Dialog dialog = null;

        // isEnoughGold compares against the upgrade price here, because this path runs only for
        // owned skills.
        if (isEnoughGold())
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "UPGRADE", "are you sure want to\n" +
            "^c0AFFUPGRADE ^cFB0F" + skill.Name.ToUpper() + " ^cFFFF?", onUpgradeYes, onUpgradeNo);
        }
        else
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the gold", null);
        }
        // Keeps the x and y that showDialog gave the dialog and sets only z to -5.
        dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, -5);
    }

    protected void buySkill()
    {
        Dialog dialog = null;

        if (isEnoughGold())
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "BUY", "are you sure want to\n" +
            "^c0AFFBUY ^cFB0F" + skill.Name.ToUpper() + " ^cFFFF?", onBuyYes, onBuyNo);
        }
        else
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the gold", null);
        }
        
        dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, -5);
    }

    protected bool isEnoughGold()
    {
        // Checks the purchase price for an unowned skill and the "damage" upgrade price for an
        // owned one. Equal counts as enough: a price of 100 with 100 gold returns true.
        if (skill.Have == false)
        {
            if (skill.Price <= PlayerData.Gold)
            {
                return true;
            }
        }
        else
        {
            if (skill.getSkillPrice("damage") <= PlayerData.Gold)
            {
                return true;
            }
        }

        return false;
    }

    protected virtual void onBuyYes()
    {
        AudioManager.instance.cash.Play();

        // Buying sets the damage level to 1, so the next refresh shows the first upgrade price and
        // "1 / max".
        PlayerData.Gold -= skill.Price;

        skill.Have = true;

        skill.setSkillLevel("damage", 1);

        refresh();

        PlayerData.update();
    }

    /// <summary>
    /// Declining changes nothing. Subclasses may override this.
    /// </summary>
    protected virtual void onBuyNo()
    {
    }

    protected virtual void onUpgradeYes()
    {
        AudioManager.instance.cash.Play();

        // The price is read before the level goes up, so the player pays the price of the current
        // level.
        PlayerData.Gold -= skill.getSkillPrice("damage");

        skill.setSkillLevel("damage", skill.getSkillLevel("damage") + 1);

        refresh();

        PlayerData.update();
    }

    protected virtual void onUpgradeNo()
    {
    }
}
