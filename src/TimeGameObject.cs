/*
 * Keeps the first instance alive across scene loads; later copies never replace it.
 */
using UnityEngine;

public class TimeGameObject : MonoBehaviour 
{
	static public TimeGameObject instance;
	
	void Awake()
	{
		if (instance==null)
		{
			instance = this;
			
			DontDestroyOnLoad(transform.gameObject);
		}
		
	}
	
}
