/*
 * Keeps a tree sprite hidden and unanimated until either of the two GameController hands stands on
 * this tree's column and row, then shows and animates it.
 */
using UnityEngine;

public class TreeAnimation : MonoBehaviour {
	public int col;
	public int row;
	private TileMapPosition leftHand;
	private TileMapPosition rightHand;
	void Start () {
		leftHand = GameController.instance.hands [0].GetComponent<TileMapPosition> ();
		rightHand = GameController.instance.hands [1].GetComponent<TileMapPosition> ();
		GetComponent<MeshRenderer> ().enabled = false;
		GetComponent<tk2dSpriteAnimator> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Once shown it stays shown; nothing here hides it again.
		if (leftHand.col == col && leftHand.row == row||rightHand.col == col && rightHand.row == row) {
			GetComponent<MeshRenderer> ().enabled = true;
			GetComponent<tk2dSpriteAnimator> ().enabled = true;
		}
	}
}
