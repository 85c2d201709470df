/*
 * Runs the main menu: it syncs the sound icons with Globel.openMusic, starts the external
 * services, and handles the play, sound and more-games buttons.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject soundoff;
	public GameObject soundon;
	
	public GameObject weixin;
	public GameObject weibo;

	void Awake () {
		
		soundon.SetActive(Globel.openMusic);
		soundoff.SetActive(!Globel.openMusic);

        RXMoreJson.LoadJson("YOUR_APP_ID_android");

        RXAccount.StartCount("YOUR_APP_KEY", "YOUR_APP_SECRET", "google play");
	}
	
	void Start () {
		RXShare.ShareController(weixin, weibo, 0, 0);
	}
	
	void PlayGame(){
		ButtonSoundController.instance.PlaySound();
		Application.LoadLevel("level");
	}
	
	void PlaySound(){
		ButtonSoundController.instance.PlaySound();
		// The icons are set from the old value before it flips, so both end up matching the new
		// setting.
		soundoff.SetActive(Globel.openMusic);
		soundon.SetActive(!Globel.openMusic);
		Globel.openMusic = !Globel.openMusic;
	}
	
	void PlayMore(){
		ButtonSoundController.instance.PlaySound();
		RXMoreJson.OnClickMoreGame("mm");
	}
}
