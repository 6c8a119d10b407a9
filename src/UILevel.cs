using UnityEngine;

public class UILevel : MonoBehaviour {
	
	public tk2dTextMesh levelText;

	/// <summary>
	/// Starts at the threshold so the level appears on the first frame.
	/// </summary>
	float time = 0.1f;
	
	// Update is called once per frame
	void Update () {
		time = time + Time.deltaTime;
		
		if (0.1f <= time) {
			levelText.text = PlayerData.Current.Level.ToString();
		}
	
	}
}
