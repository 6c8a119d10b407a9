/*
 * A splash screen that fades the logo in over 0.5 seconds, then loads the Main scene and prepares
 * player data.
 */
using UnityEngine;

public class UISplash : MonoBehaviour {

	public tk2dSprite logo;

	void Awake()
	{
		logo.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		LeanTween.value(gameObject, onUpdateValue, 0.0f, 1.0f, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnComplete(onCompleteValue);

		ADManager.init();
	}

	void onCompleteFBInit() {
	}

	void Start()
	{
		DB.open();
	}

	void Update() {
	
	}

	void onUpdateValue(float value) {
		logo.color = new Color(1.0f, 1.0f, 1.0f, value);
	}

	/// <summary>
	/// The rest of this method still runs in the same call after the scene load is requested.
	/// _convert_ runs before load. _convert_1_1_1_1_ and a save run after load, and only when no
	/// "version" share string exists.
	/// </summary>
	void onCompleteValue() {
		Application.LoadLevel("Main");

		Leaderboard.ID = string.Empty;
		Leaderboard.ID = ADManager.GetAccount();

		if(PlayerData.IsExistPublicData()) {
			PlayerData._convert_();
		}

		PlayerData.load();

		if(UserData.GetShareStr("version") == null) {
			PlayerData._convert_1_1_1_1_();
			PlayerData.save();
		}
	}
}
