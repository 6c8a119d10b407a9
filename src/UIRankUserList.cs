/*
 * Shows a scrollable leaderboard by reusing a fixed pool of twelve row objects over a list of
 * ranked users sorted by rank. Server JSON fills a weekly list and a total list. showWeeklyRank or
 * showTotalRank makes one of them current, lays the rows out from its first entry and scrolls
 * toward the local player's entry. While the user scrolls, onScroll moves at most one row per
 * event from one end of the pool to the other and refills it, so twelve rows can show a list of
 * any length.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using JSON;

public class UIRankUserList : MonoBehaviour {

	/// <summary>
	/// One leaderboard entry; isMe marks the local player's own entry, which is highlighted and
	/// used as the scroll target.
	/// </summary>
	public class RankUser {
		public int rank;
		public string name;
		public int score;
		public int seasonScore;
		public bool isMe; 

		public RankUser(int rank, string name, int score, int seasonScore, bool isMe = false) {
			this.rank = rank;
			this.name = name;
			this.score = score;
			this.seasonScore = seasonScore;
			this.isMe = isMe;
		}
	}

	public class RankUserList {
		public int pivotRank;
		public int highRank;
		public int lowRank;
		public List<RankUser> list = new List<RankUser>();

		public RankUserList() {
		}

		/// <summary>
		/// Sets every rank field to zero and empties the entries before a new response fills them
		/// in.
		/// </summary>
		public void clear() {
			pivotRank = highRank = lowRank = 0;
			list.Clear();
		}
	}

	public GameObject userRankObject;
	public Transform top;
	public Transform bottom;

	public tk2dUIScrollableArea parent;
	public GameObject topDots;
	public GameObject bottomDots;

	/// <summary>
	/// Row views in on-screen order, with the first one at the top; rows are moved between the two
	/// ends instead of being created or destroyed.
	/// </summary>
	private LinkedList<UIUserRank> userList = new LinkedList<UIUserRank>();

	/// <summary>
	/// Stays null until the first show call, and the scroll handlers read it without checking.
	/// </summary>
	private RankUserList currentList;
	private RankUserList weeklyList = new RankUserList();
	private RankUserList totalList = new RankUserList();

	private DateTime serverTime; 
	private DateTime nextResetTime;
	private TimeSpan leftResetTime;

	/// <summary>
	/// True when the rows display seasonScore; false when they display score.
	/// </summary>
	private bool IsSeason;

	private float lastScrollValue;

	void Awake () { 

		// Row i starts at y = -(i+1)*2.2, so rows sit 2.2 units apart; setShowList and the row
		// reuse keep the same spacing.
		for(int i=0; i<12; ++i) {
			GameObject go = (GameObject)Instantiate(userRankObject);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0.0f, -(i+1) * 2.2f, 0.0f);
			userList.AddLast(go.GetComponent<UIUserRank>());
			go.gameObject.SetActive(false);
		}
	}

	void onScroll(tk2dUIScrollableArea scroll) {

		// A rising scroll value moves down the list; an unchanged value counts as moving up.
		if(lastScrollValue < scroll.Value) {
			onScrollUpdate(1);

		} else {
			onScrollUpdate(-1);
		}

		lastScrollValue = scroll.Value;

		// A manual scroll stops the focus tween started by setFocusMe, so the two do not compete
		// for the position.
		if(LeanTween.isTweening(gameObject)) {
			LeanTween.cancel(gameObject);
		}

		// The top dots appear only at the top of the scroll, and only when the first entry's rank
		// is 2 or more, meaning higher ranks exist.
		if(scroll.Value <= 0.0f && currentList.list[0].rank >= 2) {
			topDots.gameObject.SetActive(true);
			Vector3 pos = userList.First.Value.transform.position;
			topDots.transform.position = new Vector3(pos.x, pos.y + 3.4f, pos.z);

		} else {
			topDots.gameObject.SetActive(false);
		}

		if(scroll.Value >= 1.0f) {
			bottomDots.gameObject.SetActive(true);
			Vector3 pos = userList.Last.Value.transform.position;
			bottomDots.transform.position = new Vector3(pos.x, pos.y - 0.2f, pos.z);

		} else {
			bottomDots.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves at most one row per call. For dir 1, once the top row passes above the top marker, it
	/// moves 2.2 below the last row and takes the next entry; otherwise the bottom row moves above
	/// the first row and takes the previous entry. Example: with rows holding entries 0–11 of 20,
	/// the row showing 0 moves under 11 and shows entry 12.
	/// </summary>
	void onScrollUpdate(int dir) {

		if(dir == 1) {
			// This check stops before reading past the final entry.
			if(userList.Last.Value.Index < currentList.list.Count -1) {
				if(userList.First.Value.transform.position.y > top.position.y) {
					UIUserRank rank = userList.First.Value;
					userList.RemoveFirst();
					rank.transform.localPosition = new Vector3(0.0f, userList.Last.Value.transform.localPosition.y - 2.2f, 0.0f);

					int nextRankIdx = userList.Last.Value.Index + 1;

					if(IsSeason) {
						rank.setRank(nextRankIdx, currentList.list[nextRankIdx].rank, currentList.list[nextRankIdx].name, currentList.list[nextRankIdx].seasonScore);

					} else {
						rank.setRank(nextRankIdx, currentList.list[nextRankIdx].rank, currentList.list[nextRankIdx].name, currentList.list[nextRankIdx].score);
					}

					rank.highlight(currentList.list[nextRankIdx].isMe);

					userList.AddLast(rank);
				}
			}

		} else {
			if(userList.First.Value.Index > 0) {
				if(userList.Last.Value.transform.position.y < bottom.position.y) {
					UIUserRank rank = userList.Last.Value;
					userList.RemoveLast();
					rank.transform.localPosition = new Vector3(0.0f, userList.First.Value.transform.localPosition.y + 2.2f, 0.0f);

					int nextRankIdx = userList.First.Value.Index - 1;

					if(IsSeason) {
						rank.setRank(nextRankIdx, currentList.list[nextRankIdx].rank, currentList.list[nextRankIdx].name, currentList.list[nextRankIdx].seasonScore);

					} else {
						rank.setRank(nextRankIdx, currentList.list[nextRankIdx].rank, currentList.list[nextRankIdx].name, currentList.list[nextRankIdx].score);
					}

					rank.highlight(currentList.list[nextRankIdx].isMe);

					userList.AddFirst(rank);
				}
			}
		}
	}

	public void showWeeklyRank() {
		setShowList(weeklyList, true);
	}

	public void showTotalRank() {
		setShowList(totalList, false);
	}

	/// <summary>
	/// Focuses the first isMe entry when the list has at least two entries. Its scroll fraction is
	/// myIdx/(count-1), since the 2.2 spacing cancels out; entry 5 of 11 gives 0.5.
	/// </summary>
	public void setFocusMe() {

		if(currentList != null) {
			int myIdx = -1;
			int listCount = currentList.list.Count;

			for(int i=0; i<listCount; ++i) {
				if(currentList.list[i].isMe) {
					myIdx = i;
					break;
				}
			}

			if(myIdx >= 0 && listCount > 1) {
				float pos = (myIdx * 2.2f) / ((listCount-1) * 2.2f);
				transform.localPosition = new Vector3(0.0f, 0.0f, transform.localPosition.z);
				parent.SetScrollPercentWithoutEvent(pos);
				LeanTween.value(gameObject, onFocusingMe, 0.0f, pos, 0.75f).setEase(LeanTweenType.easeOutQuad);
			}

			// The highlight goes by a row's position in the pool, not by its Index.
			int idx = 0;

			foreach(UIUserRank rank in userList) {

				if(myIdx == idx) {
					rank.highlight(true);

				} else {
					rank.highlight(false);
				}

				++idx;
			}
		}
	}

	/// <summary>
	/// Tween step: sets the content y and the scroll percent without firing events, then moves at
	/// most one row downward.
	/// </summary>
	public void onFocusingMe(float value) {
		transform.localPosition = new Vector3(0.0f, value, transform.localPosition.z);
		parent.SetScrollPercentWithoutEvent(value);
		onScrollUpdate(1);
	}

	/// <summary>
	/// Rows past the end of the list get rank 0 and an empty name but stay active. The content
	/// length is (count-1)*2.2, so 20 entries give 41.8.
	/// </summary>
	void setShowList(RankUserList list, bool isSeason = false) {
		
		IsSeason = isSeason;
		currentList = list;
		int listCount = currentList.list.Count;

		float length = listCount * 2.2f - 2.2f;
		parent.ContentLength = length;

		int idx = 0;

		foreach(UIUserRank rank in userList) {

			if(idx < listCount) {
				if(isSeason) {
					rank.setRank(idx, currentList.list[idx].rank, currentList.list[idx].name, currentList.list[idx].seasonScore);

				} else {
					rank.setRank(idx, currentList.list[idx].rank, currentList.list[idx].name, currentList.list[idx].score);
				}
			} else {
				rank.setRank(idx, 0, string.Empty, 0);
			}

			rank.transform.localPosition = new Vector3(0.0f, -(idx+1) * 2.2f, 0.0f);
			++idx;
			rank.gameObject.SetActive(true);
		}

		parent.Value = 0.0f;
		setFocusMe();
	}

	public int setWeeklyRankFromJson(string jsonString) {
		return setRankFromJson(weeklyList, jsonString);
	}

	public int setTotalRankFromJson(string jsonString) {
		return setRankFromJson(totalList, jsonString);
	}

	/// <summary>
	/// Returns -3 if the text does not parse, a non-zero status unchanged, -2 if there is no me
	/// entry, and 0 on success. The list is cleared only after these checks, so a failed response
	/// keeps the earlier entries.
	/// </summary>
	int setRankFromJson(RankUserList list, string jsonString) {

		JSONObject json = JSONObject.Parse(jsonString);

		if(json == null) {
			return -3; // null
		}

		int status = (int)json.GetNumber("status");
		if(status != 0) {
			return status;
		}

		if(!json.ContainsKey("me")) {
			return -2; // me information empty
		}

		JSONObject me = json.GetObject("me");
		list.clear();

		JSONArray topList    = json.GetArray("toprivals");

		if(topList != null) {
			for(int i=0; i<topList.Length; ++i) {
				// Each rival is converted back to text and parsed again so it can be read as an
				// object.
				JSONObject rivals = JSONObject.Parse(topList[i].ToString());
				list.list.Add(new RankUser((int)rivals.GetNumber("rank"), rivals.GetString("nick"), (int)rivals.GetNumber("score"), (int)rivals.GetNumber("seasonScore"), false));
			}
		}

		list.list.Add(new RankUser((int)me.GetNumber("rank"), me.GetString("nick"), (int)me.GetNumber("score"), (int)me.GetNumber("seasonScore"), true));

		list.pivotRank = (int)me.GetNumber("rank");

		JSONArray bottomList = json.GetArray("bottomrivals");
		if(bottomList != null) {
			for(int i=0; i<bottomList.Length; ++i) {
				JSONObject rivals = JSONObject.Parse(bottomList[i].ToString());
				list.list.Add(new RankUser((int)rivals.GetNumber("rank"), rivals.GetString("nick"), (int)rivals.GetNumber("score"), (int)rivals.GetNumber("seasonScore"), false));
			}
		}
		
		// Sorting by ascending rank lets the rows read from top to bottom.
		list.list.Sort(compare);

		// The weekly and total lists share these times; a response missing a key keeps the earlier
		// value.
		if(json.ContainsKey("curTime")) {
			serverTime = DateTime.ParseExact(json.GetString("curTime"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		if(json.ContainsKey("nextReset")) {
			nextResetTime = DateTime.ParseExact(json.GetString("nextReset"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		// A server time of 10:00:00 and a next reset of 12:30:00 on the same day give 2 h 30 min.
		leftResetTime = nextResetTime.Subtract(serverTime);

		return status;
	}

	/// <summary>
	/// Orders by ascending rank; List.Sort is not stable, so entries with equal ranks may end up in
	/// either order.
	/// </summary>
	public int compare(RankUser x, RankUser y) {
		if(x.rank > y.rank) return 1;
		else if(x.rank < y.rank) return -1;
		else return 0;
	}

	public TimeSpan getLeftResetTime() {
		return leftResetTime;
	}

	/// <summary>
	/// The getter checks the weekly list first, then the total list, and returns an empty string if
	/// neither has an isMe entry. The setter renames the isMe entry in both lists, but rows already
	/// showing the old name keep it until they are refilled.
	/// </summary>
	public string MyNick {
		get {
			int cnt = weeklyList.list.Count;

			for(int i=0; i<cnt; ++i) {
				if(weeklyList.list[i].isMe) {
					return weeklyList.list[i].name;
				}
			}

			cnt = totalList.list.Count;

			for(int i=0; i<cnt; ++i) {
				if(totalList.list[i].isMe) {
					return totalList.list[i].name;
				}
			}

			return string.Empty;
		}

		set {
			int cnt = weeklyList.list.Count;
			
			for(int i=0; i<cnt; ++i) {
				if(weeklyList.list[i].isMe) {
					weeklyList.list[i].name = value;
					break;
				}
			}

			cnt = totalList.list.Count;

			for(int i=0; i<cnt; ++i) {
				if(totalList.list[i].isMe) {
					totalList.list[i].name = value;
					break;
				}
			}
		}
	}
}
