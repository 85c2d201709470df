using UnityEngine;

public class AdmobGameObject : MonoBehaviour 
{
	static public AdmobGameObject instance;
	
	/// <summary>
	/// Keeps the first Admob object across scene loads.
	/// </summary>
	void Awake()
	{
		if (instance==null)
		{
			instance = this;
			
			DontDestroyOnLoad(transform.gameObject);
		}
	}
}
