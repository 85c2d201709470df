/*
 * Adds gravity to a grid object: whenever the cell below is free, it lowers its logical row by
 * one, then slides its transform down to match. A landing after a fall reports to GameController.
 * A Taoxin that lands on a Dici dies and fades out, and a Luosi above a Dici sinks into it.
 */
using UnityEngine;

public class FreeDown : MonoBehaviour {
	public MoveType moveType = MoveType.finishMove;
	
	tk2dTileMap map;
	TileMapPosition tmp;
	
	bool isDown;
	bool stop;
	bool dead;
	
	tk2dSprite[] sprites;
	float alpha = 1;
	void Start () {
		map = GameController.instance.map;
		tmp = GetComponent<TileMapPosition>();
		if(tmp.targrtType == TargetType.Taoxin){
			sprites = GetComponentsInChildren<tk2dSprite>();
		}
	}
	
	void Update () {
		if(moveType == MoveType.isMove){
			// Slides 0.04 per frame until within 0.2 of the target tile's y; the logical row has
			// already changed.
			if(transform.position.y > map.GetTilePosition(tmp.col,tmp.row).y + 0.2f){
				transform.position -= new Vector3(0, 0.04f, 0);
			}else{
				if(GameController.instance.Coin(tmp.col, tmp.row - 1)){
					// Snaps using the same (0.2, 0.2) offset that placement uses.
					transform.position = map.GetTilePosition(tmp.col, tmp.row) + new Vector3(0.2f,0.2f,0);
				}
				moveType = MoveType.finishMove;
			}
		}
		
		// A new drop starts only after the previous slide has finished, so the object falls one
		// cell at a time.
		if(GameController.instance.Coin(tmp.col,tmp.row - 1) == false){
			if(moveType == MoveType.finishMove){
				tmp.row -= 1;
				moveType = MoveType.isMove;
				isDown = true;
			}
		}else{
			if(isDown){
				if(GameController.instance.Coin(tmp.col,tmp.row - 1)){
					if(moveType == MoveType.finishMove){
						if(tmp.targrtType == TargetType.Taoxin){
							if(GameController.instance.GetTarget(tmp.col, tmp.row - 1) != null && GameController.instance.GetTarget(tmp.col, tmp.row - 1).targrtType == TargetType.Dici){
								dead = true;
								GameController.instance.GameWinOrOver(true);
								// Drops one more row so the dead object moves onto the Dici cell.
								tmp.row -= 1;
								moveType = MoveType.isMove;
							}else{
								// Passing false asks GameController to check for falling off and
								// for victory, rather than forcing a failure.
								GameController.instance.GameWinOrOver(false);
							}							
						}
						isDown = false;
					}
				}
			}
		}
		
		if(tmp.targrtType == TargetType.Taoxin){
			// stop keeps this failure from firing more than once.
			if(tmp.row < 0 && !stop){
				GameController.instance.GameWinOrOver(false);
				stop = true;
			}
		}
		if(tmp.targrtType == TargetType.Luosi){
			if(GameController.instance.GetTarget(tmp.col, tmp.row - 1) != null){
				if(GameController.instance.GetTarget(tmp.col, tmp.row - 1).targrtType == TargetType.Dici){
					tmp.row -= 1;
					moveType = MoveType.isMove;
				}												
			}
		}
		if(dead){
			if(!tmp.transform.FindChild("siwang").gameObject.activeSelf){
				tmp.transform.FindChild("siwang").gameObject.SetActive(true);
			}
			// The loop starts at index 1, so the first sprite found stays opaque. From alpha 1,
			// the fade takes 200 frames.
			for(int i = 1; i < sprites.Length; i++){
				sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, alpha);
			}
			alpha -= 0.005f;
		}
	}
}
