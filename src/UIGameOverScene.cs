/*
 * Builds the game-over screen on first use, plays its result animation and, at the same time,
 * requests the weekly leaderboard with the current world score. The rank dialog waits off-screen
 * until the animation's completion callback brings it into view.
 */
using UnityEngine;

public class UIGameOverScene : MonoBehaviour {
	
	public GameObject gameoverObject;
	public GameObject rankObject;
	private UIGameOver gameover;
	private UIRankDialog rankDialog;
	
	public void show() {
		if (gameover == null) {
			gameover = (Instantiate(gameoverObject) as GameObject).GetComponent<UIGameOver>();
		}
		if (rankDialog == null) {
			rankDialog = (Instantiate(rankObject) as GameObject).GetComponent<UIRankDialog>();
		}
		
		gameover.transform.parent = transform;
		gameover.gameObject.SetActive(true);
		gameover.show (onCompeleteShowGameOver);
		
		rankDialog.transform.parent = transform;

		rankDialog.gameObject.SetActive(true);
		// Parked far above the view so the rank list can load unseen until onCompeleteShowGameOver
		// moves it in.
		rankDialog.transform.localPosition = new Vector3(0f, 1000f, 10f);
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Leaderboard.setget (Leaderboard.APP, Leaderboard.ID, PlayerData.Current.GetWorldScore(GameMap.World), rankDialog.showWeeklyRank);
		}
		else {
			rankDialog.showErrorNetwork();
		}
		
	}
	
	public void onCompeleteShowGameOver() {
		rankDialog.transform.localPosition = new Vector3(-7f, 1f, 10f);
	}

}
