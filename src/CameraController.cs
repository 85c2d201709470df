/*
 * Runs a one-time intro zoom, then two-finger pinch zoom for a tk2d camera. Start sets the zoom to
 * 2, and a coroutine arms the intro after one second. Update then shrinks the zoom to 1 and sets
 * GameController's state to Start, which unlocks pinch input.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour {

	bool introZoom;
	tk2dCamera cam;
	Vector2 oldpos1, oldpos2;
	void Start () {
		cam = GetComponent<tk2dCamera>();
		cam.ZoomFactor = 2f;
		StartCoroutine(Begin());
	}
	IEnumerator Begin(){
		yield return new WaitForSeconds(1);
		introZoom = true;
		}
	void Update () {
		if(introZoom){
			if(cam.ZoomFactor > 1){
				// At 0.015 per frame, going from 2 to 1 takes about 67 frames.
				cam.ZoomFactor -= 0.015f;
			}else{
				cam.ZoomFactor  =1;
				GameController.instance.gameState = GameState.Start;
				introZoom = false;
				}
			}
		if(GameController.instance.gameState == GameState.Start){
			if(Input.touchCount > 1 && Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved){
				Vector2 tempPos1 = Input.GetTouch(0).position;
				Vector2 tempPos2 = Input.GetTouch(1).position;
				// oldpos starts at zero, so the first pinch compares against distance 0 and counts
				// as enlarging.
				if(isEnlarge(oldpos1, oldpos2, tempPos1, tempPos2)){
					if(cam.ZoomFactor < 1.7f){
						// The limit is checked before the step, so 1.69 becomes 1.74.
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
