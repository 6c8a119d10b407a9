/*
 * Drives the in-game HUD. Awake hides the top and bottom bars off-screen. ShowUI activates the
 * joystick set for the current control type and player class, then slides both bars into place.
 * Update refreshes the weapon icons four times a second.
 */
using UnityEngine;

public class UIGameScene : MonoBehaviour {
	
	public GameObject joystickTypeA;
	public GameObject joystickTypeB;
	public GameObject joystickTypeSpell;
	public GameObject joystickTypeSkill;
	
	public GameObject topObject;
	public GameObject bottomObject;
	public UISkip skip;
	
	public GameObject mainWeaponObject;
	public GameObject secondWeaponObject;
	public GameObject swapAlertObject;
	public GameObject reloadAlertObject;
	public GameObject androidLayout;
	public GameObject iOSLayout;
	public tk2dSprite mainWeaponSprite;
	public tk2dSprite secondWeaponSprite;
	
	float refreshTime;
	
	void Awake() {
		topObject.transform.localPosition = new Vector3(0, 6, 0);
		topObject.SetActive(false);
		bottomObject.transform.localPosition = new Vector3(0, -8, 0);
		bottomObject.SetActive(false);
		// Starting above the 0.25 s threshold makes the direct Update call below refresh the
		// weapon icons at once instead of a quarter second later.
		refreshTime = 1.0f;
		Update ();

	}

	// Update is called once per frame
	void Update () {
		refreshTime += Time.deltaTime;
		if(refreshTime >= 0.25f) {
			refreshTime = 0;
			PlayerDefaultData.Weapon mainWeapon = PlayerData.Current.getWeapon (GameMap.Player.MainWeapon);
			if (mainWeapon != null) {
				mainWeaponSprite.spriteId = mainWeapon.spriteID;
				// A second weapon is shown only when one is equipped (id above zero) and it
				// differs from the main weapon. Otherwise the slot and its swap alert are hidden.
				if(GameMap.Player.SecondWeapon > 0 && GameMap.Player.SecondWeapon != GameMap.Player.MainWeapon) {
					secondWeaponSprite.spriteId = PlayerData.Current.getWeapon (GameMap.Player.SecondWeapon).spriteID;
					secondWeaponObject.SetActive (true);
				}
				else {
					secondWeaponObject.SetActive (false);
					swapAlertObject.SetActive (false);
				}
			}
			else {
				secondWeaponObject.SetActive (false);
				swapAlertObject.SetActive (false);
			}
		}
	}
	
	public void ShowUI() {
		topObject.SetActive (true);
		bottomObject.SetActive (true);
		joystickTypeA.SetActive (false);
		joystickTypeB.SetActive (false);
		joystickTypeSpell.SetActive (false);
		joystickTypeSkill.SetActive (false);
		
		// Type 1 shows joystick A, type 2 shows joystick B, and any other value shows neither. The
		// spell or skill joystick is chosen separately by player class.
		if (UI.JoystickType == 1) 
			joystickTypeA.SetActive (true);
		else if (UI.JoystickType == 2) 
			joystickTypeB.SetActive (true);
		
		if (GameMap.Player.type == Player.Type.Wizard)
			joystickTypeSpell.SetActive (true);
		else {
			joystickTypeSkill.SetActive (true);
			joystickTypeSkill.GetComponent<JoystickActiveSkill>().refresh ();
		}
				
		LeanTween.moveLocalY (topObject, 0, 0.75f).setEase (LeanTweenType.easeOutCubic);
		LeanTween.moveLocalY (bottomObject, 0, 0.75f).setEase (LeanTweenType.easeOutCubic);
		
		androidLayout.SetActive(true);
		iOSLayout.SetActive(false);
	}
}
