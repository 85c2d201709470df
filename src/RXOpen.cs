/*
 * Points its tk2dButton at the parent object, sending the message "Open".
 */
using UnityEngine;

public class RXOpen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<tk2dButton>().targetObject=transform.parent.gameObject;
		GetComponent<tk2dButton>().messageName="Open";
	}
}
