/*
 * Edits the leaderboard nickname. The opener sets DefaultNick after Awake clears it, and Start
 * shows it. On close, a changed name is submitted and cached ranks are dropped, and the callback
 * receives the final name.
 */
using UnityEngine;

public class UINicknameDialog : Dialog {
	public tk2dTextMesh nick;
	public tk2dTextMesh defaultNick;
	
	public System.Action<string> callback;
	
	void Awake () {
		DefaultNick = string.Empty;
	}
	
	void Start () {
		nick.text = DefaultNick;
		defaultNick.text = DefaultNick;
	}
	
	void onClose() {
		if (!nick.text.Equals (DefaultNick)) {
			Leaderboard.setNick (Leaderboard.APP, Leaderboard.ID, nick.text, null);
			DefaultNick = nick.text;
			Leaderboard.RemoveAllCache ();
		}
		
		if (callback != null) {
			callback(DefaultNick);
		}
		
		gameObject.SetActive (false);
	}
	
	public string DefaultNick {
		get;
		set;
	}
	
	

}
