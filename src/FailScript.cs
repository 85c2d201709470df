/*
 * ReStart reloads the current level, e.g. Globel.now 3 loads "guanka3".
 */
using UnityEngine;

public class FailScript : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}
	
	void ReStart(){
		Application.LoadLevel("guanka" + Globel.now);
	}
}
