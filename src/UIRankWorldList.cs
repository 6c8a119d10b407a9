/*
 * A dynamic list with one UIRankWorld tile per defined world. The selected world number shows at
 * full opacity and the rest at half. Clicking a tile selects it, stores it as the world to load
 * and refreshes the ranking.
 */
using UnityEngine;
using System.Collections;

public class UIRankWorldList : UIDynamicList {

	int curSelWorld;

	void Start() {
		base.Start();
		SetItemCount(Define.Worlds.Length);
	}

	protected override void CustomizeListObject(Transform contentRoot, int itemId)
	{
		base.CustomizeListObject(contentRoot, itemId);

		UIRankWorld wi = contentRoot.GetComponent<UIRankWorld>();

		wi.set(itemId);
		
		// The selection is matched against the world number, not the list index.
		if(curSelWorld == wi.WorldNumber) {
			wi.Enable = true;

		} else {
			wi.Enable = false;
		}
	}

	protected void onClickList(GameObject obj)
	{
		hightlight(obj.GetComponent<UIRankWorld>().WorldNumber);

		UIRankDialog.LoadingWorld = curSelWorld;

		UI.self.refreshRank();

		AudioManager.instance.button.Play();
	}

	public void hightlight(int world)
	{
		curSelWorld = world;
		StartCoroutine(coHighlight(world));
	}

	/// <summary>
	/// Waits one frame, then refreshes every tile under the scroll area's first child using each
	/// tile's stored ItemIndex, so the highlight follows the new selection.
	/// </summary>
	IEnumerator coHighlight(int world) 
	{
		yield return null;

		UIRankDialog.LoadingWorld = curSelWorld;

		int count = scrollableArea.transform.GetChild(0).childCount;

		for (int i=0; i<count; ++i)
		{
			int itemIndex = scrollableArea.transform.GetChild(0).GetChild(i).GetComponent<UIRankWorld>().ItemIndex;
			CustomizeListObject(scrollableArea.transform.GetChild(0).GetChild(i), itemIndex);
		}
	}
}
