/*
 * Holds a player's persistent profile: passive skills, weapons with upgrade specs, magics, active
 * skills, equipped weapons, magic slots, level, experience and scores. Most numbers are kept only
 * in SimpleEnc-encoded form and decoded in property getters, so code should read and write them
 * through the properties, not the enc fields. Weapon and ActiveSkill save and restore ownership
 * and upgrade levels as a "have:True,name:level" string through getData and setData. Stats such as
 * Power or Defense are recomputed on every read from passive skill levels via toRatio, and the
 * virtual reset, saveToDB and loadFromDB hooks are empty here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

public class PlayerDefaultData  {
	
	private const int MagicSlotCount = 3;
	
	/// <summary>
	/// Passive skill whose current and maximum levels are stored encoded.
	/// </summary>
	public class Skill {
		
		public Item.Skill Type;
		public string Name;
		public string Explain;
		
		private int encMaxLevel;
		
		private int encCurLevel;
		
		public Skill( Item.Skill skill, int maxLevel, string name, string explain ) {
			
			Type = skill;
			
			MaxLevel = maxLevel;
			
			Name = name;
			
			Explain = explain;
		}
		
		public int MaxLevel {
			get {
				return SimpleEnc.decInt( encMaxLevel );
			}
			set {
				encMaxLevel = SimpleEnc.encInt( value );
			}
		}
		
		/// <summary>
		/// Reads are clamped to MaxLevel while the stored value stays as set, e.g. a stored 7 with
		/// MaxLevel 5 reads as 5.
		/// </summary>
		public int Level {
			get {
				int lv = SimpleEnc.decInt( encCurLevel );
				
				if( lv > MaxLevel )
					lv = MaxLevel;
				
				return lv;
			}
			set {
				encCurLevel = SimpleEnc.encInt( value );
			}
		}
		
	}
	
	/// <summary>
	/// Shop weapon whose upgrade specs are found by comparing each spec's name string.
	/// </summary>
	public class Weapon {
		
		public Item.Weapon Type;
		
		public int spriteID;
		
		private int encPrice;
				
		private int encItemHave;
		
		public WeaponBase.Spec[] upgrades;//Price, maxLevel and upgrade skill array
		
		public int maxLevel;
		
		public string name;//name in shop
		
		public Action onUpgrade;

		public string explain;
		
		public Weapon( Item.Weapon type, string name, int spriteID, int price, WeaponBase.Spec[] upgrades, Action onUpgrade = null, string explain = null)
		{
			this.Type = type;
			this.spriteID = spriteID;
			this.Price = price;
			this.upgrades = upgrades;
			this.name = name;
			this.onUpgrade = onUpgrade;
			this.explain = explain;
		}
		
		public int Price {
			get {
				return SimpleEnc.decInt( encPrice );
			}
			set {
				encPrice = SimpleEnc.encInt( value );
			}
		}
		
		/// <summary>
		/// Setting true stores a value drawn from MathUtil.random(1, 65535) rather than a fixed 1,
		/// and the getter counts any nonzero decoded value as owned.
		/// </summary>
		public bool Have {
			get {
				return	SimpleEnc.decInt( encItemHave ) == 0 ? false : true;
			}
			set {
				
				int tempValue = value ? MathUtil.random( 1, 65535 ) : 0;
				
				encItemHave = SimpleEnc.encInt( tempValue );
			}
		}
		
		/// <summary>
		/// Parses the format getData writes, e.g. "have:True,name:3". Input with no comma is
		/// ignored entirely, so a string holding only the have flag changes nothing; names not
		/// among upgrades are skipped by setUpgradeLevel, and an entry without a colon or with a
		/// bad number throws.
		/// </summary>
		public void setData( string str ) {
			
			if( str == null ) return ;
			
			
			string[] values = str.Split( new char[]{','} );
			
			if( values.Length <= 1 ) return ;
			
			for( int i = 0; i < values.Length ; ++i ) {
				
				string[] sub = values[i].Split( new char[]{':'} );
				
				
					
				if( sub[0].Equals( "have" ) )
					Have = bool.Parse( sub[1] );
				else
					setUpgradeLevel( sub[0], int.Parse( sub[1] ) );
			}
		}
		
		/// <summary>
		/// Concatenating the bool yields "True" or "False", which bool.Parse in setData accepts, so
		/// the two methods round-trip.
		/// </summary>
		public string getData() {
			
			string tempStr = "have:" + Have;
			
			for( int i = 0; i < upgrades.Length; ++i )
				tempStr += "," + upgrades[i].name + ":" + upgrades[i].Level;
			
			return tempStr;
		}
		
		/// <summary>
		/// Only the first spec with a matching name is changed; an unknown name does nothing.
		/// </summary>
		public void setUpgradeLevel( string name, int level ) {
			
			for( int i = 0; i < upgrades.Length; ++i ) 
				if( upgrades[i].name.Equals( name ) ) {
					upgrades[i].Level = level;
					break;
				}
		}
		
		public bool contains( string name ) {
			
			for( int i = 0; i < upgrades.Length; ++i )
				if( upgrades[i].name.Equals( name ) )
					return true;
			
			return false;
		}
		
		
		/// <summary>
		/// These lookups return 0 or null for an unknown name, so a missing spec reads the same as
		/// level 0.
		/// </summary>
		public int getSkillLevel( string name ) {
			
			for( int i = 0; i < upgrades.Length; ++i ) 
				if( upgrades[i].name.Equals( name ) ) 
					return upgrades[i].Level;
	
			return 0;
		}
		
		public int getSkillMaxLevel( string name ) {
			
			for( int i = 0; i < upgrades.Length; ++i ) 
				if( upgrades[i].name.Equals( name ) ) 
					return upgrades[i].MaxLevel;
	
			return 0;
		}
		
		public float getSkillValue( string name ) {
			
			for( int i = 0; i < upgrades.Length; ++i ) 
				if( upgrades[i].name.Equals( name ) ) 
					return upgrades[i].Value;
	
			return 0;
		}
		
		public WeaponBase.Spec getSkill( string name ) {
			
			for( int i = 0; i < upgrades.Length; ++i ) 
				if( upgrades[i].name.Equals( name ) ) 
					return upgrades[i];

			return null;
		}
		
	}

	/// <summary>
	/// Magic spell whose price table also defines how many levels it has.
	/// </summary>
	public class Magic
	{
		public enum Range
		{
			SingleAttack,
			MultiAttack,
			SingleBuff,
			MultiBuff,
		}
		
		public Item.Magic Type;
		public string Name;
		public string Explain;

		public int spriteID;
		
		public Range range;

		/// <summary>
		/// The price array becomes upgrades: its length is MaxLevel and entry n is what Price
		/// returns at level n.
		/// </summary>
		public Magic(Item.Magic skill, string name, string explain, int[] price, float cooltime, float mp, Range range, int spriteid)
		{
			this.Type = skill;
			
			Name = name;
			
			Explain = explain;

			CoolTime = cooltime;
			MP = mp;
			
			this.upgrades = price;
			spriteID = spriteid;

			this.range = range;

		}

		public int MaxLevel
		{
			get
			{
				return upgrades.Length;
			}
		}


		private int encCurLevel;
		/// <summary>
		/// Clamped on read to MaxLevel, like Skill.Level.
		/// </summary>
		public int Level
		{
			get
			{
				int lv = SimpleEnc.decInt(encCurLevel);

				if (lv > MaxLevel)
					lv = MaxLevel;

				return lv;
			}
			set
			{
				encCurLevel = SimpleEnc.encInt(value);
			}
		}

		private int[] upgrades;
		
		private float encCoolTime;
		public float CoolTime
		{
			get
			{
				return SimpleEnc.decUFloat(encCoolTime);
			}
			set
			{
				encCoolTime = SimpleEnc.encUFloat(value);
			}
		}

		private float encLeftCoolTime;
		public float LeftCoolTime
		{
			get
			{
				return SimpleEnc.decUFloat(encLeftCoolTime);
			}
			set
			{
				encLeftCoolTime = SimpleEnc.encUFloat(value);
			}
		}


		private float encMP;
		public float MP
		{
			get
			{
				return SimpleEnc.decUFloat(encMP);
			}
			set
			{
				encMP = SimpleEnc.encUFloat(value);
			}
		}

		/// <summary>
		/// Cost of the next level, or 0 once maxed; with prices {100, 200, 300}, Level 0 gives 100
		/// and Level 3 gives 0.
		/// </summary>
		public int Price
		{
			get
			{
				int lv = Level;

				if( lv < upgrades.Length)
				return upgrades[lv];
				
				return 0;
			}
		}
	}
	
	/// <summary>
	/// Purchasable skill whose tunables, including cooldown, live in named WeaponBase.Spec entries.
	/// </summary>
	public class ActiveSkill
	{
		public enum Range
		{
			SingleAttack,
			MultiAttack,
			SingleBuff,
			MultiBuff,
		}

		public int spriteID;
		
		public Item.Skill Type;
		public string Name;
		public string Explain;
		
		private int encSkillHave;
		public WeaponBase.Spec[] upgrades;
		
		private float encCoolTime;
		/// <summary>
		/// Backed by encLeftCoolTime, declared further down.
		/// </summary>
		public float LeftCoolDown
		{
			get
			{
				return SimpleEnc.decUFloat(encLeftCoolTime);
			}
			set
			{
				encLeftCoolTime = SimpleEnc.encUFloat(value);
			}
		}

		/// <summary>
		/// Value of the spec named "cooldown", or 0 when there is none.
		/// </summary>
		public float CoolDown
		{
			get
			{
				return getSkillValue("cooldown");
			}
		}
		
		private float encLeftCoolTime;
		private float encMP;
		public float MP
		{
			get
			{
				return SimpleEnc.decUFloat(encMP);
			}
			set
			{
				encMP = SimpleEnc.encUFloat(value);
			}
		}
		
		private int encPrice;

		public ActiveSkill( Item.Skill skill, string name, string explain, int price, WeaponBase.Spec[] upgrades, float cooltime, float mp, int spriteid )
		{
			Type = skill;

			Name = name;
			
			Explain = explain;
			
			MP = mp;
			
			this.upgrades = upgrades;
			spriteID = spriteid;
			Price = price;
			// A free skill is owned from construction.
			if( price == 0 )
				Have = true;
		}
		
		
		public int Price {
			get {
				return SimpleEnc.decInt( encPrice );
			}
			set {
				encPrice = SimpleEnc.encInt( value );
			}
		}
		
		public float getSkillValue( string name ) {
				
			WeaponBase.Spec spec = getSkill( name );
			
			if( spec == null )
				return 0;
			
			return spec.Value;
		}

		public int getSkillPrice(string name)
		{
			WeaponBase.Spec spec = getSkill(name);

			if (spec == null)
				return 0;

			return spec.Price;
		}
		
		public int getSkillMaxLevel( string name ) {
				
			WeaponBase.Spec spec = getSkill( name );
			
			if( spec == null )
				return 0;
			
			return spec.MaxLevel;
		}
		
		public int getSkillLevel( string name ) {

			WeaponBase.Spec spec = getSkill( name );
			
			if( spec == null )
				return 0;
			
			return spec.Level;
		}
		
		public void setSkillLevel( string name, int level ) {
			
			WeaponBase.Spec spec = getSkill( name );
			
			if( spec == null )
				return ;
			
			spec.Level = level;
		}
		
		public WeaponBase.Spec getSkill( string name ) {
			
			for( int i = 0; i < upgrades.Length; ++i ) {
				
				if( upgrades[i].name.Equals( name ) ) 
					return upgrades[i];
			}
				
			
			return null;
		}
		
		
		public bool Have {
			get {
				return	SimpleEnc.decInt( encSkillHave ) == 0 ? false : true;
			}
			set {
				
				int tempValue = value ? MathUtil.random( 1, 65535 ) : 0;

				encSkillHave = SimpleEnc.encInt( tempValue );
			}
		}
		
		
		/// <summary>
		/// Same format and rules as Weapon.setData; unknown names fall through setSkillLevel as a
		/// no-op.
		/// </summary>
		public void setData( string str ) {

			if( str == null ) return ;
			
			
			string[] values = str.Split( new char[]{','} );
			
			if( values.Length <= 1 ) return ;
			
			for( int i = 0; i < values.Length ; ++i ) {
				
				string[] sub = values[i].Split( new char[]{':'} );
					
				if( sub[0].Equals( "have" ) )
					Have = bool.Parse( sub[1] );
				else
					setSkillLevel( sub[0], int.Parse( sub[1] ) );
			}
		}
		
		public string getData() {
			
			string tempStr = "have:" + Have;
			
			for( int i = 0; i < upgrades.Length; ++i )
				tempStr += "," + upgrades[i].name + ":" + upgrades[i].Level;

			return tempStr;
		}
	}
	
	
	
	/// <summary>
	/// Equipped weapons are kept as enum names and resolved through getWeapon(string) on each read.
	/// </summary>
	protected string mainWeaponStr;
	
	protected string secondWeaponStr;

	public Skill[] skills; //static skill array
	public Weapon[] weapons; //weapons array
	public Magic[] magics;//magic array

	public ActiveSkill[] activeSkills;
	public string[] activeSkillsStr = new string[MagicSlotCount];
	public int selectedMagicIndex;

	/// <summary>
	/// Ordered by PutMagic with the most recently put magic at index 0.
	/// </summary>
	Item.Magic[] magicslots = new Item.Magic[MagicSlotCount];

	/// <summary>
	/// A new profile starts at level 1 with zero experience.
	/// </summary>
	private int encLevel = SimpleEnc.encInt( 1 );
	
	private int encExp = SimpleEnc.encInt( 0 );

	private int encMaxHP = SimpleEnc.encInt( 0 );
	
	private int encScore = SimpleEnc.encInt( 0 );
	
	private int encWaveScore = SimpleEnc.encInt( 0 );
	
	private int encMaxWave = SimpleEnc.encInt( 0 );

	private int encUnlock = SimpleEnc.encInt( 0 );
	
	private int encPrice = SimpleEnc.encInt( 0 );

	private string scoreCRC = "_0_";
	
	/// <summary>
	/// Heart counts 0 to 10 are stored as the entry at that index and read back by searching for
	/// it.
	/// </summary>
	private static string[] AlphaNumber = new string[]{"_ze_ro_", "_on_e_", "_tw_o_", "_thr_ee_", "_fo_ur_", "_fi_ve_", "_si_x_", "_se_ven_", "_ei_ght_", "_ni_ne_", "_t_en_"} ;
	
	/// <summary>
	/// Skill points are held as the number wrapped in underscores, e.g. 12 is "_12_".
	/// </summary>
	private string skillPoint = "_0_";
	
	private string heartCount = PlayerDefaultData.AlphaNumber[0];

	private static string baseEXP = "200";
	
	private static float addEXP = 75;

	/// <summary>
	/// One encoded score per entry of Define.Worlds; a raw 0 means never set.
	/// </summary>
	private int[] Scores = new int[Define.Worlds.Length];

	private Dictionary<int, string> weaponStatus = new Dictionary<int, string>();

	
	public PlayerDefaultData()
	{	
	}

	public Skill getSkill(Item.Skill type)
	{
		for (int i = 0; i < skills.Length; ++i)
		{
			if (skills[i].Type == type)
			{
				return skills[i];
			}
		}
		
		return null;
		
	}


	public Magic getMagic(Item.Magic type)
	{
		for (int i = 0; i < magics.Length; ++i)
		{
			if (magics[i].Type == type)
			{
				return magics[i];
			}
		}

		return null;

	}

	/// <summary>
	/// Only the upper bound is checked; an index at or past the end returns null.
	/// </summary>
	public Magic getMagic(int idx)
	{
		if (idx < magics.Length)
			return magics[idx];
		
		return null;
	}

	public ActiveSkill getActiveSkill(Item.Skill type)
	{
		for (int i = 0; i < activeSkills.Length; ++i)
		{
			if (activeSkills[i].Type == type)
			{
				return activeSkills[i];
			}
		}
		
		return null;
		
	}

	public ActiveSkill getActiveSkill(int idx)
	{
		if (idx < activeSkills.Length)
			return activeSkills[idx];
		
		return null;
	}

	/// <summary>
	/// Enum.Parse throws for a name that is not an Item.Skill member.
	/// </summary>
	public ActiveSkill getActiveSkill(string type)
	{
		return getActiveSkill((Item.Skill)Enum.Parse(typeof(Item.Skill), type));
	}

	
	public Weapon getWeapon( Item.Weapon type ) {
		
		for( int i = 0; i < weapons.Length; ++i ) {
			
			if( weapons[i].Type == type )
				return weapons[i];
		}
		
		return null;
		
	}
	
	public Weapon getWeapon( string type ) {
		
		// Null, empty or the WEAPON name all mean no weapon; any other string must be an
		// Item.Weapon name or Enum.Parse throws.
		if( type == null || type.Equals (string.Empty) || type.Equals( Item.Weapon.WEAPON.ToString() ) ) return null;
		
		return getWeapon((Item.Weapon) Enum.Parse( typeof( Item.Weapon ), type ));
	}
	
	
	public virtual void reset() {
		
	}
	
	/// <summary>
	/// The getter dereferences the lookup directly, so mainWeaponStr must name a weapon present in
	/// weapons before it is read.
	/// </summary>
	public Item.Weapon MainWeapon {
		get {
			return getWeapon( mainWeaponStr ).Type;
		}
		set {
			mainWeaponStr = value.ToString();
		}
	}
	
	
	public Item.Weapon SecondWeapon {
		get {
			
			Weapon weapon = getWeapon( secondWeaponStr );
			
			// Item.Weapon.WEAPON stands for an empty second slot.
			if( weapon == null )
				return Item.Weapon.WEAPON;
		
			return weapon.Type;
		}
		set {
			secondWeaponStr = value.ToString();
		}
	}

	public Magic ActivateMagic
	{
		get;
		set;
	}

	public Item.Magic MagicSlot(int idx)
	{
		if (idx < magicslots.Length)
		{
			return magicslots[idx];
		}

		return Item.Magic.NONE;
	}

	/// <summary>
	/// Moves magic to slot 0 and shifts the others right. With slots [A,B,C], putting C gives
	/// [C,A,B], putting B gives [B,A,C], and putting a new D gives [D,A,B] with C dropped.
	/// </summary>
	public void PutMagic(Item.Magic magic)
	{
		if (magicslots[0] == magic)
			return;
		
		for (int i = 1; i < magicslots.Length; ++i)
		{
			// An earlier copy is removed and the slots after it close the gap, so the magic never
			// appears twice.
			if (magicslots[i] == magic)
			{
				magicslots[i] = Item.Magic.NONE;
				
				for (int j = i; j < magicslots.Length - 1; ++j)
				{
					
						magicslots[j] = magicslots[j + 1];
						magicslots[j + 1] = Item.Magic.NONE;
								
				}
				break;
			}
		}

		// Shifts right to free slot 0; the last slot's content is overwritten.
		for (int i = magicslots.Length - 1; i > 0; --i)
		{
			magicslots[i] = magicslots[i -1];
		}

		magicslots[0] = magic;
	}

	public int Level {
		get {
			return SimpleEnc.decInt( encLevel );
		}
		set {
			encLevel = SimpleEnc.encInt( value );
		}
	}
	

	public int Exp 
	{
		get {
			return SimpleEnc.decInt( encExp );
		}
		set {

			// Levels up at most once per assignment: at level 1 (MaxEXP 200), setting 250 gives
			// level 2 with 50 exp.
			if( value >= MaxEXP )
			{
				value -= MaxEXP;
				Level++;
			}
			
			encExp = SimpleEnc.encInt( value );
		}
	}

	/// <summary>
	/// Starts at 200 and adds tempAddEXP * (i / 5 + 1) for each level below the current one. Level
	/// 2: tempAddEXP = 75 + 0.2 = 75.2, so 200 + 15.04 + 75.2 = 290.24, truncated to 290.
	/// </summary>
	public int MaxEXP {
		get {
			int tempEXP = int.Parse( baseEXP );
			
			int level = Level;
			float addEXP = PlayerDefaultData.addEXP;
			
			// The per-level increment rises to 90 from level 35 and 110 from level 50.
			if( level >= 50 ) {
				addEXP = 110;
			}else if( level >= 35 )
				addEXP = 90;
			
			float tempAddEXP = addEXP + level / 10.0f;
					
			for( int i = 1; i < level; ++i )
				tempEXP = (int)(tempEXP + tempAddEXP * ( i / 5.0f ) + tempAddEXP );
			
			return tempEXP;
		}
	}
	
	public int Score {
		get {
			return SimpleEnc.decInt( encScore );
		}
		set {
			encScore = SimpleEnc.encInt( value );
		}
	}

	public int WaveScore {
		get {
			return SimpleEnc.decInt( encWaveScore );
		}
		set {
			encWaveScore = SimpleEnc.encInt( value );
		}
	}
	

	/// <summary>
	/// world must be a valid index into Scores or the array access throws.
	/// </summary>
	public void SetWorldScore( int world, int score ) {
		
		Scores[world] = SimpleEnc.encInt( score );
	}

	public int GetWorldScore( int world ) {
		
		if( Scores[world] == 0 ) return 0;

		return SimpleEnc.decInt( Scores[world] );
	}

	
	public int SkillPoint {
		get {
			return int.Parse(skillPoint.Replace("_", string.Empty));
		}
		set {
			skillPoint = "_" + value + "_";
		}
	}
	
	
	/// <summary>
	/// Unknown strings read as 0; the setter needs 0 to 10 or the index throws.
	/// </summary>
	public int Heart {
		get {
			
			int size = AlphaNumber.Length;
			
			string temp = heartCount;
			
			for( int i = 0; i < size; ++i ) if( temp.Equals( AlphaNumber[i] ) ) return i;
				
			return 0;
		}
		set {
			
			heartCount = PlayerDefaultData.AlphaNumber[value];
		}
	}
	
	/// <summary>
	/// 100 plus 75 per S_HP level, e.g. level 2 gives 250; skills must contain S_HP.
	/// </summary>
	public virtual int MaxHP {
		get {
			return 100 + getSkill(Item.Skill.S_HP).Level * 75;
		}
	}

	public virtual float BonusExp {
		get {
			return toRatio( getSkill(Item.Skill.S_BONUS_EXP), 1.0f, 0.5f );
		}
	}
	
	public virtual float BonusHeadExp {
		get {
			return toRatio( getSkill(Item.Skill.S_HEAD_BONUS_EXP), 1.0f, 0.5f );
		}
	}
	
	public virtual float BonusGold {
		get {
			return toRatio( getSkill(Item.Skill.S_BONUS_GOLD), 1.0f, 0.5f );
		}
	}

	public virtual float BonusHeadGold {
		get {
			return toRatio( getSkill(Item.Skill.S_HEAD_BONUS_GOLD), 1.0f, 0.5f );
		}
	}
	
	public virtual float Recorvery {
		get {
			
			Skill recorver = getSkill(Item.Skill.S_RECOVERY);
			
			// Base regeneration of 1/180, rising to 1.5/180 at full level.
			float defaultValue = 1.0f/180.0f;
			
			float upgradeRatio = (float)recorver.Level / (float)recorver.MaxLevel;

			return defaultValue + defaultValue * ( 0.5f * upgradeRatio ); 
		}
	}
	
	public virtual float Defense {
		get {
			return toRatio( getSkill(Item.Skill.S_DEF), 1.0f, 0.5f );
		}
	}
	
	public virtual float Speed {
		get {
			return toRatio( getSkill(Item.Skill.S_SPD), 1.0f, 0.5f );
		}
	}
	
	public virtual float Power {
		get {
			return toRatio( getSkill(Item.Skill.S_POWER), 1.0f, 0.25f );
		}
	}

	public virtual float HeadPower {
		get {
			return toRatio( getSkill(Item.Skill.S_HEAD_POWER), 1.0f, 0.25f );
		}
	}
	
	
	/// <summary>
	/// Linear from baseRatio at level 0 to baseRatio + addMaxRatio at MaxLevel; Power at level 2 of
	/// 4 is 1 + 0.25 * 0.5 = 1.125.
	/// </summary>
	protected float toRatio( Skill skill, float baseRatio, float addMaxRatio ) {
		
		if( skill == null ) return baseRatio;
		
		return baseRatio + addMaxRatio * ((float)skill.Level / (float)skill.MaxLevel);
	}

	
	public bool Unlock {
		set {
			// Same random nonzero pattern as Weapon.Have.
			encUnlock = SimpleEnc.encInt( value == false ? 0 : MathUtil.random( 1, 65535 ) );
		}
		get {
			return SimpleEnc.decInt( encUnlock ) > 0 ? true : false;
		}
	}
	
	public virtual int Price {
		get {
			return SimpleEnc.decInt( encPrice );
		}
		set {
			encPrice = SimpleEnc.encInt( value );
		}
	}

	/// <summary>
	/// Virtual and empty here, so any persistence comes from an override.
	/// </summary>
	public virtual void saveToDB() {
	}
	
	public virtual void loadFromDB() {
	}
}
