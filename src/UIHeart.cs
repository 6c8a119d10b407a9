/*
 * Every 0.2 s it shows the first Heart sprites and hides the rest. With five sprites and Heart 2,
 * indices 2 to 4 are hidden.
 */
using UnityEngine;

public class UIHeart : MonoBehaviour {
	
	public tk2dSprite[] hearts;
	
	float time = 0.0f;

	void Start () {
	}
	
	void Update () {
		time = time + Time.deltaTime;
		
		if (0.2f <= time) {
			for (int i=0; i<hearts.Length; i++) {
				hearts[i].gameObject.SetActive(true);
			}
			
			int heart = PlayerData.Current.Heart;
			
			for (int i=heart; i<hearts.Length; i++) {
				hearts[i].gameObject.SetActive(false);
			}
		
			time = 0.0f;
		}
	
	}
}
