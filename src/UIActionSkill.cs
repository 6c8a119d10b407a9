/*
 * Shows one active skill button whose mask fills as the cooldown counts down. setSkill must run
 * before Update or onClick, since both read the skill it looks up. refresh resets the cooldown and
 * fills the mask.
 */
using UnityEngine;

public class UIActionSkill : MonoBehaviour
{
	public tk2dUIMask mask;
	public tk2dBaseSprite sprite;
	PlayerDefaultData.ActiveSkill skill;
	float time;
	float cooldown;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!GameMap.IsPause && skill.LeftCoolDown > 0) {
			skill.LeftCoolDown -= Time.deltaTime;
			if (skill.LeftCoolDown <= 0) {
				skill.LeftCoolDown = 0;
			}
			// Mask height is the elapsed fraction, e.g. cooldown 10 with 4 left gives (10 - 4) /
			// 10 = 0.6.
			mask.size = new Vector2 (mask.size.x, (cooldown - skill.LeftCoolDown) / cooldown);
			mask.Build ();
		}
	}
	
	public void setSkill (Item.Skill skill)
	{
		this.skill = PlayerData.Current.getActiveSkill (skill);
		refresh ();
	}

	public void setSkill (string skill)
	{
		this.skill = PlayerData.Current.getActiveSkill (skill);
		refresh ();
	}

	public void refresh ()
	{
		sprite.spriteId = skill.spriteID;
		cooldown = skill.CoolDown;
		skill.LeftCoolDown = 0;
		transform.localScale = Vector3.one * 5f;
		mask.size = new Vector2 (mask.size.x, 1);
		mask.Build ();
	}

	void onClick ()
	{
		// Clicks are ignored until the cooldown reaches zero; immediate skills fire at once,
		// others are stored on the player, and the button pulses from 6 back to 5 scale over 0.2
		// seconds.
		if (skill.LeftCoolDown <= 0) {
						
			GameObject sk = ObjectPool.Obtain (skill.Name);
			var active = sk.GetComponent (typeof(IActiveSkill)) as IActiveSkill;
			if (active.isImmediate ()) {
				active.action ();
			} else {
				GameMap.Player.activeSkillObject = sk;
			}
			transform.localScale = Vector3.one * 1.2f * 5f;
			LeanTween.scale (gameObject, Vector3.one * 5f, 0.2f).setEase (LeanTweenType.easeOutQuart);
		}
	}
}
