using UnityEngine;

// The camera of the UI; its first child is the parent of the shop's message boxes.
public class UICamera : MonoBehaviour {

	public static Camera Camera;

	void Awake() {
		Camera = GetComponent<Camera>();
	}
}
