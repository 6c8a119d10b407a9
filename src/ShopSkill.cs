/*
 * Shows one skill-tree entry that is upgraded with skill points instead of gold. Start finds the
 * skill's record in PlayerData.Current and keeps it in status. Roughly every 0.1 seconds, Update
 * resets the colours, writes the current level and sets EnableUpgrade, which dims the entry and
 * shows the required levels of any prerequisites not yet met. Clicks open a detail dialog or a
 * confirm dialog. onUpgradeYes checks points and max level again, adds one level, spends one
 * point, then refreshes and saves.
 */
using UnityEngine;

public class ShopSkill : MonoBehaviour 
{

    protected IWeapon weapon;
	protected Player.Type playerType;

    protected PlayerDefaultData.Skill status;

    protected float updateTime;

    public tk2dTextMesh name;
    public tk2dSprite icon;
    public tk2dSprite[] upgrade;
    public tk2dTextMesh price;
    public tk2dSprite background;

    public tk2dTextMesh maxText;
    public tk2dTextMesh curText;

    public tk2dSprite upgradeSprite;

    public Item.Skill skill;

    public int maxLevel;

    public NeedSkillList[] needSkills;

    [System.Serializable]
    public class NeedSkillList
    {
        public Item.Skill skill;
        public int count;

        public tk2dTextMesh countText;
    }

	void Start () 
    {
        // The record is looked up only once. Update, the dialogs and the max-level check all read
        // this cached status.
        status = PlayerData.Current.getSkill(skill);

        if (status == null)
        {
            Debug.LogError("Can't find skill : " + skill);
        }

        playerType = GameMap.Player.type;

        // Produces the colour tag, a slash, two spaces and the max level; a max of 5 gives "/  5".
        maxText.text = "^cFA0F/" + "  " +  status.MaxLevel;

        // This text lasts only until Update's first timed pass, which writes the level without the
        // slash.
        curText.text = "^cFA0F/"  + "  "  + status.Level.ToString();
	}
	protected void Update () 
    {
        updateTime += Time.deltaTime;
        // Resetting to 0 means the next pass needs another 0.1 seconds of frame time.
        if (0.1f <= updateTime)
        {
            updateTime = 0;

            background.SortingOrder = 52;

            // The background is reset to full alpha first. EnableUpgrade then sets the real alpha,
            // so dimming from an earlier pass never carries over.
            background.color = new Color(0.196078431372f, 0.196078431372f, 0.196078431372f, 1f);
            name.color = new Color(1, 1, 1, 1);
            
            curText.text = "^cFA0F" + status.Level.ToString();

            if (IsCanUpgradeSkill())
            {
                EnableUpgrade = true;
            }
            else
            {
                EnableUpgrade = false;
            }
        }
	}

	

    /// <summary>
    /// Returns false with no skill points. It returns true when there are no prerequisites. It
    /// returns false if any prerequisite's record is below its required count: requiring level 3
    /// while at level 2 fails. Prerequisites with no record are skipped.
    /// </summary>
    bool IsCanUpgradeSkill()
    {
        if (PlayerData.Current.SkillPoint <= 0)
        {
            return false;
        }

        if (needSkills.Length <= 0)
        {
            return true;
        }

        for (int i = 0; i < needSkills.Length; ++i)
        {
            PlayerDefaultData.Skill skill = PlayerData.Current.getSkill(needSkills[i].skill);

            if (skill != null && skill.Level < needSkills[i].count)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The getter works out the state again instead of reading any colour. The setter gives alpha 1
    /// when upgradable and 0.5 when not.
    /// </summary>
    bool EnableUpgrade
    {
        get { return IsCanUpgradeSkill(); }
        set
        {
            float a = value ? 1.0f : 0.5f;


            background.color = new Color(background.color.r, background.color.g, background.color.b, a);
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, a);
            maxText.color = new Color(maxText.color.r, maxText.color.g, maxText.color.b, a);
            curText.color = new Color(curText.color.r, curText.color.g, curText.color.b, a);

            for (int i = 0; i < needSkills.Length; ++i)
            {
                PlayerDefaultData.Skill skill = PlayerData.Current.getSkill(needSkills[i].skill);

                // A count is shown only for a prerequisite that is unmet and has a record; met or
                // missing ones show blank.
                if (skill == null || skill.Level >= needSkills[i].count)
                {
                    needSkills[i].countText.text = string.Empty;
                }
                else
                {
                    needSkills[i].countText.text = needSkills[i].count.ToString();
                }

                
            }
        }
    }

    protected void onClickBuyUpgrade(GameObject obj)
    {
        showSkillDetail();
        AudioManager.instance.button.Play();
    }

    protected void onClickWeapon(GameObject obj)
    {
        upgradeItem();
        AudioManager.instance.button.Play();
    }

    protected virtual void showSkillDetail()
    {
        Dialog dialog = UIManager.showUpgradeSkillDialog(UI.self.transform, status.Name, status.Explain, onUpgradeYes, onUpgradeNo);

        // The upgrade button uses the same check that dims the entry. The dialog's Yes still goes
        // to onUpgradeYes.
        dialog.GetComponent<SkillDetailDialog>().EnableUpgradeButton = IsCanUpgradeSkill();
        dialog.transform.localPosition = new Vector3(0, 0, -5);
    }

    protected void upgradeItem()
    {
        Dialog dialog = null;

        // Only skill points are checked before confirming. onUpgradeYes checks points and max
        // level again after Yes.
        if (PlayerData.Current.SkillPoint > 0)
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "UPGRADE", "are you sure want to\n" +
            "^c0AFFUPGRADE ^cFB0F" + status.Name + " ^cFFFF?", onUpgradeYes, onUpgradeNo);
        }
        else
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the point", null);
        }

        dialog.transform.localPosition = new Vector3(0, 0, -5);
    }

    protected void onUpgradeYes()
    {

        Dialog dialog = null;
        // Points are checked before max level, so a maxed skill with 0 points shows the
        // skill-point message.
        if (PlayerData.Current.SkillPoint <= 0)
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Not enough the SKILL POINT", null);

        }
        else if (status.Level >= status.MaxLevel)
        {
            dialog = UIManager.showDialog(UICamera.Camera.transform.GetChild(0), "INFOMATION", "Already this skill is max!", null);
        }
        else
        {
            // The record is fetched again by skill before its level is raised.
            PlayerData.Current.getSkill(skill).Level++;

            PlayerData.Current.SkillPoint--;

            refresh();

            PlayerData.update();
        }
        if (dialog != null)
            dialog.transform.localPosition = new Vector3(0, 0, -5);
    }

    public void refresh()
    {
        // Setting the timer to the threshold makes this Update call redraw at once.
        updateTime = 0.1f;
        Update();
    }
    protected void onUpgradeNo()
    {

    }
}
