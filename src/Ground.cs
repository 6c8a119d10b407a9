using UnityEngine;

public class Ground : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }


    /// <summary>
    /// Sets the player grounded on contact. Nothing in this class clears it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll) {
        if(coll.collider.tag.Equals("Player")) {
            GameMap.Player.IsGround = true;
        }
    }
}
