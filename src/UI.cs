using UnityEngine;

// The root of the main scene's UI: the main menu, the game HUD, the shop, the rank dialog and the end-of-game scenes.
public class UI : MonoBehaviour {

	public static UI self;

	public static bool IsRankWithMain;
	public static bool IsShownRankUI;
	public static bool IsShownShopUI;
	public static int JoystickType = 1;

	public UIMainScene mainScene;
	public UIGameScene gameScene;
	public UIWave wave;
	public UITutorial tutorial;
	public UIRevival revival;
	public UIGameOverScene gameOverScene;
	public UIGameOverScene missionCompleteScene;
	public UIRankDialog rankDialog;

	public GameObject goldInfo;
	public tk2dTextMesh goldText;

	public GameObject shop;
	public ItemList itemList;
	public UIActiveSkillList activeSkillList;
	public UIShopTab[] shopTabs;
	public GameObject[] shopPages;
	public GameObject[] skillPages;		// the shop's skill cells of each class, in Player.Type order (NONE left out)

	void Awake() {
		self = this;
	}

	void Update() {
		if (goldInfo.activeInHierarchy) {
			goldText.text = PlayerData.Gold.ToString();
		}
	}

	public static void showGoldInfo() {
		self.goldInfo.SetActive(true);
	}

	public static void showRevival() {
		self.revival.show();
	}

	// back from a game to the main menu
	public static void showMainScene() {
		GameMap.instance.clear();

		self.hideShop();
		self.gameScene.gameObject.SetActive(false);
		self.gameOverScene.gameObject.SetActive(false);
		self.missionCompleteScene.gameObject.SetActive(false);
		self.mainScene.gameObject.SetActive(true);
	}

	// called by GameMap when a game begins: the menu and its dialogs go, the HUD comes
	public void showGameScene() {
		for (int i = mainScene.transform.childCount - 1; i >= 0; --i) {
			Transform child = mainScene.transform.GetChild(i);
			if (child.GetComponent<Dialog>() != null) {
				Destroy(child.gameObject);
			}
		}
		mainScene.gameObject.SetActive(false);
		goldInfo.SetActive(false);
		rankDialog.gameObject.SetActive(false);

		gameScene.gameObject.SetActive(true);
		gameScene.ShowUI();
	}

	public void showRank(int world, bool fromMain) {
		IsShownRankUI = true;
		UIRankDialog.LoadingWorld = world;
		if (fromMain) {
			mainScene.hide();
		}
		rankDialog.gameObject.SetActive(true);
		rankDialog.showWeekly();
	}

	public void refreshRank() {
		rankDialog.showWeekly();
	}

	void onClickShop() {
		AudioManager.instance.button.Play();
		shop.SetActive(true);
		for (int i = 0; i < skillPages.Length; ++i) {
			skillPages[i].SetActive(i + 1 == (int)GameMap.Player.type);
		}
		itemList.showList();
		activeSkillList.showList();
		IsShownShopUI = true;
		GameMap.IsPause = true;
		showGoldInfo();
	}

	void onClickShopClose() {
		AudioManager.instance.button.Play();
		hideShop();
		GameMap.IsPause = false;
	}

	void hideShop() {
		shop.SetActive(false);
		IsShownShopUI = false;
		goldInfo.SetActive(false);
	}

	void onClickShopTab(GameObject tab) {
		AudioManager.instance.button.Play();
		for (int i = 0; i < shopTabs.Length; ++i) {
			bool selected = shopTabs[i].gameObject == tab;
			shopTabs[i].Enable = selected;
			shopPages[i].SetActive(selected);
		}
	}
}
