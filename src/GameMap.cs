using UnityEngine;
using System.Collections.Generic;

// The map of the main scene and the flow of a game: its transform is the map root that holds the spawn points,
// the walls, the ground, the player and every spawned monster, gold and effect.
public class GameMap : MonoBehaviour {

	const int LAST_WAVE = 50;

	public static GameMap instance;

	public string gameStartType = "newgame";

	public Transform leftWall;
	public Transform rightWall;

	public static float LeftWallX = -12f;
	public static float RightWallX = 12f;

	static Player player;
	static int wave = 1;
	static bool isPlaying;
	static List<Monster> monsters = new List<Monster>();

	MonsterGenerator generator;
	List<Transform> mapObjects = new List<Transform>();
	bool isShownTutorial;

	void Awake() {
		instance = this;

		LeftWallX = leftWall.position.x;
		RightWallX = rightWall.position.x;

		for (int i = 0; i < transform.childCount; ++i) {
			mapObjects.Add(transform.GetChild(i));
		}
	}

	void Update() {
		if (player == null || !isPlaying) {
			return;
		}

		for (int i = monsters.Count - 1; i >= 0; --i) {
			if (monsters[i] == null || !monsters[i].gameObject.activeInHierarchy) {
				monsters.RemoveAt(i);
			}
		}

		// the double-jump tutorial of the first game stays until the player has jumped once
		if (isShownTutorial && player.status == Player.Status.JUMP) {
			hideTutorial();
			PlayerPrefs.SetInt("doublejump", 1);
			PlayerPrefs.Save();
		}

		if (IsPause) {
			return;
		}

		if (generator.Info.IsGenEnd(wave) && monsters.Count == 0) {
			clearWave();
		}
	}

	// the world select and the controller select are done (or a continue): the game begins
	public void startGame() {
		clear();

		// a continue point converted from an old save has no last class: ContinuePlayer gives its class (the gunner's)
		if (PlayerType == Player.Type.NONE) {
			PlayerType = PlayerData.ContinuePlayer();
		}
		PlayerData.LastPlayPlayer = PlayerType;

		GameObject playerObject = ObjectPool.Obtain("Player" + PlayerType);
		playerObject.transform.parent = transform;
		player = playerObject.GetComponent<Player>();

		if (gameStartType == "continue") {
			PlayerData.Current.Score = PlayerData.Current.WaveScore;
			PlayerData.Current.SetWorldScore(World, PlayerData.Current.Score);
			player.eqiupWeapon(PlayerData.Current.MainWeapon);
		}
		else {
			wave = 1;
			PlayerData.reset();
		}
		player.SecondWeapon = PlayerData.Current.SecondWeapon;
		player.reset();

		GameObject generatorObject = Instantiate(Resources.Load("MonsterGenerator", typeof(GameObject))) as GameObject;
		generatorObject.transform.parent = transform;
		generator = generatorObject.GetComponent<MonsterGenerator>();

		UI.self.showGameScene();

		if (wave == 1 && PlayerPrefs.GetInt("doublejump", 0) == 0) {
			UI.self.tutorial.showDoubleJump();
			isShownTutorial = true;
		}

		startWave();
	}

	void startWave() {
		isPlaying = false;
		IsSkipMode = false;
		generator.clear();

		UI.self.wave.gameObject.SetActive(true);
		UI.self.wave.show(wave, onCompleteShowWave);
		UI.self.gameScene.skip.show();
	}

	void onCompleteShowWave() {
		isPlaying = true;
	}

	void clearWave() {
		isPlaying = false;

		if (PlayerData.GetMaxWave(World) < wave) {
			PlayerData.SetMaxWave(World, wave);
		}

		if (wave >= LAST_WAVE) {
			missionComplete();
			return;
		}

		// the continue point is the next wave
		wave++;
		PlayerData.Current.WaveScore = PlayerData.Current.Score;
		PlayerData.save();

		startWave();
	}

	void missionComplete() {
		IsPause = true;
		hideTutorial();

		PlayerData.Current.Score += PlayerData.Current.Heart * Define.Worlds[World].BonusScore;
		PlayerData.Current.SetWorldScore(World, PlayerData.Current.Score);
		PlayerData.removeContinueData();

		UI.self.missionCompleteScene.gameObject.SetActive(true);
		UI.self.missionCompleteScene.show();
	}

	void hideTutorial() {
		if (isShownTutorial) {
			isShownTutorial = false;
			UI.self.tutorial.hideDoubleJump(0.5f);
		}
	}

	// the game is left (back to the main menu): everything spawned on the map goes back to the pool
	public void clear() {
		isPlaying = false;
		IsPause = false;
		IsSkipMode = false;
		isShownTutorial = false;

		if (generator != null) {
			generator.clear();
			generator.transform.parent = null;
			Destroy(generator.gameObject);
			generator = null;
		}
		MonsterGenInfo.Pending.Clear();

		for (int i = 0; i < monsters.Count; ++i) {
			if (monsters[i] != null && monsters[i].gameObject.activeInHierarchy) {
				monsters[i].release();
			}
		}
		monsters.Clear();

		List<GameObject> spawned = new List<GameObject>();
		for (int i = 0; i < transform.childCount; ++i) {
			Transform child = transform.GetChild(i);
			if (!mapObjects.Contains(child) && child.gameObject.activeSelf) {
				spawned.Add(child.gameObject);
			}
		}
		for (int i = 0; i < spawned.Count; ++i) {
			ObjectPool.Release(spawned[i]);
		}
	}

	public static Player Player {
		get { return player; }
	}

	public static Player.Type PlayerType {
		get;
		set;
	}

	public static int World {
		get;
		set;
	}

	public static int Wave {
		get { return wave; }
		set { wave = value; }
	}

	public static int LastWave {
		get { return LAST_WAVE; }
	}

	public static int MonsterCount {
		get { return monsters.Count; }
	}

	public static bool IsPause {
		get;
		set;
	}

	public static bool IsSkipMode {
		get;
		set;
	}

	public static void registPlayer(Player p) {
		player = p;
	}

	public static void registMonster(Monster monster) {
		if (!monsters.Contains(monster)) {
			monsters.Add(monster);
		}
	}

	public static void deadMonster(Monster monster) {
		monsters.Remove(monster);
	}

	public static MonsterEnum popMonster() {
		if (!isPlaying || MonsterGenInfo.Pending.Count == 0) {
			return null;
		}
		return MonsterGenInfo.Pending.Dequeue();
	}

	// the player died with a heart left: it stands up again where the game put it
	public static void restart() {
		if (player != null) {
			player.reset();
		}
	}

	// the player died with no heart left
	public static void gameOver() {
		isPlaying = false;
		IsPause = true;
		instance.hideTutorial();

		PlayerData.removeContinueData();

		UI.self.gameOverScene.gameObject.SetActive(true);
		UI.self.gameOverScene.show();
	}
}
