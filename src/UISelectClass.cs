/*
 * A class selection dialog; show refreshes every item so its lock state and level are current.
 */
using UnityEngine;

public class UISelectClass : Dialog {

	public UISelectClassItem[] items;

	void Start() {
	}

	void Update() {
	}

	public override void show() {
		for(int i=0; i<items.Length; ++i) {
			items[i].refresh();
		}
	}

	public void hide() {
	}
}
