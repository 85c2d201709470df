/*
 * Runs a level select screen: Start gives each level button its locked or unlocked look, Update
 * sorts mouse presses into taps and horizontal swipes, and swipes slide the button page between
 * two positions while swapping two indicator dots. The Load handlers open a level only after a
 * tap, playing the button sound and recording the level number in Globel.now.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	/// <summary>
	/// Press and release screen positions; Vector3.zero means not yet set, so a press exactly at
	/// the screen origin counts as unset.
	/// </summary>
	Vector3 first;
	Vector3 second;
	public GameObject page;
	public GameObject dian1;
	public GameObject dian2;
	/// <summary>
	/// Entry i is the button for level i+1; Start reads entries 1 to 24, so the array needs at
	/// least 25 entries, and entry 0 keeps its scene setup.
	/// </summary>
	public tk2dButton[] Guankas;
	/// <summary>
	/// True when the latest press is a tap: it is set on press, then kept only if the release lands
	/// under 80 pixels from the press.
	/// </summary>
	public bool onClickButton;
	// Use this for initialization
	void Start () {
		onClickButton = false;
		for (int i = 1; i < 25; i++) {
			// Index i maps to level i+1, so i = 4 checks level 5.
			if(!RXMoreJson.IsLock(i+1)){
				Guankas[i].enabled = true;
				// An unlocked button hides its own mesh and child 0 and shows children 1 and 2;
				// the locked branch does the reverse.
				Guankas[i].GetComponent<MeshRenderer>().enabled = false;
				Guankas[i].transform.GetChild(0).gameObject.SetActive(false);
				Guankas[i].transform.GetChild(1).gameObject.SetActive(true);
				Guankas[i].transform.GetChild(2).gameObject.SetActive(true);
			}else{
				Guankas[i].enabled = true;
				Guankas[i].GetComponent<MeshRenderer>().enabled = true;
				Guankas[i].transform.GetChild(0).gameObject.SetActive(true);
				Guankas[i].transform.GetChild(1).gameObject.SetActive(false);
				Guankas[i].transform.GetChild(2).gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			first = Input.mousePosition;
			// Clearing the release position keeps the swipe checks below idle while the button is
			// still held.
			second = Vector3.zero;
			onClickButton = true;
		}
		if (Input.GetMouseButtonUp (0)) {
			second = Input.mousePosition;
			// A release 90 pixels from the press is not a tap, yet it is under the 100 pixel swipe
			// threshold, so it neither opens a level nor turns the page.
			if(Vector3.Distance(first,second)<80f){
				onClickButton = true;
			}else{
				onClickButton = false;
			}
		}
		// A rightward swipe of at least 100 pixels slides the page back to x = 0 over 0.5 seconds
		// and moves the dots at once, dian1 left and dian2 right.
		if (first != Vector3.zero && second != Vector3.zero) {
			if(second.x-first.x >= 100){
				iTween.MoveTo(page,new Vector3(0,0,0),0.5f);
				iTween.MoveTo(dian2,new Vector3(0.488f,-2.52f,0f),0f);
				iTween.MoveTo(dian1,new Vector3(-0.514f,-2.52f,0f),0f);
				first = Vector3.zero;
				second = Vector3.zero;
			}
		}
		// A leftward swipe of at least 100 pixels slides the page to x = -12.65 and swaps the dots
		// the other way.
		if (first != Vector3.zero && second != Vector3.zero) {
			if(first.x-second.x >= 100){
				iTween.MoveTo(page,new Vector3(-12.65f,0,0),0.5f);
				iTween.MoveTo(dian1,new Vector3(0.488f,-2.52f,0f),0f);
				iTween.MoveTo(dian2,new Vector3(-0.514f,-2.52f,0f),0f);
				first = Vector3.zero;
				second = Vector3.zero;
			}
		}
	}
	private void BackHome(){
		ButtonSoundController.instance.PlaySound ();
		Application.LoadLevel ("mm");
	}
	private void Load1(){
		// Skipped when the release counted as a drag, so ending a swipe on a button opens nothing.
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			// Level 1 loads its scene directly instead of going through RXMoreJson.OnClickLevel.
			Application.LoadLevel ("guanka1");
			Globel.now =1;
		}
	}
	private void Load2(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			// Levels 2 to 25 follow this pattern: the level number and its "guankaN" scene name go
			// to RXMoreJson.OnClickLevel, then Globel.now takes the same number.
			RXMoreJson.OnClickLevel (2, "guanka2");
			Globel.now =2;
		}
	}
	private void Load3(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (3, "guanka3");
			Globel.now =3;
		}
	}
	private void Load4(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (4, "guanka4");
			Globel.now =4;
		}
	}
	private void Load5(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (5, "guanka5");
			Globel.now =5;
		}
	}
	private void Load6(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (6, "guanka6");
			Globel.now =6;
		}
	}
	private void Load7(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (7, "guanka7");
			Globel.now =7;
		}
	}
	private void Load8(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (8, "guanka8");
			Globel.now =8;
		}
	}
	private void Load9(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (9, "guanka9");
			Globel.now =9;
		}
	}
	private void Load10(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (10, "guanka10");
			Globel.now =10;
		}
	}
	private void Load11(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (11, "guanka11");
			Globel.now =11;
		}
	}
	private void Load12(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (12, "guanka12");
			Globel.now =12;
		}
	}
	private void Load13(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (13, "guanka13");
			Globel.now =13;
		}
	}
	private void Load14(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (14, "guanka14");
			Globel.now =14;
		}
	}
	private void Load15(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (15, "guanka15");
			Globel.now =15;
		}
	}
	private void Load16(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (16, "guanka16");
			Globel.now =16;
		}
	}
	private void Load17(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (17, "guanka17");
			Globel.now =17;
		}
	}
	private void Load18(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (18, "guanka18");
			Globel.now =18;
		}
	}
	private void Load19(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (19, "guanka19");
			Globel.now =19;
		}
	}
	private void Load20(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (20, "guanka20");
			Globel.now =20;
		}
	}
	private void Load21(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (21, "guanka21");
			Globel.now =21;
		}
	}
	private void Load22(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (22, "guanka22");
			Globel.now =22;
		}
	}
	private void Load23(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (23, "guanka23");
			Globel.now =23;
		}
	}
	private void Load24(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (24, "guanka24");
			Globel.now =24;
		}
	}
	private void Load25(){
		if(onClickButton){
			ButtonSoundController.instance.PlaySound ();
			RXMoreJson.OnClickLevel (25, "guanka25");
			Globel.now =25;
		}
	}
}
