/*
 * Each dialog is loaded from Resources by path, instantiated, parented, reset to local position
 * zero and scale one, activated and shown before it is returned, so callers can then fill it or
 * move it. showDialog and showUpgradeSkillDialog also set the title, the text and the yes and no
 * callbacks. The world and controller selects pass isNewGame on to their component.
 */
using UnityEngine;
using System;

// Opens the dialogs: each show* instantiates its dialog's prefab under the parent and returns its Dialog.
public static class UIManager {

	/// <summary>
	/// Both callbacks default to null; which button runs which callback is decided by
	/// Dialog.setCallback.
	/// </summary>
	public static Dialog showDialog(Transform parent, string title, string message, Action onYes = null, Action onNo = null) {
		Dialog dialog = create("UI/MessageBox", parent);
		dialog.setMessage(title, message);
		dialog.setCallback(onYes, onNo);
		return dialog;
	}

	public static Dialog showUpgradeSkillDialog(Transform parent, string name, string explain, Action onYes, Action onNo) {
		Dialog dialog = create("UI/SkillDetail", parent);
		dialog.setMessage(name, explain);
		dialog.setCallback(onYes, onNo);
		return dialog;
	}

	public static Dialog showWeaponDialogDialog(Transform parent) {
		return create("UI/WeaponDetail", parent);
	}

	public static Dialog showSelectClass(Transform parent, bool isNewGame) {
		return create("UI/SelectClass", parent);
	}

	public static Dialog showSelectWorld(Transform parent, bool isNewGame) {
		Dialog dialog = create("UI/SelectWorld", parent);
		dialog.GetComponent<UISelectWorld>().IsNewGame = isNewGame;
		return dialog;
	}

	public static Dialog showSelectController(Transform parent, bool isNewGame) {
		Dialog dialog = create("UI/SelectController", parent);
		dialog.GetComponent<UISelectController>().IsNewGame = isNewGame;
		return dialog;
	}

	public static Dialog showContinue(Transform parent) {
		return create("UI/Continue", parent);
	}

	public static Dialog showConfig(Transform parent) {
		return create("UI/Config", parent);
	}

	public static Dialog showProfile(Transform parent) {
		return create("UI/Profile", parent);
	}

	static Dialog create(string path, Transform parent) {
		GameObject go = GameObject.Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
		// Setting parent keeps the world position and scale, which is why localPosition and
		// localScale are reset right after it.
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);

		Dialog dialog = go.GetComponent<Dialog>();
		dialog.show();
		return dialog;
	}
}
