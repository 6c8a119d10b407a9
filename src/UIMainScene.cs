/*
 * Animates the title screen and routes its buttons to the next dialogs. show and hide tween the
 * title mask width between 20 and 0 through onMasking while sliding the buttons between x 11 and
 * 0. Running tweens are cancelled first, so either call can interrupt the other. Start leads into
 * class selection, optionally through a continue prompt, and Rank records that the rank view was
 * opened from here.
 */
using UnityEngine;
using System.Collections;

public class UIMainScene : MonoBehaviour {

	public GameObject title;
	public tk2dUIMask titleMask;
	public GameObject buttons;
	
	GameObject startButton, rankButton, configButton;
	
	Dialog configDialog;

	// Use this for initialization
	void Start() {
		show ();
	}
	
	// Update is called once per frame
	void Update() {
	}
	
	public void show() {
		titleMask.size = new Vector2(20, 20);
		titleMask.Build ();
		buttons.transform.localPosition = new Vector3(11, 0, 0);
		LeanTween.cancel (gameObject);
		LeanTween.cancel (buttons);
		
		LeanTween.value (gameObject, onMasking, 20, 0, 0.75f).setEase(LeanTweenType.easeInOutQuint);
		LeanTween.moveLocalX (buttons, 0, 0.75f).setEase (LeanTweenType.easeInOutQuint);

		audio.Play ();
	}
	
	public void hide() {
		LeanTween.cancel (gameObject);
		LeanTween.cancel (buttons);
		
		LeanTween.value (gameObject, onMasking, 0, 20, 0.75f).setEase(LeanTweenType.easeOutQuint);
		LeanTween.moveLocalX (buttons, 11, 0.75f).setEase (LeanTweenType.easeOutQuint);

		audio.Play ();
	}
	
	void onMasking(float val) {
		titleMask.size = new Vector2(val, 20);
		titleMask.Build ();
	}
	
	public void showSelectClass() {
		hide ();
		Dialog select = UIManager.showSelectClass (transform, true);
		UI.showGoldInfo ();
	}
	
	public void showWorldSelect() {
		Dialog select = UIManager.showSelectWorld (transform, true);
	}
	
	//Continue Dialog value:0~1
	void onClickContinue (int val) {
		if (val == 0) {
			//새 시작
			showSelectClass();
		}
		else {
			//이어서 시작
			Dialog controller = UIManager.showSelectController(UI.self.transform, false);
		}
	}
	
	void onClickStart() {
		// The continue prompt appears only for saved progress in a world index of 0 or more that
		// has reached at least wave 2.
		if (PlayerData.hasContinueData () && PlayerData.ContinueWorld () >= 0 && PlayerData.ContinueWave () >= 2) {
			Dialog continueDialog = UIManager.showContinue(transform);
			continueDialog.GetComponent<ContinueDialog>().show(onClickContinue);
		}
		else {
			showSelectClass();
		}
		AudioManager.instance.button.Play();
		ADManager.HideBanner();
	}
	
	void onClickRank() {
		UI.self.showRank (0, true);
		AudioManager.instance.button.Play();
		
		// Read by the rank dialog on close to replay this screen instead of going to class
		// selection.
		UI.IsRankWithMain = true;
	}
	
	void onClickConfig() {
		// The config dialog is created once and reused, moved to z -2 so it sits in front of the
		// title.
		if (configDialog == null) {
			configDialog = UIManager.showConfig(transform);
		}
		
		configDialog.transform.localPosition = new Vector3(0f, 0f, -2f);
		configDialog.gameObject.SetActive(true);
		AudioManager.instance.button.Play ();
	}
	
	IEnumerator coStart() {
		yield return new WaitForSeconds(0.5f);

	}
}
