using UnityEngine;
using System;

// Base of the dialogs opened by UIManager. A message box or a detail dialog shows a title and a message
// and answers through its yes and no buttons.
public class Dialog : MonoBehaviour {

	public tk2dTextMesh titleText;
	public tk2dTextMesh messageText;

	Action onYes;
	Action onNo;

	public virtual void show() {
		gameObject.SetActive(true);
	}

	public void setMessage(string title, string message) {
		titleText.text = title;
		messageText.text = message;
	}

	public void setCallback(Action onYes, Action onNo) {
		this.onYes = onYes;
		this.onNo = onNo;
	}

	protected virtual void onClickYes(GameObject obj) {
		answer(onYes, obj);
	}

	protected void onClickNo(GameObject obj) {
		answer(onNo, obj);
	}

	void answer(Action callback, GameObject obj) {
		AudioManager.instance.button.Play();
		onClickClose(obj);
		if (callback != null) {
			callback();
		}
	}

	protected virtual void onClickClose(GameObject obj) {
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
