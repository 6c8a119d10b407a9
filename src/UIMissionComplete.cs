/*
 * Plays the mission-complete summary. show hides the score, heart bonus and total rows and fills
 * their texts. A coroutine then slides and fades each row in half a second apart and calls the
 * stored action 2.5 s after the last row starts, 3.5 s in all.
 */
using UnityEngine;
using System.Collections;

public class UIMissionComplete : UIGameOver {
	public tk2dTextMesh scoreLabe;
	public tk2dTextMesh bonusLabel;
	public tk2dTextMesh totalLabel;
	public tk2dTextMesh score;
	public tk2dTextMesh heartCount;
	public tk2dTextMesh total;
	public tk2dSprite heartSprite;
	
	public GameObject scoreParent;
	public GameObject bonusParent;
	public GameObject totalParent;
	System.Action callback;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public override void show (System.Action onCompleteShow) {
		scoreParent.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		bonusParent.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		totalParent.transform.localPosition = new Vector3(0f, -1.5f, 0f);
		
		// Alpha 0 hides each label while keeping its colour, until the matching fade callback
		// raises it.
		scoreLabe.color = new Color(scoreLabe.color.r, scoreLabe.color.g, scoreLabe.color.b, 0f);
		score.color = new Color(score.color.r, score.color.g, score.color.b, 0f);
		
		bonusLabel.color = new Color(bonusLabel.color.r, bonusLabel.color.g, bonusLabel.color.b, 0f);
		heartCount.color = new Color(heartCount.color.r, heartCount.color.g, heartCount.color.b, 0f);
		heartSprite.color = new Color(heartSprite.color.r, heartSprite.color.g, heartSprite.color.b, 0f);
		
		totalLabel.color = new Color(totalLabel.color.r, totalLabel.color.g, totalLabel.color.b, 0f);
		total.color = new Color(total.color.r, total.color.g, total.color.b, 0f);
		
		
		// The base score backs the heart bonus out of the total: Score 1500 with 3 hearts and
		// BonusScore 100 shows 1200, x 3, and 1500.
		score.text = (PlayerData.Current.Score - PlayerData.Current.Heart * Define.Worlds[GameMap.World].BonusScore).ToString ();
		heartCount.text = "x " + PlayerData.Current.Heart.ToString ();
		total.text = PlayerData.Current.Score.ToString ();
		// Invoked at the end of coShowScore without a null check, so callers must pass an action.
		callback = onCompleteShow;
		
		audio.Play ();
		showScore ();
	}
	
	public void showScore() {
		StartCoroutine (coShowScore ());
	}
	
	IEnumerator coShowScore() {

		// Rows start stacked at y -1.5 and spread to -0.5, -2.5 and -4.5, each fading from 0 to 1
		// over 0.5 s.
		LeanTween.moveLocalY (scoreParent, -0.5f, 0.5f). setEase (LeanTweenType.easeOutQuart);
		LeanTween.value (gameObject, onShowScoreAlpha, 0, 1, 0.5f). setEase (LeanTweenType.easeOutQuart);
		
		yield return new WaitForSeconds(0.5f);
		LeanTween.moveLocalY (bonusParent, -2.5f, 0.5f). setEase (LeanTweenType.easeOutQuart);
		LeanTween.value (gameObject, onShowBonusAlpha, 0, 1, 0.5f). setEase (LeanTweenType.easeOutQuart);
		
		yield return new WaitForSeconds(0.5f);
		LeanTween.moveLocalY (totalParent, -4.5f, 0.5f). setEase (LeanTweenType.easeOutQuart);
		LeanTween.value (gameObject, onShowTotalAlpha, 0, 1, 0.5f). setEase (LeanTweenType.easeOutQuart);
		
		yield return new WaitForSeconds(2.5f);
		callback ();
	}
	
	void onShowScoreAlpha (float value) {
		scoreLabe.color = new Color(scoreLabe.color.r, scoreLabe.color.g, scoreLabe.color.b, value);
		score.color = new Color(score.color.r, score.color.g, score.color.b, value);
	}

	
	void onShowBonusAlpha (float value) {
		bonusLabel.color = new Color(bonusLabel.color.r, bonusLabel.color.g, bonusLabel.color.b, value);
		heartCount.color = new Color(heartCount.color.r, heartCount.color.g, heartCount.color.b, value);
		heartSprite.color = new Color(heartSprite.color.r, heartSprite.color.g, heartSprite.color.b, value);
	}
	
	void onShowTotalAlpha (float value) {
		totalLabel.color = new Color(totalLabel.color.r, totalLabel.color.g, totalLabel.color.b, value);
		total.color = new Color(total.color.r, total.color.g, total.color.b, value);
	}
	
	
}
