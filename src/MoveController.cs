using UnityEngine;

/// <summary>
/// Moves a hand one tile per message when that tile is inside the grid and free.
/// </summary>
public class MoveController : MonoBehaviour {

	void Left(){ Step(-1, 0); }
	void Right(){ Step(1, 0); }
	void Up(){ Step(0, 1); }
	void Down(){ Step(0, -1); }

	void Step(int dcol, int drow){
		TileMapPosition tmp = GetComponent<TileMapPosition>();
		int col = tmp.col + dcol;
		int row = tmp.row + drow;
		if(col >= 0 && col < 30 && row >= 0 && row < 17 && !GameController.instance.Coin(col, row)){
			tmp.col = col;
			tmp.row = row;
			transform.position = GameController.instance.map.GetTilePosition(col, row) + new Vector3(0.2f, 0.2f, 0);
		}
	}

	/// <summary>
	/// True when this hand stands on the tile.
	/// </summary>
	public bool Coin(int col, int row){
		TileMapPosition tmp = GetComponent<TileMapPosition>();
		return tmp.col == col && tmp.row == row;
	}
}
