/*
 * One class card. It shows a locked or unlocked view and the class level. A click picks the class
 * when it is unlocked, or offers to buy it with gold.
 */
using UnityEngine;

public class UISelectClassItem : MonoBehaviour {

	public Player.Type type;

	public GameObject lockParent;
	public GameObject unlockParent;

	public tk2dTextMesh price;
	public tk2dTextMesh level;

	PlayerDefaultData playerData;

	/// <summary>
	/// playerData is set only here, so onClick depends on refresh having run first, as
	/// UISelectClass.show does.
	/// </summary>
	public void refresh() {

		playerData = PlayerData.Get(type);
		bool isUnlock = playerData.Unlock;
		lockParent.SetActive(!isUnlock);
		unlockParent.SetActive(isUnlock);
		level.text = playerData.Level.ToString();
	}

	void onClick() {
		AudioManager.instance.button.Play();

		if(playerData.Unlock) {
			GameMap.PlayerType = type;
			UIManager.showSelectWorld(UI.self.transform, true);
		
		} else {
			// The confirmation appears only when gold covers the price; otherwise an information
			// dialog opens.
			if(PlayerData.Gold >= playerData.Price) {
				UIManager.showDialog(UI.self.transform, "BUY", "Are you sure want to buy\n" + type + " ?", onClickBuyYes);

			} else {
				UIManager.showDialog(UI.self.transform, "INFORMAION", "Not enough gold");
			}
		}
	}

	/// <summary>
	/// After purchase, the card is unlocked, the price is paid, the data is saved and the card
	/// refreshed into its unlocked view.
	/// </summary>
	void onClickBuyYes() {
		BuyEffect();
		playerData.Unlock = true;
		PlayerData.Gold -= playerData.Price;
		PlayerData.save();
		refresh();
	}

	void BuyEffect()
	{
		AudioManager.instance.cash.Play();
		transform.localScale= Vector3.one * 1.2f;
		// Pops the card from 1.2 scale back to 1 over 0.25 s.
		LeanTween.scale(gameObject, Vector3.one, 0.25f).setEase(LeanTweenType.easeOutQuad);
	}
}
