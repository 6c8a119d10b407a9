/*
 * Holds the archer class's progression data: its upgradable skills, one active skill and nine bows
 * with their per-level spec tables, plus arrow counts kept in SimpleEnc-encoded form. The
 * constructor builds these catalogues. loadFromDB then fills their levels and ownership from the
 * "archer" section of UserData, and saveToDB writes the same keys back, so the two must keep
 * matching key names. Derived properties such as MaxArrow, Reload and the chance rolls combine
 * skill levels through the inherited toRatio helper. reset refills the quiver from MaxArrow, so
 * skill levels must be loaded before it runs.
 */
using UnityEngine;

public class PlayerArcherData : PlayerDefaultData
{
	/// <summary>
	/// Shared starting arrow speed: the speed specs of the wooden bow, zombie bone, wiggle, slender
	/// and dragon tooth all use it.
	/// </summary>
	const float DefaultArrowSpeed = 0.15F;
	/// <summary>
	/// Quiver size before the quiver skill. MaxArrow adds the rounded toRatio result for that skill
	/// to it.
	/// </summary>
	const int DefaultArrowMaxCount = 20;
	/// <summary>
	/// Reload starts from this value and subtracts the toRatio result for the reload skill.
	/// </summary>
	const float DefaultReloadSpeed = 2.0F;
	
	/// <summary>
	/// These backing fields hold only SimpleEnc-encoded values, so read and write them through
	/// ArrowCount and ArrowMaxCount, not directly.
	/// </summary>
	int encArrowCount;
	int encArrowMaxCount;

	public PlayerArcherData()
	{
		Price = 5000;
		
		// Skill catalogue. loadFromDB and saveToDB key each entry by its Item.Skill name, so
		// reordering entries keeps saved levels, but changing an entry's type changes which stored
		// value it receives.
		skills = new Skill[] {
			new Skill(Item.Skill.S_HP, 20, "HP", "HP  +75"),
			new Skill(Item.Skill.S_RECOVERY, 10, "RECOVERY", "HP RECOVERY SPEED\n  +5%"),
			new Skill(Item.Skill.S_DEF, 5, "DEFENSE", "DEFENSE  +5%"),
			new Skill(Item.Skill.S_DODGE, 10, "DODGE", "DODGE CHANCE  +6%"),
			new Skill(Item.Skill.S_SPD, 10, "SPEED", "MOVE SPEED  +5%"),
			new Skill(Item.Skill.S_ARROW_MAKE_SPD, 5, "RELOAD", "RELOAD SPEED  +10%"),
			new Skill(Item.Skill.S_QUIVER, 5, "QUIVER", "MAX ARROW  +6"),
			new Skill(Item.Skill.S_CRITICAL, 10, "CRITICAL", "200% DAMAGE\nCHANCE  +5%"),
			new Skill(Item.Skill.S_ARROW_SPD, 5, "ARROW SPEED", "ARROW SPEED  +10%"),
			new Skill(Item.Skill.S_DOUBLE_SHOT, 10, "DOUBLE SHOT", "DOUBLE SHOT\nCHANCE  +7.5%"),
			new Skill(Item.Skill.S_NOCKBACK, 5, "NOCKBACK", "NOCKBACK  +5%"),
			new Skill(Item.Skill.S_BONUS_GOLD, 10, "BONUS GOLD", "BONUS GOLD  +5%"),
			new Skill(Item.Skill.S_BONUS_EXP, 10, "BONUS EXP", "BONUS EXP  +5%"),
		};

		// Single active skill. Its damage spec pairs a twelve-entry int array with a twelve-entry
		// float array, and every upgradable spec below likewise pairs arrays of equal length.
		activeSkills = new ActiveSkill[1] {
			new ActiveSkill(Item.Skill.S_A_STRAFE, "Strafe", "299,792,458 m/s", 0, new WeaponBase.Spec[] {
				new WeaponBase.Spec("cooldown", 10),
				new WeaponBase.Spec("damage", 50, 
				                    new int[] {500, 1000, 2000, 4000, 6000, 10000, 15000, 25000, 35000, 45000, 47500, 50000}, 
				                    new float[] {75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350})
			}, 10, 0, 23),
		};

		// Bow catalogue. Every bow carries a speed spec, plain or upgradable, and each upgradable
		// spec's int and float arrays have matching lengths; keep them matched when editing a
		// table.
		weapons = new Weapon[] {
			new Weapon(Item.Weapon.W_WOODENBOW, "WOODEN BOW", 16, 0, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 35, 
		            new int[] {100, 200, 300, 400}, 
		            new float[] {45, 55, 65, 75}, 16),
					new WeaponBase.Spec("speed", DefaultArrowSpeed),
			}, null, null),

			new Weapon(Item.Weapon.W_ZOMBIEBONE, "ZOMBIE BONE", 19, 500, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 50, 
		            new int[] {300, 500, 700, 1000, 1500}, 
		            new float[] {62, 74, 86, 98, 110}, 16),
				new WeaponBase.Spec("zombie critical", 1.5f, 
					new int[] {500, 1000, 1800, 3000, 5000, 8000, 12000, 18000, 25000},
					new float[] {2f, 2.5f, 3f, 3.5f, 4f, 4.5f, 5f, 5.5f, 6}, 19),
				new WeaponBase.Spec("speed", DefaultArrowSpeed),
			}, null, null),

			new Weapon(Item.Weapon.W_LONGBOW, "LONG BOW", 22, 1000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 60,
					new int[] {500, 800, 1400, 2000, 3000, 4500, 7000, 10000, 15000}, 
					new float[] {72, 85, 98, 110, 125, 140, 155, 180, 195}, 16),
					new WeaponBase.Spec("speed", 0.12F),
			}, null, null),

			new Weapon(Item.Weapon.W_WIGGLE, "WIGGLE", 24, 3000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 55, 
					new int[] {600, 900, 1500, 2200, 3400, 5000, 7000}, 
					new float[] {67, 80, 93, 105, 120, 135, 150}, 16),
					new WeaponBase.Spec("speed", DefaultArrowSpeed, 
  	            	new int[] {500, 800, 1400, 2000, 3000, 4500, 7000, 10000},
  	              	new float[] {0.185F, 0.17F, 0.155F, 0.14F, 0.125F, 0.1F, 0.095F, 0.08F}, 15),
			}, null, null),

			new Weapon(Item.Weapon.W_VIPER, "VIPER", 21, 5000, new WeaponBase.Spec[] {
	          	new WeaponBase.Spec("damage", 35, 
					new int[] {1000, 2000, 3500, 5500, 8000, 12000, 16000, 22000, 30000}, 
	              	new float[] {45, 55, 65, 75, 85, 95, 105, 120, 140}, 16),
	            new WeaponBase.Spec("poison", 40, 
	              	new int[] {1000, 2000, 3500, 5500, 8000, 12000, 16000, 22000, 30000},
	              	new float[] {80, 120, 160, 200, 240, 280, 320, 360, 400}, 14),
	            new WeaponBase.Spec("poison time", 3.5f, 
	              	new int[] {1000, 2000, 3500, 5500, 8000, 11000, 15000, 18000, 25000},
	              	new float[] {4, 4.5f, 5f, 5.5f, 6f, 6.5f, 7f, 7.5f, 8f}, 22),
					new WeaponBase.Spec("speed", 0.225F),
	        }, null, null),

	        new Weapon(Item.Weapon.W_SLENDER, "SLENDER", 23, 10000, new WeaponBase.Spec[] {
	          	new WeaponBase.Spec("damage", 55, 
					new int[] {3000, 5000, 7000, 9000, 12000, 15000, 19000, 24000, 30000}, 
	              	new float[] {70, 85, 100, 115, 130, 145, 160, 175, 190}, 16),
	            new WeaponBase.Spec("piercing attack", 0, 
	              	new int[] {2000, 2500, 3500, 5000, 7000, 9000, 12000, 15000, 18000},
	              	new float[] {0.3F, 0.35F, 0.40F, 0.45F, 0.50F, 0.55F, 0.60F, 0.65F, 0.70F}, 17),
					new WeaponBase.Spec("speed", DefaultArrowSpeed),
	        }, null, null),
	        
			new Weapon(Item.Weapon.W_DOUBLEB, "DOUBLE B", 20, 18000, new WeaponBase.Spec[] {
	          	new WeaponBase.Spec("bomb", 60, 
					new int[] {5000, 9000, 13000, 17500, 24500, 30000, 35000, 40000, 45000}, 
	              	new float[] {90, 110, 130, 150, 170, 190, 220, 250, 280}, 12),
	            new WeaponBase.Spec("speed", 0.3f,
	              	new int[] {5000, 9000, 13000, 17500, 24500, 30000, 35000, 40000, 45000},
					new float[] {0.38F, 0.36F, 0.34F, 0.32F, 0.30F, 0.28F, 0.26F, 0.24F, 0.22F}, 15),
				new WeaponBase.Spec("damage", 45),
	        }, null, null),

			new Weapon(Item.Weapon.W_DRAGONTOOTH, "DRAGON TOOTH", 18, 30000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("damage", 80, 
					new int[] {6000, 8000, 10000, 13000, 16000, 19000, 23000, 27000, 35000}, 
					new float[] {95, 110, 135, 150, 165, 180, 195, 210, 225}, 16),
				new WeaponBase.Spec("fire arrow", 80, 
					new int[] {6000, 8000, 10000, 13000, 16000, 19000, 23000, 27000, 35000}, 
					new float[] {95, 100, 105, 110, 115, 120, 125, 130, 135}, 13),
				new WeaponBase.Spec("double shot", 0, 
					new int[] {8000, 15000, 20000, 30000, 42000},
					new float[] {0.075F, 0.15F, 0.225F, 0.3F, 0.375F}, 20),
				new WeaponBase.Spec("speed", DefaultArrowSpeed),
			}, null, null),
			
			new Weapon(Item.Weapon.W_FROZENBOW, "FROZEN BOW", 17, 30000, new WeaponBase.Spec[] {
				new WeaponBase.Spec("ice arrow", 0.6F, 
					new int[] {4000, 6000, 8000, 10000, 13000, 16000, 19000, 23000, 27000}, 
					new float[] {0.7F, 0.8F, 0.9F, 1.0F, 1.1F, 1.2F, 1.3F, 1.4F, 1.5F}, 18),
				new WeaponBase.Spec("frozen time", 3.5f, 
					new int[] {4000, 6000, 8000, 10000, 13000, 16000, 19000, 23000, 27000}, 
					new float[] {4, 4.5F, 5F, 5.5F, 6f, 6.5F, 7F, 7.5F, 8.2F}, 21),
					new WeaponBase.Spec("damage", 20),
					new WeaponBase.Spec("speed", 0.30F),
			}, null, null),
		};
	}
	
	/// <summary>
	/// Base fields are saved first, then archer fields go into the "archer" section under the same
	/// keys that loadFromDB reads back.
	/// </summary>
	public override void saveToDB()
	{
		base.saveToDB();
		
		// When the live player is an archer, its equipped weapons are copied in so the saved
		// choice matches the running game; otherwise the values as loaded are kept.
		if (GameMap.Player != null && GameMap.Player.type == Player.Type.Archer) {
			MainWeapon = GameMap.Player.Weapon.Type;
			SecondWeapon = GameMap.Player.SecondWeapon;
		}
		// A missing weapon string is replaced with the Item.Weapon.WEAPON name, so neither string
		// is null when written below.
		if (mainWeaponStr == null)
			mainWeaponStr = Item.Weapon.WEAPON.ToString();
		if (secondWeaponStr == null)
			secondWeaponStr = Item.Weapon.WEAPON.ToString();
		
		// The main weapon is written under both "weapon" and "mainweapon"; loadFromDB reads only
		// "mainweapon".
		UserData.SetPrivateStr("archer", "weapon", mainWeaponStr);
		UserData.SetPrivateStr("archer", "mainweapon", mainWeaponStr);
		UserData.SetPrivateStr("archer", "secondweapon", secondWeaponStr);
		// The arrow count is read through the PlayerData.Archer instance rather than through this
		// object.
		UserData.SetPrivateInt("archer", "arrow_count", PlayerData.Archer.ArrowCount);
		UserData.SetPrivateInt("archer", "heart", Heart);
		UserData.SetPrivateInt("archer", "level", Level);
		UserData.SetPrivateInt("archer", "exp", Exp);
		UserData.SetPrivateInt("archer", "skillpoint", SkillPoint);
		UserData.SetPrivateInt("archer", "score", WaveScore);
		// Unlocked is written as MathUtil.random(1, 65535) and locked as 0; loadFromDB only tests
		// whether the stored value is above zero.
		UserData.SetPrivateInt("archer", "unlock", Unlock ? MathUtil.random(1,65535) : 0);

		
		// Per-item state is keyed by the enum name, so the wooden bow's data string is stored
		// under W_WOODENBOW.
		for (int i = 0; i < weapons.Length; i ++)
			UserData.SetPrivateStr("archer", weapons[i].Type.ToString(), weapons[i].getData());
		
		for (int i = 0; i < skills.Length; i ++) 
			UserData.SetPrivateInt("archer", skills[i].Type.ToString(), skills[i].Level);

		for (int i = 0; i < activeSkills.Length; i ++) 
			UserData.SetPrivateStr("archer", activeSkills[i].Type.ToString(), activeSkills[i].getData());
	}

	/// <summary>
	/// Mirrors saveToDB: base data first, then each archer key read back into the matching field or
	/// catalogue entry.
	/// </summary>
	public override void loadFromDB()
	{
		base.loadFromDB();
		
		Heart = UserData.GetPrivateInt("archer", "heart");
		Level = UserData.GetPrivateInt("archer", "level");
		// A stored level of 0 is raised to 1, so Level never loads as 0.
		if (Level == 0)
			Level = 1;
		Exp = UserData.GetPrivateInt("archer", "exp");
		SkillPoint = UserData.GetPrivateInt("archer", "skillpoint");
		// The running score and WaveScore both start from the single stored score.
		WaveScore = Score = UserData.GetPrivateInt("archer", "score");
		mainWeaponStr = UserData.GetPrivateStr("archer", "mainweapon");
		// Without a stored main weapon the wooden bow is used; the second weapon string gets no
		// default here.
		if (mainWeaponStr == null)
			mainWeaponStr = Item.Weapon.W_WOODENBOW.ToString();
		secondWeaponStr = UserData.GetPrivateStr("archer", "secondweapon");
		Unlock = UserData.GetPrivateInt("archer", "unlock") > 0 ? true : false;
		
		PlayerData.Archer.ArrowCount = UserData.GetPrivateInt("archer", "arrow_count");
		
		// Each entry is looked up again by its type through getWeapon, getSkill or getActiveSkill
		// before its stored data is applied.
		for (int i = 0; i < weapons.Length; i ++)
			getWeapon(weapons[i].Type).setData(UserData.GetPrivateStr("archer", weapons[i].Type.ToString()));
		
		for (int i = 0; i < skills.Length; i ++)
			getSkill(skills[i].Type).Level = UserData.GetPrivateInt("archer", skills[i].Type.ToString());

		for (int i = 0; i < activeSkills.Length; i ++) 
			getActiveSkill(activeSkills[i].Type).setData(UserData.GetPrivateStr("archer", activeSkills[i].Type.ToString()));
		// Only slot 0 of activeSkillsStr is loaded, matching the single active skill built in the
		// constructor.
		activeSkillsStr[0] = UserData.GetPrivateStr("archer", "activeskill_0", Item.Skill.S_A_STRAFE.ToString());
	}
	
	/// <summary>
	/// After base.reset, capacity and count are both set to MaxArrow, so the quiver starts full at
	/// the size given by the current quiver skill level.
	/// </summary>
	public override void reset()
	{
		base.reset();
		PlayerData.Archer.ArrowMaxCount = PlayerData.Archer.MaxArrow;
		PlayerData.Archer.ArrowCount = PlayerData.Archer.MaxArrow;
	}
	
	/// <summary>
	/// 200 HP plus 75 per HP skill level, e.g. level 4 gives 200 + 300 = 500.
	/// </summary>
	public override int MaxHP { get { return 200 + (getSkill(Item.Skill.S_HP).Level * 75); } }
	
	/// <summary>
	/// Decodes on every read and encodes on every write, so the backing field never holds the plain
	/// count.
	/// </summary>
	public int ArrowCount { 
		get { return SimpleEnc.decInt(encArrowCount); }
		set { encArrowCount = SimpleEnc.encInt(value);}
	}
	
	public int ArrowMaxCount { 
		get { return SimpleEnc.decInt(encArrowMaxCount); }
		set { encArrowMaxCount = SimpleEnc.encInt(value);}
	}
	
	/// <summary>
	/// Rolls a fresh chance on each read, so two reads can differ. With no double-shot skill level
	/// it returns false before rolling.
	/// </summary>
	public bool DoubleShot {
		get {
			if (getSkill(Item.Skill.S_DOUBLE_SHOT).Level <= 0)
				return false;
			// True when the toRatio value, called with 0 and 0.75, is at least the
			// MathUtil.random(0, 1) draw.
			float doubles = toRatio(getSkill(Item.Skill.S_DOUBLE_SHOT), 0f, 0.75F);
			return doubles >= MathUtil.random(0F, 1F);
		}
	}
	
	/// <summary>
	/// Same roll as DoubleShot but with no level check: the toRatio value for critical, called with
	/// 0 and 0.5, is compared with a new draw on every read.
	/// </summary>
	public bool Critical {
		get {
			float criticals = toRatio(getSkill(Item.Skill.S_CRITICAL), 0f, 0.5F);
			return criticals >= MathUtil.random(0F, 1F);
		}
	}
	
	/// <summary>
	/// Same roll for dodge, with toRatio arguments 0 and 0.6; keep the result if one hit must use a
	/// single outcome.
	/// </summary>
	public bool Dodge {
		get {
			float dodges = toRatio(getSkill(Item.Skill.S_DODGE), 0f, 0.6F);
			return dodges >= MathUtil.random(0F, 1F);
		}
	}

	/// <summary>
	/// Returns the knockback skill's toRatio value for arguments 0.1 and 0.05 directly; no roll is
	/// made.
	/// </summary>
	public float NockBack {
		get { return toRatio(getSkill(Item.Skill.S_NOCKBACK), 0.1F, 0.05F); }
	}
	
	/// <summary>
	/// Falls from 1 at skill level 0 to 0.5 at MaxLevel, e.g. level 2 of 5 gives 1 - 0.5 * 0.4 =
	/// 0.8. The float casts keep the division from truncating, which would count every level below
	/// MaxLevel as 0.
	/// </summary>
	public float ArrowSpeedDivid {
		get { Skill skill = getSkill(Item.Skill.S_ARROW_SPD);
			return 1 - 0.5F * ((float)skill.Level / (float)skill.MaxLevel); 
		}
	}
	
	public int MaxArrow {
		// e.g. if toRatio gives 12.4 for the quiver skill, Mathf.RoundToInt makes it 12 and
		// MaxArrow is 20 + 12 = 32.
		get { return DefaultArrowMaxCount + Mathf.RoundToInt(toRatio(getSkill(Item.Skill.S_QUIVER), 0f, 30)); }
	}
	
	/// <summary>
	/// e.g. a reload toRatio value of 0.5 (arguments 0 and 1) gives 2.0 - 0.5 = 1.5.
	/// </summary>
	public float Reload {
		get { return DefaultReloadSpeed - toRatio(getSkill(Item.Skill.S_ARROW_MAKE_SPD), 0f, 1); }
	}

	public float Straight {
		get { return toRatio(getSkill(Item.Skill.S_STRAIGHT_ARROW), 0f, 1); }
	}
	
	public override float Defense {
		get { return toRatio(getSkill(Item.Skill.S_DEF), 1F, 0.25F); }
	}
	
}
