/*
 * Tutorial helper that reveals the next hint and swaps which collider is enabled once a hand
 * reaches row 8. Awake hides all four hint objects and may leave the scene at once.
 */
using UnityEngine;

public class FirstPlay : MonoBehaviour {
	public GameObject l1; public GameObject l2;
	public GameObject r1; public GameObject r2;
	public static FirstPlay instance;
	public  GameObject lefthand;
	public  GameObject righthand;
	public BoxCollider l;public BoxCollider lyou;public BoxCollider r;public BoxCollider rzuo;
	public GameObject leftup;
	public GameObject leftright;
	public GameObject rightup;
	public GameObject tightleft;
	
	void Awake () {
		instance = this;
		r2.SetActive(false);
		l2.SetActive(false);
		r1.SetActive(false);
		l1.SetActive(false);
		// pushGame is stored by GameController after winning scene index 0, so later launches jump
		// straight to the "mm" scene.
		if(PlayerPrefs.HasKey("pushGame"))
			Application.LoadLevel("mm");

	}
	
	// Update is called once per frame
	void Update () {
		// This runs on every frame while row is 8; repeating these toggles leaves the same result.
		if(lefthand.GetComponent<TileMapPosition>().row == 8){
			leftup.SetActive(true);
			leftright.SetActive(false);
			l.enabled = false;
			lyou.enabled = true;
			l1.SetActive(false);
			l2.SetActive(true);
		}
		if(righthand.GetComponent<TileMapPosition>().row == 8){
			rightup.SetActive(true);
			tightleft.SetActive(false);
			r.enabled = false;
			rzuo.enabled = true;
			r1.SetActive(false);
			r2.SetActive(true);
		}
	}
}
