/*
 * Drives the in-game shop through its real buttons. Play launches on a given save and starts a
 * gunner's game in World1 with controller TypeA, and the tests then open the shop and press skill,
 * active-skill and weapon buttons. Cell finds a shop row by the text of its Name label and returns
 * the row, so ClickIn can press that row's own Buy, Equip, Second or Detail. Three tests end with
 * a restart and a Launch with no save text, to check that purchases were stored.
 */
using UnityEngine;
using Xunit;

public class ShopTests : UITestBase
{
	// a gunner's game in world 1 on that save
	void Play(string save)
	{
		Launch(save);
		Click("Start", "Gunner", "World1", "TypeA");
	}

	// the shop cell whose name reads that
	static Transform Cell(string name)
	{
		// GetComponentsInChildren is called without includeInactive, so hidden rows are skipped.
		// If no row matches, the null result makes ClickIn search the whole scene.
		foreach (tk2dTextMesh text in UI.self.shop.GetComponentsInChildren<tk2dTextMesh>()) {
			if (text.name == "Name" && text.text == name) {
				return text.transform.parent;
			}
		}
		return null;
	}

	[Fact]
	public void ASkillTakesAPointAndIsRefusedWithoutOneAtMaxOrBeforeTheSkillItNeeds()
	{
		// HP starts one level below 20 with one point, so the first upgrade reaches 20, which the
		// later message shows to be the max.
		Play("[gunner]\nskillpoint=1\nS_HP=19\n");
		Click("Shop");
		Assert.True(UI.IsShownShopUI);
		Assert.True(GameMap.IsPause);
		PlayerDefaultData gunner = PlayerData.Gunner;

		Click("HP+");
		Assert.Contains("UPGRADE", Text("Message"));
		Click("Yes");
		Assert.Equal(20, gunner.getSkill(Item.Skill.S_HP).Level);
		Assert.Equal(0, gunner.SkillPoint);
		Click("HP+");
		// Each refusal, whether for no point or for the max, shows a message that Yes closes and
		// costs nothing: the point set back to 1 is still there.
		Assert.Equal("Not enough the point", Text("Message"));
		Click("Yes");
		gunner.SkillPoint = 1;
		Click("HP+", "Yes");
		Assert.Equal("Already this skill is max!", Text("Message"));
		Click("Yes");
		Assert.Equal(1, gunner.SkillPoint);

		// Defense is made to need Speed at level 1 through its ShopSkill need list. Until then,
		// its Upgrade button is drawn at alpha 0.5 and does nothing, while upgrading Speed spends
		// the point.
		ShopSkill.NeedSkillList need = new ShopSkill.NeedSkillList();
		need.skill = Item.Skill.S_SPD;
		need.count = 1;
		need.countText = new GameObject("Need").AddComponent<tk2dTextMesh>();
		Find<ShopSkill>(null, "Defense").needSkills = new ShopSkill.NeedSkillList[] { need };
		Click("Defense");
		Assert.Equal(0.5f, Find<tk2dSprite>(null, "Upgrade").color.a);
		Click("Upgrade", "Close", "Speed", "Upgrade");
		Assert.Equal(0, gunner.getSkill(Item.Skill.S_DEF).Level);
		Assert.Equal(1, gunner.getSkill(Item.Skill.S_SPD).Level);
		gunner.SkillPoint = 1;
		Click("Defense", "Upgrade");
		Assert.Equal(1, gunner.getSkill(Item.Skill.S_DEF).Level);

		// After the restart, the HP and Defense levels and the spent points come back from the
		// file.
		Restart();
		Launch(null);
		Assert.Equal(20, PlayerData.Gunner.getSkill(Item.Skill.S_HP).Level);
		Assert.Equal(1, PlayerData.Gunner.getSkill(Item.Skill.S_DEF).Level);
		Assert.Equal(0, PlayerData.Gunner.SkillPoint);
	}

	[Fact]
	public void AnActiveSkillIsBoughtThenUpgradedWithGold()
	{
		// 4999 is short of the grenade's price. With 7000, buying leaves 2000, so the grenade
		// costs 5000. Buy then shows 2000 as the upgrade's price, and paying it takes the gold to
		// 0.
		Play("gold=4999\n");
		Click("Shop", "Actives");
		Transform grenade = Cell("GRENADE");
		PlayerDefaultData.ActiveSkill skill = PlayerData.Gunner.getActiveSkill(Item.Skill.S_A_GRENADE);

		ClickIn(grenade, "Buy");
		Assert.Equal("Not enough the gold", Text("Message"));
		Click("Yes");
		Assert.False(skill.Have);
		PlayerData.Gold = 7000;
		ClickIn(grenade, "Buy");
		Click("Yes");
		Assert.True(skill.Have);
		Assert.Equal(1, skill.getSkillLevel("damage"));
		Assert.Equal(2000, PlayerData.Gold);
		Assert.Equal("2000", Find<tk2dTextMesh>(grenade, "Buy").text);
		ClickIn(grenade, "Buy");
		Click("Yes");
		Assert.Equal(2, skill.getSkillLevel("damage"));
		Assert.Equal(0, PlayerData.Gold);
		// At 0 gold the upgrade is refused, and Equip puts the grenade into the first active-skill
		// slot.
		ClickIn(grenade, "Buy");
		Assert.Equal("Not enough the gold", Text("Message"));
		ClickIn(grenade, "Equip");
		Assert.Equal(Item.Skill.S_A_GRENADE.ToString(), PlayerData.Gunner.activeSkillsStr[0]);

		Restart();
		Launch(null);
		Assert.True(PlayerData.Gunner.getActiveSkill(Item.Skill.S_A_GRENADE).Have);
		Assert.Equal(2, PlayerData.Gunner.getActiveSkill(Item.Skill.S_A_GRENADE).getSkillLevel("damage"));
		Assert.Equal(0, PlayerData.Gold);
		Assert.Equal(Item.Skill.S_A_GRENADE.ToString(), PlayerData.Gunner.activeSkillsStr[0]);
	}

	[Fact]
	public void AnActiveSkillAtItsMaxLevelIsOfferedNoUpgrade()
	{
		// The save marks the mine as owned at damage level 10. Its Level reads MAX, and Buy opens
		// no message and changes nothing.
		Play("gold=100\n[gunner]\nS_A_MINE=have:True,cooldown:0,damage:10\n");
		Click("Shop", "Actives");
		Transform mine = Cell("MINE");
		Assert.Equal("MAX", Find<tk2dTextMesh>(mine, "Level").text);
		ClickIn(mine, "Buy");
		Assert.Null(Find<tk2dTextMesh>(null, "Message"));
		Assert.Equal(10, PlayerData.Gunner.getActiveSkill(Item.Skill.S_A_MINE).getSkillLevel("damage"));
	}

	[Fact]
	public void AWeaponIsBoughtWithGoldThenEquippedAsMainOrSecond()
	{
		// Even Equip on the unowned UZI asks for gold at 299. Buying it at 300 leaves 0.
		Play("gold=299\n");
		Click("Shop", "Weapons");
		Transform uzi = Cell("UZI");

		ClickIn(uzi, "Equip");
		Assert.Equal("Not enough the gold", Text("Message"));
		Click("Yes");
		PlayerData.Gold = 300;
		ClickIn(uzi, "Buy");
		Click("Yes");
		Assert.True(PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).Have);
		Assert.Equal(0, PlayerData.Gold);
		ClickIn(uzi, "Equip");
		// Equip makes the UZI the running player's main weapon, and Second on the USP row makes
		// the USP the second weapon.
		ClickIn(Cell("USP"), "Second");
		Assert.Equal(Item.Weapon.W_UZI, GameMap.Player.Weapon.Type);
		Assert.Equal(Item.Weapon.W_USP, GameMap.Player.SecondWeapon);
		Assert.Equal("MAIN", Find<tk2dTextMesh>(uzi, "Equip").text);
		ClickIn(uzi, "Detail");
		Assert.Equal("UZI", Text("Title"));
		// Closing the detail and pressing Back leaves the shop and unpauses the game.
		Click("Close", "Back");
		Assert.False(UI.IsShownShopUI);
		Assert.False(GameMap.IsPause);

		Restart();
		Launch(null);
		Assert.True(PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).Have);
		Assert.Equal(Item.Weapon.W_UZI, PlayerData.Gunner.MainWeapon);
		Assert.Equal(Item.Weapon.W_USP, PlayerData.Gunner.SecondWeapon);
	}

	[Fact]
	public void TheShopTutorialPausesTheGameOnceUntilTheShopOpens()
	{
		// At 29 gold no shop tutorial appears. Set to 30, it appears within 1.1 s and pauses the
		// game. Opening the shop removes it, and it does not come back after Back.
		Play("gold=29\n");
		Seconds(1.1f);
		Assert.Null(Engine.Find("ShopTutorial"));
		PlayerData.Gold = 30;
		Seconds(1.1f);
		Assert.NotNull(Engine.Find("ShopTutorial"));
		Assert.True(GameMap.IsPause);

		Click("Shop");
		Assert.Null(Engine.Find("ShopTutorial"));
		Click("Back");
		Assert.False(GameMap.IsPause);
		Seconds(1.1f);
		Assert.Null(Engine.Find("ShopTutorial"));
	}
}
