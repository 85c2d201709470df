using UnityEngine;

public class TeachingScripts : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Reached by message name. It slides back only in the Normal state.
	/// </summary>
	private void Move()
	{
		if(GameController.instance.gameState == GameState.Normal)
		{
			iTween.MoveTo (gameObject, Vector3.zero, 1.6f);
		}
	}
	
	void OnMouseDown()
	{
		// Slides up to (0,7,0) on any press, whatever the game state.
		iTween.MoveTo (gameObject, new Vector3 (0, 7, 0), 1.6f);
	}
}
