using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;

/// <summary>
/// Downloads a fresh ad config for the next start, the recommended apps' images and the data version.
/// A failed download prints why and leaves the old files as they are.
/// </summary>
public class MoreGame : MonoBehaviour {

	public void GetJson(string url, string txturl, string imageurl){
		StartCoroutine(Download(url, txturl, imageurl));
	}

	IEnumerator Download(string url, string txturl, string imageurl){
		WWW www = new WWW(url);
		yield return www;
		if(www.error != null){
			Debug.Log("config download failed: " + www.error);
			yield break;
		}
		JsonData data = JsonMapper.ToObject(www.text);
		File.WriteAllText(txturl, www.text);
		for(int i = 0; i < data["data"]["recommand"].Count; i++){
			WWW image = new WWW(data["data"]["recommand"][i]["image_url"].ToString());
			yield return image;
			if(image.error != null){
				Debug.Log("image download failed: " + image.error);
			}else{
				File.WriteAllBytes(imageurl + data["data"]["recommand"][i]["t_id"].ToString() + ".png", image.bytes);
			}
		}
		PlayerPrefs.SetInt("RX_data_version", int.Parse(data["data"]["adset"][0]["data_version"].ToString()));
	}
}
