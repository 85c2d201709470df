using UnityEngine;

public class SoundController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Checked every frame, so a settings change or a game stop takes effect immediately.
		GetComponent<AudioSource>().enabled = Globel.openMusic&!GameController.stopbgm;
	}
}
