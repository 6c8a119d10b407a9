/*
 * On Awake, creates PlayerData through instance() while the static inited is false.
 */
using UnityEngine;

public class Init : MonoBehaviour {
    private static bool inited = false;

    void Awake() {
        if(inited == false) {
            PlayerData.instance();
        }
    }
}
