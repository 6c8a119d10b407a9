/*
 * Holds the gunner class's data and keeps it in UserData under the "gunner" section. The data is
 * the passive skills, two active skills, no magics, and the weapon table with each spec's upgrade
 * prices and values. saveToDB lets the base class save first, copies the live player's main and
 * second weapon when that player is a gunner, then writes the scalar fields and one entry per
 * weapon, skill and active skill, each keyed by its enum name. loadFromDB reads the same keys
 * back, keeping the in-memory value wherever loadInt finds no key, so the constructor's values act
 * as the defaults of a new save.
 */
using UnityEngine;

public class PlayerGunnerData : PlayerDefaultData
{
	/// <summary>
	/// Every key below lives in this UserData section, so after renaming it loadFromDB finds
	/// nothing stored and the constructor's values stay.
	/// </summary>
	const string Section = "gunner";

	// gun specs read by Gun.refreshSpec: "damage" per bullet, "speed" seconds between shots,
	// "bullet" magazine size, "reload" seconds to reload; FlameShot reads "gas" as its magazine
	public PlayerGunnerData()
	{
		Unlock = true;

		// Each skill's level is saved under its Item.Skill name and found again through getSkill
		// by type, so the order here can change, but renaming an enum member loses that skill's
		// saved level. HP is the only skill built with 20 instead of 10 as its second argument.
		skills = new Skill[] {
			new Skill(Item.Skill.S_HP, 20, "HP", "HP  +75"),
			new Skill(Item.Skill.S_RECOVERY, 10, "RECOVERY", "HP RECOVERY SPEED\n  +5%"),
			new Skill(Item.Skill.S_DEF, 10, "DEFENSE", "DEFENSE  +5%"),
			new Skill(Item.Skill.S_SPD, 10, "SPEED", "MOVE SPEED  +5%"),
			new Skill(Item.Skill.S_AIM, 10, "AIM", "AIM  +5%"),
			new Skill(Item.Skill.S_RELOAD_SPEED, 10, "RELOAD", "RELOAD SPEED  +5%"),
			new Skill(Item.Skill.S_POWER, 10, "POWER", "DAMAGE  +2.5%"),
			new Skill(Item.Skill.S_HEAD_POWER, 10, "HEAD POWER", "HEADSHOT DAMAGE\n  +2.5%"),
			new Skill(Item.Skill.S_BONUS_GOLD, 10, "BONUS GOLD", "BONUS GOLD  +5%"),
			new Skill(Item.Skill.S_HEAD_BONUS_GOLD, 10, "HEAD GOLD", "HEADSHOT GOLD  +5%"),
			new Skill(Item.Skill.S_BONUS_EXP, 10, "BONUS EXP", "BONUS EXP  +5%"),
			new Skill(Item.Skill.S_HEAD_BONUS_EXP, 10, "HEAD EXP", "HEADSHOT EXP  +5%"),
		};

		// Each active skill has a cooldown spec with no prices, so its MaxLevel is 0 and Value is
		// always its base, and a damage spec with ten levels. Traced through Spec for the Mine:
		// damage is 80 at level 0; at level 3 Value is values[2] = 170 and Price is prices[3] =
		// 4000; at level 10 Price is 0.
		activeSkills = new ActiveSkill[] {
			new ActiveSkill(Item.Skill.S_A_MINE, "Mine", "STEP AND BOOM", 0, new WeaponBase.Spec[] {
				new WeaponBase.Spec("cooldown", 12),
				new WeaponBase.Spec("damage", 80,
				                    new int[] {500, 1000, 2000, 4000, 6000, 10000, 15000, 25000, 35000, 45000},
				                    new float[] {110, 140, 170, 200, 230, 260, 290, 320, 350, 380})
			}, 12, 0, 25),
			new ActiveSkill(Item.Skill.S_A_GRENADE, "Grenade", "FIRE IN THE HOLE", 5000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("cooldown", 15),
				new WeaponBase.Spec("damage", 120,
				                    new int[] {1000, 2000, 4000, 6000, 10000, 15000, 25000, 35000, 45000, 50000},
				                    new float[] {160, 200, 240, 280, 320, 360, 400, 440, 480, 520})
			}, 15, 0, 26),
		};

		// An empty array rather than null, so a loop over the gunner's magics runs zero times.
		magics = new Magic[0];

		// Weapon damage specs have five levels and the MP5's magazine has three; the trailing 16,
		// 11 or 9 goes to the Spec constructor that drops its sprite id. For USP damage, level 0
		// gives 10 and level 2 gives values[1] = 14, and the next level costs prices[2] = 100. A
		// spec built without prices, such as speed or reload, never upgrades. Each weapon is saved
		// under its Item.Weapon name as the string getData gives.
		weapons = new Weapon[] {
			new Weapon(Item.Weapon.W_USP, "USP", 1, 0, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 10,
					new int[] {30, 60, 100, 150, 250},
					new float[] {12, 14, 16, 18, 20}, 16),
				new WeaponBase.Spec("speed", 0.25f),
				new WeaponBase.Spec("bullet", 12),
				new WeaponBase.Spec("reload", 1.5f),
			}, null, null),

			new Weapon(Item.Weapon.W_UZI, "UZI", 2, 300, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 7,
					new int[] {100, 200, 300, 400, 600},
					new float[] {8, 9, 10, 11, 12}, 16),
				new WeaponBase.Spec("speed", 0.08f),
				new WeaponBase.Spec("bullet", 30),
				new WeaponBase.Spec("reload", 2.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_DESERTEAGLE, "DESERT EAGLE", 3, 800, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 25,
					new int[] {200, 400, 600, 900, 1300},
					new float[] {29, 33, 37, 41, 45}, 16),
				new WeaponBase.Spec("speed", 0.4f),
				new WeaponBase.Spec("bullet", 7),
				new WeaponBase.Spec("reload", 1.8f),
			}, null, null),

			new Weapon(Item.Weapon.W_MP5, "MP5", 4, 1500, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 9,
					new int[] {300, 500, 800, 1200, 1800},
					new float[] {10, 11, 12, 13, 14}, 16),
				new WeaponBase.Spec("speed", 0.09f),
				new WeaponBase.Spec("bullet", 30,
					new int[] {500, 1000, 2000},
					new float[] {35, 40, 45}, 11),
				new WeaponBase.Spec("reload", 2.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_M3, "M3", 5, 2500, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 40,
					new int[] {500, 800, 1200, 1800, 2600},
					new float[] {46, 52, 58, 64, 70}, 16),
				new WeaponBase.Spec("speed", 0.8f),
				new WeaponBase.Spec("bullet", 8),
				new WeaponBase.Spec("reload", 2.5f),
			}, null, null),

			new Weapon(Item.Weapon.W_XM1014, "XM1014", 6, 4000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 35,
					new int[] {700, 1100, 1600, 2400, 3400},
					new float[] {40, 45, 50, 55, 60}, 16),
				new WeaponBase.Spec("speed", 0.5f),
				new WeaponBase.Spec("bullet", 7),
				new WeaponBase.Spec("reload", 2.5f),
			}, null, null),

			new Weapon(Item.Weapon.W_UMP45, "UMP45", 7, 6000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 12,
					new int[] {900, 1400, 2000, 3000, 4500},
					new float[] {14, 16, 18, 20, 22}, 16),
				new WeaponBase.Spec("speed", 0.1f),
				new WeaponBase.Spec("bullet", 25),
				new WeaponBase.Spec("reload", 2.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_FAMAS, "FAMAS", 8, 8000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 14,
					new int[] {1200, 1800, 2600, 3800, 5500},
					new float[] {16, 18, 20, 22, 24}, 16),
				new WeaponBase.Spec("speed", 0.09f),
				new WeaponBase.Spec("bullet", 25),
				new WeaponBase.Spec("reload", 2.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_P90, "P90", 9, 10000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 12,
					new int[] {1500, 2200, 3200, 4600, 6500},
					new float[] {14, 16, 18, 20, 22}, 16),
				new WeaponBase.Spec("speed", 0.06f),
				new WeaponBase.Spec("bullet", 50),
				new WeaponBase.Spec("reload", 2.5f),
			}, null, null),

			new Weapon(Item.Weapon.W_AK47, "AK47", 10, 13000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 18,
					new int[] {2000, 3000, 4200, 6000, 8500},
					new float[] {21, 24, 27, 30, 33}, 16),
				new WeaponBase.Spec("speed", 0.1f),
				new WeaponBase.Spec("bullet", 30),
				new WeaponBase.Spec("reload", 2.2f),
			}, null, null),

			new Weapon(Item.Weapon.W_M4A1, "M4A1", 11, 16000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 17,
					new int[] {2400, 3500, 5000, 7000, 10000},
					new float[] {20, 23, 26, 29, 32}, 16),
				new WeaponBase.Spec("speed", 0.085f),
				new WeaponBase.Spec("bullet", 30),
				new WeaponBase.Spec("reload", 2.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_AWP, "AWP", 12, 20000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 120,
					new int[] {3000, 4500, 6500, 9000, 12500},
					new float[] {140, 160, 180, 200, 220}, 16),
				new WeaponBase.Spec("speed", 1.2f),
				new WeaponBase.Spec("bullet", 10),
				new WeaponBase.Spec("reload", 3.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_MINIGUN, "MINIGUN", 13, 25000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 12,
					new int[] {3500, 5000, 7000, 10000, 14000},
					new float[] {14, 16, 18, 20, 22}, 16),
				new WeaponBase.Spec("speed", 0.04f),
				new WeaponBase.Spec("bullet", 200),
				new WeaponBase.Spec("reload", 4.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_BAZOOKA, "BAZOOKA", 14, 30000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 150,
					new int[] {4000, 6000, 8500, 12000, 16000},
					new float[] {175, 200, 225, 250, 275}, 16),
				new WeaponBase.Spec("speed", 1.5f),
				new WeaponBase.Spec("bullet", 4),
				new WeaponBase.Spec("reload", 3.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_LASER, "LASER", 15, 35000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 40,
					new int[] {5000, 7000, 10000, 14000, 19000},
					new float[] {46, 52, 58, 64, 70}, 16),
				new WeaponBase.Spec("speed", 0.15f),
				new WeaponBase.Spec("bullet", 40),
				new WeaponBase.Spec("reload", 3.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_DP24, "DP24", 16, 40000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 30,
					new int[] {6000, 8000, 11000, 15000, 20000},
					new float[] {35, 40, 45, 50, 55}, 16),
				new WeaponBase.Spec("speed", 0.3f),
				new WeaponBase.Spec("bullet", 24),
				new WeaponBase.Spec("reload", 3.0f),
			}, null, null),

			new Weapon(Item.Weapon.W_FLAMESHOT, "FLAME SHOT", 17, 45000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 8,
					new int[] {6000, 8000, 11000, 15000, 20000},
					new float[] {9, 10, 11, 12, 13}, 16),
				new WeaponBase.Spec("gas", 100,
					new int[] {5000, 8000, 12000, 17000, 23000},
					new float[] {120, 140, 160, 180, 200}, 9),
				new WeaponBase.Spec("speed", 0.05f),
			}, null, null),
		};
	}

	public override void saveToDB()
	{
		base.saveToDB();

		// Weapons are copied in only from a live gunner; with no player, or another class in play,
		// the weapons held in memory are written as they are.
		if (GameMap.Player != null && GameMap.Player.type == Player.Type.Gunner) {
			MainWeapon = GameMap.Player.Weapon.Type;
			SecondWeapon = GameMap.Player.SecondWeapon;
		}
		// A weapon that was never set is written as the name of Item.Weapon.WEAPON.
		if (mainWeaponStr == null)
			mainWeaponStr = Item.Weapon.WEAPON.ToString();
		if (secondWeaponStr == null)
			secondWeaponStr = Item.Weapon.WEAPON.ToString();

		// The main weapon is written under both "weapon" and "mainweapon", but loadFromDB reads
		// only "mainweapon".
		UserData.SetPrivateStr(Section, "weapon", mainWeaponStr);
		UserData.SetPrivateStr(Section, "mainweapon", mainWeaponStr);
		UserData.SetPrivateStr(Section, "secondweapon", secondWeaponStr);
		UserData.SetPrivateInt(Section, "heart", Heart);
		UserData.SetPrivateInt(Section, "level", Level);
		UserData.SetPrivateInt(Section, "exp", Exp);
		UserData.SetPrivateInt(Section, "skillpoint", SkillPoint);
		// WaveScore is saved as "score", and loadFromDB puts it back into both WaveScore and
		// Score.
		UserData.SetPrivateInt(Section, "score", WaveScore);

		// There is one entry per weapon, skill and active skill, keyed by its enum name;
		// loadFromDB walks the same arrays with the same keys.
		for (int i = 0; i < weapons.Length; i ++)
			UserData.SetPrivateStr(Section, weapons[i].Type.ToString(), weapons[i].getData());

		for (int i = 0; i < skills.Length; i ++)
			UserData.SetPrivateInt(Section, skills[i].Type.ToString(), skills[i].Level);

		for (int i = 0; i < activeSkills.Length; i ++)
			UserData.SetPrivateStr(Section, activeSkills[i].Type.ToString(), activeSkills[i].getData());
		// Only the first active-skill slot is stored, and loadFromDB defaults it to the Mine's
		// name.
		UserData.SetPrivateStr(Section, "activeskill_0", activeSkillsStr[0]);
	}

	// A key missing from the store keeps the value in memory.
	public override void loadFromDB()
	{
		// Base fields load first; each int read below passes the current value through loadInt as
		// its fallback.
		base.loadFromDB();

		Heart = loadInt("heart", Heart);
		Level = loadInt("level", Level);
		// A level of 0, from a fresh object with no stored level or from a stored 0, is raised to
		// 1.
		if (Level == 0)
			Level = 1;
		Exp = loadInt("exp", Exp);
		SkillPoint = loadInt("skillpoint", SkillPoint);
		// Both score fields take the stored "score", falling back to Score rather than WaveScore
		// when the key is missing.
		WaveScore = Score = loadInt("score", Score);
		mainWeaponStr = UserData.GetPrivateStr(Section, "mainweapon", mainWeaponStr);
		// If the read gives null, the USP is chosen. The second weapon below gets no such fallback
		// and may stay null, which saveToDB then writes as WEAPON's name.
		if (mainWeaponStr == null)
			mainWeaponStr = Item.Weapon.W_USP.ToString();
		secondWeaponStr = UserData.GetPrivateStr(Section, "secondweapon", secondWeaponStr);

		// Each weapon is found again by its type through getWeapon and handed its stored string.
		// Unlike the skills, no in-memory fallback is passed, so what setData does with a missing
		// entry decides the result.
		for (int i = 0; i < weapons.Length; i ++)
			getWeapon(weapons[i].Type).setData(UserData.GetPrivateStr(Section, weapons[i].Type.ToString()));

		for (int i = 0; i < skills.Length; i ++)
			getSkill(skills[i].Type).Level = loadInt(skills[i].Type.ToString(), skills[i].Level);

		for (int i = 0; i < activeSkills.Length; i ++)
			getActiveSkill(activeSkills[i].Type).setData(UserData.GetPrivateStr(Section, activeSkills[i].Type.ToString()));
		// When no slot is stored, the Mine's enum name is used as the fallback.
		activeSkillsStr[0] = UserData.GetPrivateStr(Section, "activeskill_0", Item.Skill.S_A_MINE.ToString());
	}

	/// <summary>
	/// A key counts as present when reading it as a string gives non-null, and only then is it read
	/// as an int. A missing key therefore yields current rather than whatever GetPrivateInt would
	/// give.
	/// </summary>
	private int loadInt(string key, int current)
	{
		if (UserData.GetPrivateStr(Section, key) == null)
			return current;

		return UserData.GetPrivateInt(Section, key);
	}
}
