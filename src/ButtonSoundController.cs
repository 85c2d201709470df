using UnityEngine;

public class ButtonSoundController : MonoBehaviour {
	public static ButtonSoundController instance;
	public AudioClip click;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Plays the click only while the sound setting is on.
	/// </summary>
	public void PlaySound(){
		if(Globel.openMusic)
			GetComponent<AudioSource>().PlayOneShot(click);
	}
}
