/*
 * Drives a pinch-zoom tutorial: the player must zoom in to at least 1.5, then back out to at most
 * 1.1. Each stage swaps which hint objects are shown. Completion swaps lu/ru for alu/aru and sets
 * the game state to Normal. Pinch handling here runs whatever the game state is.
 */
using UnityEngine;

public class FirstCamera : MonoBehaviour {

	tk2dCamera cam;
	bool first = true;
	bool second;

	bool finish;
	
	public GameObject a1; public GameObject a2; public GameObject a3; public GameObject a4;
	
	public GameObject lu; public GameObject alu;
	public GameObject ru; public GameObject aru;

	void Start () {
		cam = GetComponent<tk2dCamera>();
		cam.ZoomFactor = 1;
		// Held at End so controls gated on the Start state stay idle during the tutorial.
		GameController.instance.gameState = GameState.End;
		a3.SetActive(false);
		a4.SetActive(false);
	}
	Vector2 oldpos1, oldpos2;
	
	void Update () {
		
		if(first){
			if(cam.ZoomFactor >= 1.5f){
				a1.SetActive(false); a2.SetActive(false);
				a3.SetActive(true); a4.SetActive(true);
				first = false; second = true;
			}
		}
		if(second){
			if(cam.ZoomFactor <= 1.1f){
				a3.SetActive(false); a4.SetActive(false);
				second = false;
			}
		}
		// finish makes this hand-off run only once.
		if(first == false && second == false && finish == false){
			finish = true;
			lu.SetActive(false); ru.SetActive(false);
			alu.SetActive(true); aru.SetActive(true);
			GameController.instance.gameState = GameState.Normal;
		}
		
		if(Input.touchCount > 1){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if(Input.GetTouch(1).phase == TouchPhase.Moved){
					Vector2 tempPos1 = Input.GetTouch(0).position;
					Vector2 tempPos2 = Input.GetTouch(1).position;
					// Each moved frame changes the zoom by 0.05 within the checked band of 1 to
					// 1.7, so going from 1 to 1.5 takes about ten moved frames.
					if(isEnlarge(oldpos1, oldpos2, tempPos1, tempPos2)){
						if(cam.ZoomFactor < 1.7f){
							cam.ZoomFactor += 0.05f;
						}
					}else{
						if(cam.ZoomFactor > 1f){
							cam.ZoomFactor -= 0.05f;
						}
					}
					oldpos1 = tempPos1;
					oldpos2 = tempPos2;
				}
			}
		}
	}
	bool isEnlarge(Vector2 op1, Vector2 op2, Vector2 np1, Vector2 np2){
		float length1 = Mathf.Sqrt((op1.x - op2.x)*(op1.x -op2.x) + (op1.y - op2.y)*(op1.y -op2.y));
		float length2 = Mathf.Sqrt((np1.x - np2.x)*(np1.x -np2.x) + (np1.y - np2.y)*(np1.y -np2.y));
		if( length1 < length2){
			return true;
		}else{
			return false;
		}
	}
}
