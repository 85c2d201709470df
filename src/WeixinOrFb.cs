using UnityEngine;

public class WeixinOrFb : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Registers this object with RXShare when the scene starts.
		RXShare.ShareController (gameObject, 1, 16);
	}
	
}
