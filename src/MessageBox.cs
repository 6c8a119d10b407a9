/*
 * Dialog whose close click only deactivates its game object.
 */
using UnityEngine;

public class MessageBox : Dialog {

	protected override void onClickClose (GameObject obj)
	{
			gameObject.SetActive(false);
	}
}
