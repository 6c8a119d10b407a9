/*
 * Holds the wizard class's data: its price, eight passive skills, no active skills, four magics
 * and the staff. It saves and loads them under the "wizard" section of UserData, after the base
 * class's own save or load. Weapons, skills and magics are stored under one key each, named by
 * their Type, so saveToDB and loadFromDB must keep to the same keys.
 */
using UnityEngine;

public class PlayerWizardData : PlayerDefaultData
{
	const string Section = "wizard";

	public PlayerWizardData()
	{
		Price = 10000;

		skills = new Skill[] {
			new Skill(Item.Skill.S_HP, 20, "HP", "HP  +75"),
			new Skill(Item.Skill.S_RECOVERY, 10, "RECOVERY", "HP RECOVERY SPEED\n  +5%"),
			new Skill(Item.Skill.S_MAXMP, 10, "MAX MP", "MAX MP  +10%"),
			new Skill(Item.Skill.S_DEF, 10, "DEFENSE", "DEFENSE  +5%"),
			new Skill(Item.Skill.S_SPD, 10, "SPEED", "MOVE SPEED  +5%"),
			new Skill(Item.Skill.S_POWER, 10, "POWER", "DAMAGE  +2.5%"),
			new Skill(Item.Skill.S_BONUS_GOLD, 10, "BONUS GOLD", "BONUS GOLD  +5%"),
			new Skill(Item.Skill.S_BONUS_EXP, 10, "BONUS EXP", "BONUS EXP  +5%"),
		};

		// This class has no active skills; the field holds an empty array rather than null.
		activeSkills = new ActiveSkill[0];

		// an area (MultiAttack) magic is set for the next attack (UISelectedSkills), the others are cast at once;
		// price[i] is the price of level i + 1
		magics = new Magic[] {
			new Magic(Item.Magic.M_FIREBALL, "FIRE BALL", "EXPLODES ON HIT",
				new int[] {0, 500, 1000, 2000, 4000, 8000}, 1.0f, 10, Magic.Range.SingleAttack, 30),
			new Magic(Item.Magic.M_ICEBALL, "ICE BALL", "EXPLODES ON HIT",
				new int[] {1000, 1500, 3000, 6000, 12000}, 2.0f, 15, Magic.Range.SingleAttack, 31),
			new Magic(Item.Magic.M_LIGHTNINGARROW, "LIGHTNING ARROW", "PIERCES EVERY MONSTER\nIN ITS WAY",
				new int[] {3000, 5000, 8000, 12000, 20000}, 3.0f, 20, Magic.Range.MultiAttack, 32),
			new Magic(Item.Magic.M_LIGHTNINGWALL, "LIGHTNING WALL", "SWEEPS THE FIELD",
				new int[] {8000, 12000, 18000, 25000, 35000}, 8.0f, 40, Magic.Range.MultiAttack, 33),
		};

		// the staff is the wizard's only weapon, had from the start (PlayerData.reset gives the others theirs)
		weapons = new Weapon[] {
			new Weapon(Item.Weapon.W_STAFF, "STAFF", 25, 0, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 30,
					new int[] {200, 400, 700, 1100, 1600, 2200, 3000},
					new float[] {36, 42, 48, 54, 60, 66, 72}, 16),
				new WeaponBase.Spec("speed", 0.5f),
			}, null, null),
		};
		// Set in the constructor, so the staff is owned before anything is loaded.
		weapons[0].Have = true;
	}

	public override void saveToDB()
	{
		base.saveToDB();

		// The equipped weapon becomes the main one only while a wizard is playing with a weapon in
		// hand; otherwise mainWeaponStr keeps its last value.
		if (GameMap.Player != null && GameMap.Player.type == Player.Type.Wizard && GameMap.Player.Weapon != null)
			MainWeapon = GameMap.Player.Weapon.Type;

		UserData.SetPrivateStr(Section, "mainweapon", mainWeaponStr);
		UserData.SetPrivateInt(Section, "heart", Heart);
		UserData.SetPrivateInt(Section, "level", Level);
		UserData.SetPrivateInt(Section, "exp", Exp);
		UserData.SetPrivateInt(Section, "skillpoint", SkillPoint);
		UserData.SetPrivateInt(Section, "score", WaveScore);
		// Unlock is written as MathUtil.random(1, 65535) when set and as 0 when not; loadFromDB
		// treats any stored value above 0 as unlocked.
		UserData.SetPrivateInt(Section, "unlock", Unlock ? MathUtil.random(1, 65535) : 0);

		for (int i = 0; i < weapons.Length; i ++)
			UserData.SetPrivateStr(Section, weapons[i].Type.ToString(), weapons[i].getData());

		for (int i = 0; i < skills.Length; i ++)
			UserData.SetPrivateInt(Section, skills[i].Type.ToString(), skills[i].Level);

		for (int i = 0; i < magics.Length; i ++)
			UserData.SetPrivateInt(Section, magics[i].Type.ToString(), magics[i].Level);
	}

	public override void loadFromDB()
	{
		base.loadFromDB();

		Heart = UserData.GetPrivateInt(Section, "heart");
		Level = UserData.GetPrivateInt(Section, "level");
		// A stored level of 0 is read as level 1.
		if (Level == 0)
			Level = 1;
		Exp = UserData.GetPrivateInt(Section, "exp");
		SkillPoint = UserData.GetPrivateInt(Section, "skillpoint");
		// The saved wave score also seeds Score.
		WaveScore = Score = UserData.GetPrivateInt(Section, "score");
		// When no main weapon has been saved, the staff is the default.
		mainWeaponStr = UserData.GetPrivateStr(Section, "mainweapon", Item.Weapon.W_STAFF.ToString());
		Unlock = UserData.GetPrivateInt(Section, "unlock") > 0 ? true : false;

		// Each item is looked up again by its type through getWeapon, getSkill or getMagic before
		// its saved value is applied.
		for (int i = 0; i < weapons.Length; i ++)
			getWeapon(weapons[i].Type).setData(UserData.GetPrivateStr(Section, weapons[i].Type.ToString()));

		for (int i = 0; i < skills.Length; i ++)
			getSkill(skills[i].Type).Level = UserData.GetPrivateInt(Section, skills[i].Type.ToString());

		for (int i = 0; i < magics.Length; i ++)
			getMagic(magics[i].Type).Level = UserData.GetPrivateInt(Section, magics[i].Type.ToString());
	}
}
