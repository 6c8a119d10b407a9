/*
 * Holds the game's sound sources. Awake stores the latest instance in the static field that Dialog
 * and Gun use to play clips.
 */
using UnityEngine;

// The game's sound effects.
public class AudioManager : MonoBehaviour {

	public static AudioManager instance;

	public AudioSource button;
	public AudioSource cash;
	public AudioSource headShot;
	public AudioSource gore;
	public AudioSource death;
	public AudioSource argh;
	public AudioSource reloadStart;
	public AudioSource reloadComplete;

	void Awake() {
		instance = this;
	}
}
