using UnityEngine;

// A scrolling list whose items are copies of a template, laid out top down in the scrollable area's content
// (its first child). A subclass fills each item in CustomizeListObject; item clicks reach it as onClickList.
public class UIDynamicList : MonoBehaviour {

	public tk2dUIScrollableArea scrollableArea;
	public GameObject listItem;
	public float itemHeight = 1.5f;

	protected virtual void Start() {
		listItem.SetActive(false);
	}

	public void SetItemCount(int count) {
		Transform content = scrollableArea.transform.GetChild(0);

		while (content.childCount < count) {
			GameObject item = Instantiate(listItem) as GameObject;
			item.transform.parent = content;
			item.transform.localScale = Vector3.one;
		}

		for (int i = 0; i < content.childCount; ++i) {
			Transform item = content.GetChild(i);
			item.gameObject.SetActive(i < count);
			if (i < count) {
				item.localPosition = new Vector3(0, -i * itemHeight, 0);
				CustomizeListObject(item, i);
			}
		}

		scrollableArea.ContentLength = count * itemHeight;
	}

	protected virtual void CustomizeListObject(Transform contentRoot, int itemId) {
	}
}
