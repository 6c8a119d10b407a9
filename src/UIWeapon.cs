/*
 * Its Start and Update methods are empty, so adding it to an object changes no behaviour.
 */
using UnityEngine;

public class UIWeapon : MonoBehaviour {

	void Start() {
	
	}

	void Update() {
	
	}
}
