/*
 * Assigns each UIActionSkill slot the current player's active skill string with the same index.
 */
using UnityEngine;

public class JoystickActiveSkill : MonoBehaviour {
    public UIActionSkill[] activeSkills;

    public void refresh()
    {
        for(int i = 0; i < activeSkills.Length; i ++) {
            // active skill refresh
            activeSkills[i].setSkill(PlayerData.Current.activeSkillsStr[i]);
        }
    }
}
