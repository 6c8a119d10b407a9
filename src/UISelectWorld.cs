using UnityEngine;

// The world select (UIManager.showSelectWorld): one of the worlds, then the controller select.
public class UISelectWorld : Dialog {

	public GameObject[] worlds;

	public bool IsNewGame {
		get;
		set;
	}

	void onClickWorld(GameObject obj) {
		for (int i = 0; i < worlds.Length; ++i) {
			if (worlds[i] == obj) {
				AudioManager.instance.button.Play();
				GameMap.World = i;
				onClickClose(obj);
				UIManager.showSelectController(UI.self.transform, IsNewGame);
				return;
			}
		}
	}
}
