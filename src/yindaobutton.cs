/*
 * Turns a held drag on this button into direction messages sent to target while the game state is
 * Normal, spaced by at least 0.11 seconds of drag frames. Up is sent only once, since up is never
 * reset.
 */
using UnityEngine;

public class YinDaoButton : MonoBehaviour {
	public GameObject target;
	public Direction dir;
	private int up;
	private float time = 0.11f;
	void OnMouseDrag()
	{
		if(GameController.instance.gameState == GameState.Normal){
		// The timer starts at 0.11, and a release in the Normal state restores it, so the first
		// drag frame sends at once.
		if(time<0.11f)
		{
		  time += Time.deltaTime;
		  return;
		}
		switch(dir)
		{
		case Direction.Left:
			ButtonSoundController.instance.PlaySound();
			target.SendMessage("Left");
			time =0;
			break;
		case Direction.Right:
			ButtonSoundController.instance.PlaySound();
			target.SendMessage("Right");
			time =0;
			break;
		case Direction.Up:
			if(up ==0){
				ButtonSoundController.instance.PlaySound();
				target.SendMessage("Up");
				time =0;
				up=1;
			}
			break;
		case Direction.Down:
			ButtonSoundController.instance.PlaySound();
			target.SendMessage("Down");
			time =0;
			break;
		default:
			break;
		}
		}
	}
	void OnMouseUp()
	{
		transform.localScale = Vector3.one;
		if(GameController.instance.gameState == GameState.Normal){
			time = 0.11f;
		}
	}
	
}
