using UnityEngine;

// The config dialog (UIManager.showConfig): the main menu keeps it and shows it again, so closing only hides it.
public class UIConfig : Dialog {

	protected override void onClickClose(GameObject obj) {
		gameObject.SetActive(false);
		AudioManager.instance.button.Play();
	}
}
