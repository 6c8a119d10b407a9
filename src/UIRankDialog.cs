/*
 * Shows the weekly or total leaderboard for the world in LoadingWorld. It toggles tab highlights
 * and serves cached JSON when present, otherwise fetching it behind a progress indicator. The
 * loading field records the last tab requested, so the show*Rank guard drops a response that
 * arrives after the user switched tabs. The list component parses the JSON and returns an error
 * code that picks the message, and retry repeats the current tab's request. Closing returns to the
 * main screen or to class selection, depending on UI.IsRankWithMain.
 */
using UnityEngine;

public class UIRankDialog : Dialog {
	/// <summary>
	/// Static, so the world and key are shared by every instance of the dialog. showWeekly and
	/// showTotal build LoadingAppName as Leaderboard.APP plus "_" plus the world, with world 2
	/// giving a "_2" suffix, and it keys both requests and cache.
	/// </summary>
	public static int LoadingWorld = 0;
	public static string LoadingAppName = string.Empty;
	
	public GameObject userlistScroll;
	public GameObject error;
	public GameObject retryError;
	public tk2dTextMesh errorText;
	public UIRankUserList userlist;
	
	public tk2dSlicedSprite weekSprite, totalSprite, profileSprite;
	public tk2dTextMesh weekText, totalText, profileText;
	
	public GameObject progress;
	
	public GameObject resetWeekly;
	public tk2dTextMesh resetWeeklyText;
	
	public GameObject nickNameObject;
	public UIRankWorldList worldList;
	
	Leaderboard.Type loading;
	
	void Awake() {
		// Progress shows until a first response arrives, and the nickname button stays hidden
		// until a list loads successfully.
		progress.SetActive (true); 
		nickNameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void showWeeklyRank(string json) {
		if (loading == Leaderboard.Type.Weekly) {
			progress.SetActive (false);
			userlistScroll.SetActive (true);
			
			// Codes from the list: 0 is success and -1 is the account message. -2 is score not
			// found, with retry and the list hidden. -4 is the network message, and anything else
			// is shown as ERROR ( code ).
			int errorNo = userlist.setWeeklyRankFromJson (json);
			if (errorNo == 0) {
				userlist.showWeeklyRank ();
				showResetsInTime ();
				nickNameObject.SetActive (true);
			}
			else if (errorNo == -1) {
				showError ("Can't find ^cFA0Fgoogle account\n^cFFFFPlease register google account\non your device.");
			}
			else if (errorNo == -2) {
				showError ("We can't find your score");
				retryError.SetActive (false);
				userlistScroll.SetActive (false);
			}
			else if (errorNo == -4) {
				showErrorNetwork ();
			}
			else {
				userlistScroll.SetActive(false);
				showError (errorNo);
			}
		}
		
	}
	
	void showTotalRank(string json) {
		if (loading == Leaderboard.Type.Total) {
			progress.SetActive (false);
			userlistScroll.SetActive (true);
			
			int errorNo = userlist.setTotalRankFromJson (json);
			
			if (errorNo == 0) {
				userlist.showTotalRank ();
				nickNameObject.SetActive (true);
			}
			else if (errorNo == -1) {
				showError ("Can't find ^cFA0Fgoogle account\n^cFFFFPlease register google account\non your device.");
			}
			else if (errorNo == -2) {
				showError ("We can't find your score");
				retryError.SetActive (false);
				userlistScroll.SetActive (false);
			}
			else if (errorNo == -4) {
				showErrorNetwork ();
			}
			else {
				userlistScroll.SetActive(false);
				showError (errorNo);
			}
		}
		
	}
	
	void showError(int errorNO) {
		error.SetActive (true);
		errorText.text = "ERROR ( " + errorNO + " )";
	}
	
	void showError(string str) {
		error.SetActive (true);
		errorText.text = str;
	}
	
	public void showErrorNetwork() {
		error.SetActive (true);
		errorText.text = "network error\nplease check the network";
		progress.SetActive(false);
	}
	
	void onClickErrorRetry() {
		error.SetActive (false);
		if (loading == Leaderboard.Type.Weekly) {
			showWeekly();
		}
		else if (loading == Leaderboard.Type.Total) {
			showTotal();
		}
		
		AudioManager.instance.button.Play ();
	}
	
	void onClickWeekly() {
		nickNameObject.SetActive (false);
		AudioManager.instance.button.Play ();
		showWeekly();
	}
	
	void onClickTotal() {
		nickNameObject.SetActive (false);
		AudioManager.instance.button.Play ();
		showTotal ();
	}
	
	void onClickProfile() {
		Dialog dialog = UIManager.showProfile (transform.parent);
		dialog.transform.localPosition = new Vector3(dialog.transform.localPosition.x, dialog.transform.localPosition.y, -2f);
		// The nickname dialog's Start copies DefaultNick into its labels, so the current name is
		// assigned here.
		dialog.GetComponent<UINicknameDialog> ().DefaultNick = userlist.MyNick;
		dialog.GetComponent<UINicknameDialog> ().callback = onCloseProfile;
		
	}
	
	void onCloseProfile (string value) {
		userlist.MyNick = value;
		// Reloads the weekly tab so the edited name appears. If the name changed, the nickname
		// dialog has already cleared the cache, so this refetches.
		showWeekly ();
	}
	
	void onClickClose() {
		onClose ();
	}
	
	public void onClose() {
		gameObject.SetActive (false);
		UI.IsShownRankUI = false;
		
		// When opened from the title screen, the dialog replays the title intro. Otherwise it
		// shows the main scene and goes straight to class selection. The flag is cleared either
		// way.
		if (!UI.IsRankWithMain) {
			UI.showMainScene ();
			UI.self.mainScene.showSelectClass();
		}
		else {
			UI.self.mainScene.show ();
		}
		
		UI.IsRankWithMain = false;

		ADManager.HideBanner();
	}
	
	public void showWeekly() {
		error.SetActive (false);
		weekSprite.color = new Color (weekSprite.color.r, weekSprite.color.g, weekSprite.color.b, 1f);
		weekText.color = new Color (weekText.color.r, weekText.color.g, weekText.color.b, 1f);
		
		totalSprite.color = new Color (totalSprite.color.r, totalSprite.color.g, totalSprite.color.b, 0.5f);
		totalText.color = new Color (totalText.color.r, totalText.color.g, totalText.color.b, 0.5f);
		
		
		loading = Leaderboard.Type.Weekly;
		LoadingAppName = Leaderboard.APP + "_" + LoadingWorld;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// A cached response is shown at once, with no progress indicator or request.
			if (Leaderboard.HasCache(LoadingAppName, Leaderboard.Type.Weekly)) {
				showWeeklyRank (Leaderboard.GetCache(LoadingAppName, Leaderboard.Type.Weekly));
			}
			else {
				userlistScroll.SetActive(false);
				progress.SetActive(true);
				// Without a player in the map, a score of 0 is sent with the request.
				if (GameMap.Player == null) {
					Leaderboard.setget (LoadingAppName, Leaderboard.ID, 0, showWeeklyRank);
				}
				else {
					Leaderboard.setget (LoadingAppName, Leaderboard.ID, PlayerData.Current.GetWorldScore(LoadingWorld), showWeeklyRank);
				}
			}
			showResetsInTime ();
		}
		else {
			showErrorNetwork ();
		}
		
		// The world list is highlighted only while it is active in the hierarchy.
		if (worldList.gameObject.activeInHierarchy) {
			worldList.hightlight (LoadingWorld);
		}
	}
	
	public void showTotal() {
		error.SetActive (false);
		weekSprite.color = new Color (weekSprite.color.r, weekSprite.color.g, weekSprite.color.b, .5f);
		totalSprite.color = new Color (totalSprite.color.r, totalSprite.color.g, totalSprite.color.b, 1f);

		weekText.color = new Color (weekText.color.r, weekText.color.g, weekText.color.b, 0.5f);
		totalText.color = new Color (totalText.color.r, totalText.color.g, totalText.color.b, 1f);
		
		loading = Leaderboard.Type.Total;
		LoadingAppName = Leaderboard.APP + "_" + LoadingWorld;
		
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (Leaderboard.HasCache(LoadingAppName, Leaderboard.Type.Total)) {
				showTotalRank (Leaderboard.GetCache(LoadingAppName, Leaderboard.Type.Total));
			}
			else {
				userlistScroll.SetActive(false);
				progress.SetActive(true);
				Leaderboard.getRank (LoadingAppName, Leaderboard.ID, showTotalRank);			 
			}
		}
		else {
			showErrorNetwork ();
		}
		
		// The weekly reset notice applies only to the weekly tab.
		resetWeekly.SetActive (false);
	}
	
	void showResetsInTime() {
		System.TimeSpan timeSpan = userlist.getLeftResetTime ();
		// Picks the largest unit: 3 days 4 hours gives "Resets in 3 days", 1 day 20 hours "1 day",
		// 0 days 1 hour 30 minutes "1 hour", and 45 minutes "45 minutes".
		if (timeSpan.Days >= 2) {
			resetWeeklyText.text = "Resets in " + timeSpan.Days + " days";
		}
		else if (timeSpan.Days == 1) {
			resetWeeklyText.text = "Resets in " + timeSpan.Days + " day";
		}
		else if (timeSpan.Hours >= 2) {
			resetWeeklyText.text = "Resets in " + timeSpan.Hours + " hours";
		}
		else if (timeSpan.Hours == 1) {
			resetWeeklyText.text = "Resets in " + timeSpan.Hours + " hour";
		}
		else {
			resetWeeklyText.text = "Resets in " + timeSpan.Minutes + " minutes";
		}
	
		resetWeekly.SetActive (true);
	}
}
