/*
 * Keeps game-wide player state in a lazily created singleton: gold, wave records, a score check
 * value and per-weapon status, plus one data object each for the gunner, archer and wizard.
 * instance() builds the singleton and loads the three class objects, and the static accessors
 * route reads and writes to them. save() writes the shared keys, including a continue point packed
 * as World * 1000 + Wave, then has each class save itself before DB.save(). load() reads the same
 * keys back. The _convert_ methods move an older encrypted public_data.dat file and older gunner
 * weapon levels into this layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerData
{
	// Singleton
	static PlayerData self;
	private static string[] alphaNumber = new string[] {"_ze_ro_", "_on_e_", "_tw_o_", "_thr_ee_", "_fo_ur_", "_fi_ve_", "_si_x_", "_se_ven_", "_ei_ght_", "_ni_ne_", "_t_en_"};
	private static string baseEXP = "200";
	private static float addEXP = 100;

	private PlayerData() {
	}

	private PlayerGunnerData playerGunnerData;
	private PlayerArcherData playerArcherData;
	private PlayerWizardData playerWizardData;
	
	/// <summary>
	/// Numeric fields hold SimpleEnc-encoded values from the start, so even these defaults must be
	/// read through the static properties that decode them.
	/// </summary>
	int gold = SimpleEnc.encInt(0);
	int level = SimpleEnc.encInt(1);
	int exp = SimpleEnc.encInt(0);
	int maxHP = SimpleEnc.encInt(100);
	string Weapon;
	int score = SimpleEnc.encInt(0);
	int waveScore = SimpleEnc.encInt(0);
	int maxWave = SimpleEnc.encInt(0);
	/// <summary>
	/// Stored as the number wrapped in underscores; the ScoreCRC getter strips them before parsing.
	/// </summary>
	string scoreCRC = "_0_";
	string skillPoint = "_0_";
	string heartCount = alphaNumber[0];
	Dictionary<int, string> weaponStatus = new Dictionary<int, string>();
	/// <summary>
	/// One slot per world. A raw 0 means no record was set, and GetMaxWave returns it as 0 without
	/// decoding.
	/// </summary>
	int[] maxWaves = new int[Define.Worlds.Length];

	public static string publicDataID = string.Empty;

	/// <summary>
	/// These three accessors read self without calling instance(), so they throw if instance() has
	/// not run yet.
	/// </summary>
	public static PlayerGunnerData Gunner
	{
		get {return self.playerGunnerData;}
	}
	public static PlayerArcherData Archer
	{
		get {return self.playerArcherData;}
	}
	public static PlayerWizardData Wizard
	{
		get {return self.playerWizardData;}
	}

	/// <summary>
	/// Returns null for any type other than the three handled here, so callers of Get and Current
	/// must allow for it.
	/// </summary>
	public static PlayerDefaultData Get(Player.Type type)
	{
		if (type == Player.Type.Archer) {
        	return self.playerArcherData;
		} else if (type == Player.Type.Gunner) {
        	return self.playerGunnerData;
		} else if (type == Player.Type.Wizard) {
        	return self.playerWizardData;
		}
		return null;
	}

	/// <summary>
	/// Follows the live GameMap.Player, so it only works while a player exists.
	/// </summary>
	public static PlayerDefaultData Current {
		get { return Get(GameMap.Player.type); }
	}

	public static Player.Type LastPlayPlayer { get; set; }

	/// <summary>
	/// Creates the singleton once and loads all three class records at that moment, so the first
	/// call reads storage.
	/// </summary>
	public static PlayerData instance()
	{
		if (self == null) {
			self = new PlayerData();

			// to migration
			self.playerGunnerData = new PlayerGunnerData();
			self.playerArcherData = new PlayerArcherData();
			self.playerWizardData = new PlayerWizardData();

			// game start
			self.playerGunnerData.loadFromDB();
			self.playerArcherData.loadFromDB();
			self.playerWizardData.loadFromDB();
		}
		return self;
	}

	public static void reset()
	{
		// Only the gunner and archer get their starting weapon granted and their class data reset
		// here; the shared steps below then apply to whichever class Current returns.
		if (GameMap.Player is PlayerGunner) {
			if (!PlayerData.Gunner.getWeapon(Item.Weapon.W_USP).Have) {
				PlayerData.Gunner.getWeapon(Item.Weapon.W_USP).Have = true;
			}
			PlayerData.Gunner.reset();

		} else if (GameMap.Player is PlayerArcher) {
			if (!PlayerData.Archer.getWeapon(Item.Weapon.W_WOODENBOW).Have) {
				PlayerData.Archer.getWeapon(Item.Weapon.W_WOODENBOW).Have = true;
			}
			PlayerData.Archer.reset();
		}
		
		PlayerData.Current.Heart = 3;
		PlayerData.Current.Score = 0;
		PlayerData.ScoreCRC = 0;
		for (int i = 0; i < Define.Worlds.Length; ++i) {
			PlayerData.Current.SetWorldScore(i, 0);
		}
		
		// 무기 상태 설정
		for (int i = 0; i < PlayerData.Current.weapons.Length; ++ i) {
			// Every weapon of the current class gets status "-1"; setWeaponStatus adds missing
			// keys and overwrites existing ones.
			setWeaponStatus((int)PlayerData.Current.weapons[i].Type , "-1");
		}
		
		// Equipping comes last, so the player picks up MainWeapon only after the class data has
		// been reset.
		GameMap.Player.eqiupWeapon(PlayerData.Current.MainWeapon);
			
	}
	
	public static int Gold {
		get {return SimpleEnc.decInt(instance().gold);}
		set {
			instance().gold = SimpleEnc.encInt(value);
		}
	}

	public static int ScoreCRC {
		// e.g. a stored "_42_" becomes "42" and parses to 42. Like the class accessors, it uses
		// self, so instance() must have run first.
		get { return int.Parse(self.scoreCRC.Replace("_", string.Empty));	}
		set { self.scoreCRC = "_" + value + "_"; }
	}

	/// <summary>
	/// The world index must be below Define.Worlds.Length, or the array access throws.
	/// </summary>
	public static int GetMaxWave(int world) {
		if (instance().maxWaves[world] == 0) return 0;
		return SimpleEnc.decInt(instance().maxWaves[world]);
	}
	
	public static void SetMaxWave(int world, int wave) {
		instance().maxWaves[world] = SimpleEnc.encInt(wave);
	}
	
	public static int MaxWave {
		get {return SimpleEnc.decInt(instance().maxWave);}
		set {
			instance().maxWave = SimpleEnc.encInt(value);
		}
	}
	
	/// <summary>
	/// Returns null for an index that was never set instead of throwing.
	/// </summary>
	public static string getWeaponStatus(int idx) {
		if (instance().weaponStatus.ContainsKey(idx))
			return instance().weaponStatus[idx];
		return null;
	}
	
	public static void setWeaponStatus(int idx, string val) {
		if (!instance().weaponStatus.ContainsKey(idx))
			instance().weaponStatus.Add(idx, val);
		else 
			instance().weaponStatus[idx] = val;
	}

	/// <summary>
	/// Strips every underscore and parses the rest, e.g. "_1_0_" gives 10. Any other non-digit
	/// character makes int.Parse throw.
	/// </summary>
	public static int toInt(string arg)
	{
		return int.Parse(arg.Replace("_", string.Empty));
	}

	public static void update() 
	{
		save();
	}
	
	/// <summary>
	/// Shared keys are written first, then each class writes its own section, and DB.save() runs
	/// last so it sees every value set above.
	/// </summary>
	public static void save() {

		UserData.SetShareStr("id", Leaderboard.ID);
		UserData.SetShareInt("gold", Gold);
		UserData.SetShareStr("version", Define.Version);
		for (int i = 0; i < Define.Worlds.Length; ++i) {
			UserData.SetShareInt("maxwave_" + i, PlayerData.GetMaxWave(i));
		}
		// Packs the continue point, e.g. world 2 wave 15 becomes 2015, which ContinueWorld and
		// ContinueWave split back into 2 and 15. A wave of 1000 or more would spill into the world
		// part.
		UserData.SetShareInt("continue", GameMap.World * 1000 + GameMap.Wave);
		UserData.SetShareStr("continue_player", LastPlayPlayer.ToString());

		PlayerData.Gunner.saveToDB();
		PlayerData.Archer.saveToDB();
		PlayerData.Wizard.saveToDB();
			
		DB.save();
	}
	
	/// <summary>
	/// The continue point is not loaded here; the Continue methods read it from storage when
	/// called.
	/// </summary>
	public static void load() {
		publicDataID = UserData.GetShareStr("id");
		Gold = UserData.GetShareInt("gold");
		for (int i = 0; i < Define.Worlds.Length; ++i) {
			PlayerData.SetMaxWave(i, UserData.GetShareInt("maxwave_" + i));
		}
		
		Gunner.loadFromDB();
		Archer.loadFromDB();
		Wizard.loadFromDB();

		var pStr = UserData.GetShareStr("continue_player");
		if (pStr != null) {
			// Enum.Parse throws on a name that is not a Player.Type member; a missing key leaves
			// LastPlayPlayer unchanged.
			LastPlayPlayer = (Player.Type)Enum.Parse(typeof(Player.Type), pStr);
		}
	}
		
	public static bool hasContinueData() {
		// A shared value of 0 or below falls back to the older private gunner key; ContinueWorld
		// and ContinueWave use the same fallback.
		int lastContinue = UserData.GetShareInt("continue");
		if (lastContinue <= 0) {
			lastContinue = UserData.GetPrivateInt("gunner", "continue");
		}
		// a point at wave 1 is none: removeContinueData leaves World * 1000 + 1
		if (lastContinue % 1000 <= 1) return false;
		return true;
	}
	
	public static int ContinueWorld() {
		int lastContinue = UserData.GetShareInt("continue");
		if (lastContinue <= 0) {
			lastContinue = UserData.GetPrivateInt("gunner", "continue");
		}
		return lastContinue / 1000;
	}
	
	public static int ContinueWave() {
		int lastContinue = UserData.GetShareInt("continue");
		if (lastContinue <= 0) {
			lastContinue = UserData.GetPrivateInt("gunner", "continue");
		}
		return lastContinue % 1000;
	}
	
	/// <summary>
	/// Defaults to Gunner when the key is missing or holds an unknown name, where load() would
	/// throw instead.
	/// </summary>
	public static Player.Type ContinuePlayer() {
		Player.Type continuePlayer = Player.Type.Gunner;
		string p = UserData.GetShareStr("continue_player");
		if (p != null) {
			if (p.Equals(Player.Type.Gunner.ToString())) {
				continuePlayer = Player.Type.Gunner;
			} else if (p.Equals(Player.Type.Archer.ToString())) {
				continuePlayer = Player.Type.Archer;
			} else if (p.Equals(Player.Type.Wizard.ToString())) {
				continuePlayer = Player.Type.Wizard;
			}
		}
		return continuePlayer;
	}
	
	/// <summary>
	/// Converts older gunner weapon levels: a stored 0 means not owned, and any level above 1
	/// becomes a damage upgrade one lower, e.g. stored 3 gives an owned weapon with damage upgrade
	/// 2.
	/// </summary>
	public static void _convert_1_1_1_1_() 
	{
		for (int i = 0; i < Gunner.weapons.Length; ++i) {
			PlayerDefaultData.Weapon weapon = Gunner.getWeapon(Gunner.weapons[i].Type);
			if (weapon != null) {			
				int weaponLevel = UserData.GetPrivateInt("gunner", Gunner.weapons[i].Type.ToString());

				weapon.Have = weaponLevel == 0 ? false : true;
				if (weaponLevel > 1) 
					weapon.setUpgradeLevel("damage", weaponLevel - 1);
			}
		}
	}
	
	public static void _convert_() 
	{
		// IsValidPublicData returns true, so whenever the old file exists it is loaded, saved in
		// the new layout and then deleted.
		if (IsExistPublicData()) {
			loadOld();
			if (IsValidPublicData()) {
				// A wave above 1 from the old file becomes a continue point in world 1, e.g. wave
				// 7 gives 1007, and its max wave becomes world 1's record.
				if (GameMap.Wave > 1) {
					UserData.SetPrivateInt("gunner", "continue", 1000 + GameMap.Wave);
					UserData.SetShareInt("maxwave_1", MaxWave);
					SetMaxWave(1, MaxWave);
				}
				save();
				ES2.Delete("public_data.dat");
			}
		}
	}
	
	public static void loadOld() {
		if (IsExistPublicData()) {
			// The file content is decrypted with AES and parsed as newline-separated key=value
			// lines.
			string fileContent = ES2.Load<string>("public_data.dat?tag=pubd");
			string str = AES.Decrypt(fileContent);
			// Any exception ends parsing silently. Values set before it stay applied, and the
			// gunner data is still saved afterwards.
			try {
				string[] settings = str.Split('\n');
				for (int i=0; i<settings.Length; ++i)
				{
					string[] kv = settings[i].Split('=');
					// Keys of length 0 or 1 are skipped, which also makes the kv[0][1] index used
					// for weapon keys valid.
					if(kv[0].Length<=1){
						continue;
					}
					if(kv[0].Equals("id")) {
						PlayerData.publicDataID = kv[1];
					} else if(kv[0].Equals("heart")) {
						PlayerData.Gunner.Heart = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("gold")) {
						PlayerData.Gold = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("level")) {
						PlayerData.Gunner.Level = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("exp")) {
						PlayerData.Gunner.Exp = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("skillpoint")) {
						PlayerData.Gunner.SkillPoint = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("score")) {
						PlayerData.Gunner.WaveScore = PlayerData.Gunner.Score = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("scorecrc")) {
						PlayerData.ScoreCRC = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("weapon")) {
						PlayerData.Gunner.MainWeapon = (Item.Weapon)Enum.Parse(typeof(Item.Weapon), kv[1]); 
					} else if(kv[0].Equals("wave")) {
						GameMap.Wave = Int32.Parse(kv[1]);
					} else if(kv[0].Equals("maxwave")) {
						// Only the part after the first colon is parsed, e.g. "3:12" gives a max
						// wave of 12.
						PlayerData.MaxWave = Int32.Parse(kv[1].ToString().Split(':')[1]);
					} else if(kv[0][0] == 'W' && kv[0][1] == '_') {
						PlayerDefaultData.Weapon w = PlayerData.Gunner.getWeapon((Item.Weapon)Enum.Parse(typeof(Item.Weapon), kv[0])); 
						if (w != null) {
							w.Have = Int32.Parse(kv[1]) == 0 ? false : true;
							w.setUpgradeLevel("power", Int32.Parse(kv[1]));
						}
					}
				}
				
			} catch(System.Exception) {
			}		
			PlayerData.Gunner.saveToDB();
		}
	}

	public static void removeContinueData() 
	{
		UserData.SetPrivateInt("gunner", "continue", 0);
		// GameMap.Wave must be set to 1 before save() runs, because save() writes the shared
		// continue value from the current world and wave.
		GameMap.Wave = 1;
		GameMap.instance.gameStartType = "newgame";
		save();
	}
	
	public static bool IsValidPublicData() {
		return true;
	}
	
	public static bool IsExistPublicData() {
		return ES2.Exists("public_data.dat");
	}
	
}
