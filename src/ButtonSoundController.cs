using UnityEngine;

public class ButtonSoundController : MonoBehaviour {
	public static ButtonSoundController instane;
	public AudioClip click;

	void Awake () {
		instane = this;
	}

	/// <summary>
	/// Plays the click only while the sound setting is on.
	/// </summary>
	public void PlaySound(){
		if(Globel.openMusic)
			GetComponent<AudioSource>().PlayOneShot(click);
	}
}
