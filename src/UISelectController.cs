using UnityEngine;

// The controller select (UIManager.showSelectController): joystick layout A or B, then the game begins.
public class UISelectController : Dialog {

	public bool IsNewGame {
		get;
		set;
	}

	void onClickTypeA() {
		select(1);
	}

	void onClickTypeB() {
		select(2);
	}

	void select(int type) {
		AudioManager.instance.button.Play();
		UI.JoystickType = type;
		if (IsNewGame) {
			GameMap.instance.gameStartType = "newgame";
		}
		onClickClose(gameObject);
		GameMap.instance.startGame();
	}
}
