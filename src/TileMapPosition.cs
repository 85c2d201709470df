/*
 * Snaps this object onto the GameController tile map at start, storing its tile column and row and
 * offsetting it 0.2 units right and up.
 */
using UnityEngine;

public class TileMapPosition : MonoBehaviour {
	private tk2dTileMap map;
	public int col;
	public int row;
	public TargetType targrtType;
	void Start () {
		map = GameController.instance.map;
		map.GetTileAtPosition (transform.position, out col, out row);
		transform.position = map.GetTilePosition (col, row) + new Vector3 (0.2f, 0.2f, 0);
	}
}
