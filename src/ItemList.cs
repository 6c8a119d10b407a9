/*
 * Fills this object with one shop item per weapon of the current player, rebuilding them only when
 * the player type changes.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemList : MonoBehaviour {

	private List<GameObject> weaponList = new List<GameObject>();
	private Player.Type lastType;
	// Use this for initialization
	void Start () {
		showList();
	}
	
	public void showList(){
		// Skips the rebuild when the type matches the last one built, so repeated calls keep the
		// existing items.
		if(lastType != GameMap.Player.type){
			removeList ();
			lastType = GameMap.Player.type;
			
			PlayerDefaultData.Weapon[] weapons = PlayerData.Current.weapons;
			GameObject prefab = Resources.Load ("UI/Item", typeof(GameObject)) as GameObject;
			for(int i = 0;i<weapons.Length;i++){
				GameObject go = Instantiate(prefab) as GameObject;
				
				go.transform.parent = transform;
				
				// Five columns, with x at -10, -5, 0, 5 or 10, and rows 5.5 apart going down from
				// y = -3. For example, i = 7 gives x = 0 and y = -8.5.
				float x = ( i % 5 ) * 5 - 10;
				float y = ( i / 5 ) * -5.5f-3;
				
				go.transform.localPosition = new Vector3(x,y,0);
				go.GetComponent<ShopWeapon>().setType(weapons[i].Type);
				weaponList.Add(go);
			}
		}
	}
	
	private void removeList(){
		for(int i = 0;i<weaponList.Count;i++){
			Destroy(weaponList[i]);
		}
		weaponList.Clear();
	}
}
