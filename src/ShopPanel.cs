/*
 * An empty component; Start and Update do nothing.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour 
{

	void Start () 
    {
	
	}
	
	void Update () 
    {

	}
}
