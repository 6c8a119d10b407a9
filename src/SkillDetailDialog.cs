using UnityEngine;

// The skill detail of the shop (UIManager.showUpgradeSkillDialog): the skill's name and explanation,
// and an upgrade button that is dimmed and does nothing when the skill can't be upgraded.
public class SkillDetailDialog : Dialog {

	public tk2dSprite upgradeButton;

	bool enableUpgrade = true;

	public bool EnableUpgradeButton {
		set {
			enableUpgrade = value;
			float a = value ? 1.0f : 0.5f;
			upgradeButton.color = new Color(upgradeButton.color.r, upgradeButton.color.g, upgradeButton.color.b, a);
		}
	}

	protected override void onClickYes(GameObject obj) {
		if (!enableUpgrade) {
			return;
		}
		base.onClickYes(obj);
	}
}
