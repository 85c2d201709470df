/*
 * Popup that wires its second child to Close and its third child to Share. Share marks a level
 * share on layer 0, calls WeChat or Facebook depending on country, then destroys the popup.
 */
using UnityEngine;

public class ShareLockLevelUI : MonoBehaviour 
{
	public ShareCountry country;
	// Use this for initialization
	void Start () 
	{
		// Relies on the child order: index 1 is the close button and index 2 is the share button.
		transform.GetChild (1).GetComponent<tk2dButton> ().targetObject = this.gameObject;
		transform.GetChild (1).GetComponent<tk2dButton> ().messageName = "Close";
		transform.GetChild (2).GetComponent<tk2dButton> ().targetObject = this.gameObject;
		transform.GetChild (2).GetComponent<tk2dButton> ().messageName = "Share";
	}
	/// <summary>
	/// 关闭该界面的方法名
	/// </summary>
	public void Close()
	{
		Destroy (this.gameObject);
	}
	/// <summary>
	/// 界面的分享方法名
	/// </summary>
	public void Share()
	{
		if (country == ShareCountry.China) 
		{
			//国内分享微信
			RXShare.is_levels = 1;
			RXShare.layers = 0;
			RXShare.ShareWeiXin ();
			Destroy (this.gameObject);
		} 
		else 
		{
			//国外分享FACEBOOK
			RXShare.is_levels = 1;
			RXShare.layers = 0;
			RXShare.ShareFaceBook ();
			Destroy (this.gameObject);
		}
	}
}
