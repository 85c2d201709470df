using UnityEngine;

/// <summary>
/// Sits on each more-games entry (index into RXMoreJson.moreList) and on the screen's back button.
/// </summary>
public class RXMoreItem : MonoBehaviour {
	public int index;

	void Open(){
		Application.OpenURL(RXMoreJson.moreList[index].Download_url);
	}

	void Back(){
		Application.LoadLevel(RXMoreJson.backSenceName);
	}
}
