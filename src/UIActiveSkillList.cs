/*
 * Builds a grid of shop skill entries from the current player's active skills, rebuilding only
 * when the player's type differs from the type it last built for.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIActiveSkillList : MonoBehaviour
{
	List<GameObject> skillList = new List<GameObject> ();	
	Player.Type lastType;

	// Use this for initialization
	void Start ()
	{
		showList ();
	}

	public void showList ()
	{
		if (lastType != GameMap.Player.type) {
			removeList ();
			lastType = GameMap.Player.type;
			var activeSkills = PlayerData.Current.activeSkills;
			GameObject skill_element = (GameObject)Resources.Load ("UI/ActiveSkill", typeof(GameObject));
			for (int i = 0; i < activeSkills.Length; i++) {
				GameObject skill = (GameObject)GameObject.Instantiate (skill_element);
				skill.transform.parent = transform;
				// Five entries per row, 5 units apart: i = 7 gives x = 2 * 5 - 10 = 0 and y = 1 *
				// -5.5 - 3 = -8.5, on the second row.
				float x = (i % 5) * 5 - 10;
				float y = (i / 5) * -5.5f - 3;
				skill.transform.localPosition = new Vector3 (x, y, 0);
				skill.GetComponent<ShopActiveSkill> ().setType (activeSkills [i].Type);
				skillList.Add (skill);
			}
		}
	}

	private void removeList ()
	{
		for (int i = 0; i < skillList.Count; i++) {
			Object.Destroy (skillList [i]);
		}
		skillList.Clear ();
	}
}
