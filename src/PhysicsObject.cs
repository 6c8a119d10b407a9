/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;
public class PhysicsObject : MonoBehaviour{
    private void Start(){
    }
    private void Update(){
    }
}
