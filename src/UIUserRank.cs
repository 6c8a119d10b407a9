/*
 * One leaderboard row view, filled and repositioned by UIRankUserList.
 */
using UnityEngine;

public class UIUserRank : MonoBehaviour {

	public tk2dTextMesh rank;
	public tk2dTextMesh userName;
	public tk2dTextMesh score;
	public tk2dSlicedSprite board;

	/// <summary>
	/// Index of the entry this row shows in the current ranking list; the row reuse reads it to
	/// find the next or previous entry.
	/// </summary>
	public int Index { get; set; }

	void Update() {

	}

	public void setRank(int idx, int rank, string userName, int score) {
		this.rank.text = rank.ToString();
		this.userName.text = userName;
		this.score.text = score.ToString();
		Index = idx;
	}

	/// <summary>
	/// Light green marks the player's own row; light blue marks the others.
	/// </summary>
	public void highlight(bool on = true) {
		if(on) {
			board.color = new Color(170.0f/255.0f, 1.0f, 128.0f/255.0f);

		} else {
			board.color = new Color(128.0f/255.0f, 202.0f/255.0f, 1.0f);
		}
	}
}
