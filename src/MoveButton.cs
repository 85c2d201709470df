/*
 * Makes a hold-to-repeat direction button. While dragged in the Start state, it shrinks and sends
 * the direction's name as a message to target every 0.15 seconds.
 */
using UnityEngine;

public class MoveButton : MonoBehaviour {
	
	public GameObject target;
	public Direction dir;

	Vector3 scale = new Vector3(0.7f, 0.7f, 1f);

	
	float time = 0.15f;
	
	void Start () {
	}
	
	void OnMouseDrag(){
		if(GameController.instance.gameState == GameState.Start){
			transform.localScale = scale;
			// time starts at 0.15, so the first press fires at once; after that, it waits while
			// deltaTime adds up back to 0.15.
			if(time < 0.15f){
				time += Time.deltaTime;
				return;
			}
			switch (dir) {
			case Direction.Left:
				ButtonSoundController.instance.PlaySound();
				target.SendMessage("Left");
				time = 0;
				break;
			case Direction.Right:
				ButtonSoundController.instance.PlaySound();
				target.SendMessage("Right");
				time = 0;
				break;
			case Direction.Up:
				ButtonSoundController.instance.PlaySound();
				target.SendMessage("Up");
				time = 0;
				break;
			case Direction.Down:
				ButtonSoundController.instance.PlaySound();
				target.SendMessage("Down");
				time = 0;
				break;
			default:
				break;
			}
		}
	}
	void OnMouseUp(){
		transform.localScale = Vector3.one;
		if(GameController.instance.gameState == GameState.Start){
			// Resetting here makes the next press fire immediately.
			time = 0.15f;
		}
	}
}
