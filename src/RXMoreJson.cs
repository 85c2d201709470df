/*
 * Parses a cached JSON config from persistent storage into static lists of recommended apps, ad
 * settings, share texts and locked level numbers, then sets up an Admob object and a MoreGame
 * object that is handed the config URL and file paths. The other methods read that shared state:
 * they show a self-promotion splash, open a more-games scene by orientation, decide whether a
 * level is locked or show a share-to-unlock panel, build share parameters and space out
 * interstitials with a counter. CreateStartAD indexes adsetList[0] without checking its count, so
 * config must be loaded first. Level progress is kept in PlayerPrefs keys prefixed
 * "RX_game_guanka".
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System;
using LitJson;
using cn.sharesdk.unity3d;

public class RXMoreJson
{
	private static string httpurl = "http://ads.example/AdConfig/index.php?itunes_id=";
	/// <summary>
	/// Path of the cached config; LoadJson parses it and also passes it to MoreGame.GetJson.
	/// </summary>
	public static string txturl = Application.persistentDataPath + "//data.txt";
	/// <summary>
	/// Directory prefix for images; CreateStartAD appends a recommendation's T_id plus ".png".
	/// </summary>
	public static string imageurl = Application.persistentDataPath + "//";
	public static string backSenceName;
	/// <summary>
	/// Recommendations are split by app_type: 1 goes here, 2 to overList, 3 to moreList.
	/// </summary>
	public static List<Recommand> startList = new List<Recommand> ();
	public static List<Recommand> overList = new List<Recommand> ();
	public static List<Recommand> moreList = new List<Recommand> ();
	public static List<Adset> adsetList = new List<Adset> ();
	public static List<Shares> sharesList = new List<Shares> ();
	/// <summary>
	/// Filled from adsetList[0].locklevels only while empty, so later parses keep the first result.
	/// </summary>
	public static List<int> locklevelList = new List<int> ();
	/// <summary>
	/// Counts ShowScreenAdmob(false) calls since the last interstitial that was shown.
	/// </summary>
	private static int requestcount = 0;
	public static bool shareSucess = false;
	public static string sharelocksencename = string.Empty;
	/// <summary>
	/// Cleared once the MoreGame object has been requested, so that happens at most once.
	/// </summary>
	public static bool mark = true;
	/// <summary>
	/// Cleared on the first LoadJson call, so every later call does nothing.
	/// </summary>
	public static bool needread = true;
	/// <summary>
	/// Set when the parsed config locks no levels.
	/// </summary>
	public static bool finishgame = false;
	private static Dictionary<string, int> cp;

	/// <summary>
	/// Position in the self-ad cycle used by CreateStartAD.
	/// </summary>
	public static int startadcount = 0;

	public static void LoadJson (string itunes_id)
	{
		if (needread) {
			needread = false;
			RXShare.CreateShareSDK ();
			SaveScreen ();
			string targetUrl = httpurl + itunes_id;
			// Without a cached file the lists keep their current contents and only the download
			// path below runs.
			if(File.Exists(txturl))
			{
				Debug.Log("read self");
				// Fresh lists so parse results replace anything held before.
				startList = new List<Recommand> ();
				overList = new List<Recommand> ();
				moreList = new List<Recommand> ();
				adsetList = new List<Adset> ();
				sharesList = new List<Shares> ();
				StreamReader sr = File.OpenText(txturl);
				string jsonFromFile = sr.ReadToEnd();
				sr.Close();
				sr.Dispose();
				JsonData data=JsonMapper.ToObject(jsonFromFile);
				// A missing key or a non-numeric t_id, app_type or app_order makes this parse
				// throw.
				for (int i = 0;i<data["data"]["recommand"].Count;i++){
					Recommand rand=new Recommand ();
					rand.T_id=int.Parse(data["data"]["recommand"][i]["t_id"].ToString());
					rand.Download_url=data["data"]["recommand"][i]["download_url"].ToString();
					rand.Image_url=data["data"]["recommand"][i]["image_url"].ToString();
					rand.App_name=data["data"]["recommand"][i]["app_name"].ToString();
					rand.App_type=int.Parse(data["data"]["recommand"][i]["app_type"].ToString());
					rand.App_order=int.Parse(data["data"]["recommand"][i]["app_order"].ToString());
					rand.Itunes_id=data["data"]["recommand"][i]["itunes_id"].ToString();
					// Entries with any app_type other than 1, 2 or 3 are dropped.
					switch (rand.App_type)
					{
					case 1:
						startList.Add(rand);
						break;
					case 2:
						overList.Add(rand);
						break;
					case 3:
						moreList.Add(rand);
						break;
					default:
						break;
					}
				}
				for(int i =0;i<data["data"]["adset"].Count;i++){
					Adset adset=new Adset();
					adset.t_id=data["data"]["adset"][i]["t_id"].ToString();
					adset.screen_show_admob=data["data"]["adset"][i]["screen_show_admob"].ToString();
					adset.banner_show_admob=data["data"]["adset"][i]["banner_show_admob"].ToString();
					adset.screen_admob_ad=data["data"]["adset"][i]["screen_admob_ad"].ToString();
					adset.banner_admob_ad=data["data"]["adset"][i]["banner_admob_ad"].ToString();
					adset.banner_show_top=data["data"]["adset"][i]["banner_show_top"].ToString();
					adset.screen_ad_inter=data["data"]["adset"][i]["screen_ad_inter"].ToString();
					adset.game_ad_duration=data["data"]["adset"][i]["game_ad_duration"].ToString();
					adset.itunes_id=data["data"]["adset"][i]["itunes_id"].ToString();
					adset.app_name=data["data"]["adset"][i]["app_name"].ToString();
					adset.recommand_app_version=data["data"]["adset"][i]["recommand_app_version"].ToString();
					adset.more_ui_type=data["data"]["adset"][i]["more_ui_type"].ToString();
					adset.locklevels=data["data"]["adset"][i]["locklevels"].ToString();
					adset.totalLevel=data["data"]["adset"][i]["totalLevel"].ToString();
					adset.share_can_unlock_level=data["data"]["adset"][i]["share_can_unlock_level"].ToString();
					adset.is_landscape=data["data"]["adset"][i]["is_landscape"].ToString();
					adset.data_version=data["data"]["adset"][i]["data_version"].ToString();
					adset.self_ad_inter=data["data"]["adset"][i]["self_ad_inter"].ToString();
					adsetList.Add(adset);
				}
				if(locklevelList.Count==0){
					// Only the first adset is used. "3-5-8" gives [3, 5, 8]; an empty string
					// splits into one empty piece, which the check below skips.
					string[] temp = adsetList[0].locklevels.Split('-');
					for(int i=0;i<temp.Length;i++){
						if(adsetList[0].locklevels!=string.Empty){
							locklevelList.Add(int.Parse(temp[i]));
						}
					}
				}
				Debug.Log (locklevelList.Count);
				if(locklevelList.Count==0){
					finishgame=true;
				}
				for(int i =0;i<data["data"]["shares"].Count;i++){
					Shares shares=new Shares();
					shares.B_id=data["data"]["shares"][i]["b_id"].ToString();
					shares.Title=data["data"]["shares"][i]["title"].ToString();
					shares.Des=data["data"]["shares"][i]["des"].ToString();
					shares.Content=data["data"]["shares"][i]["content"].ToString();
					shares.Addree=data["data"]["shares"][i]["addree"].ToString();
					shares.Show_icon=data["data"]["shares"][i]["show_icon"].ToString();
					shares.Is_china=data["data"]["shares"][i]["is_china"].ToString();
					shares.Is_level=data["data"]["shares"][i]["is_level"].ToString();
					shares.Share_chapter=data["data"]["shares"][i]["share_chapter"].ToString();
					shares.Share_level=data["data"]["shares"][i]["share_level"].ToString();
					shares.Itunes_id=data["data"]["shares"][i]["itunes_id"].ToString();
					sharesList.Add(shares);
				}

				// Created only once; each ad kind is requested only when its flag is the string
				// "1".
				if(GameObject.Find("Admob")==null){
					GameObject go=new GameObject();
					go.name="Admob";
					go.AddComponent<GoogleMobileAdsDemoScript>();
					go.AddComponent<AdmobGameObject>();
					if(adsetList[0].screen_show_admob=="1"){
						go.GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial(adsetList[0].screen_admob_ad);
					}
					if(adsetList[0].banner_show_admob=="1"){
						go.GetComponent<GoogleMobileAdsDemoScript>().RequestBanner(adsetList[0].banner_admob_ad,adsetList[0].banner_show_top);
					}
				}
			}
			if(mark)
			{
				Debug.Log("inter");
				mark = false;
				if (GameObject.Find("MoreGame") == null)
				{
					GameObject go = new GameObject();
					go.name = "MoreGame";
					// targetUrl is httpurl with the itunes_id appended.
					go.AddComponent<MoreGame>().GetJson(targetUrl,txturl,imageurl);
					go.AddComponent<TimeGameObject>();
				}
			}
		}
	}

	public static void CreateStartAD(){
		// Shows the splash on every self_ad_inter-th call. With "3": count 0 shows and becomes 1,
		// then 1 and 2 skip, then 3 resets to 0 and shows, so calls 1, 4, 7 show.
		if (startList.Count != 0 && PlayerPrefs.HasKey ("RX_data_version")) {
			if(startadcount>=int.Parse(adsetList[0].self_ad_inter)){
				startadcount=0;
			}
			if(startadcount==0){
				// Places the splash 2 units along z from the camera.
				Vector3 position = tk2dCamera.Instance.GetComponent<Camera> ().transform.position + new Vector3 (0, 0, 2);
				GameObject go = Resources.Load ("MoreGame/StartAD") as GameObject;
				string url = imageurl + startList [0].T_id + ".png";
				// The image file is named after the first start recommendation's T_id.
				Texture2D temp = LoadImage (910, 512, url);
				Sprite sp = Sprite.Create(temp,new Rect(0,0,temp.width,temp.height),new Vector2(0.5f,0.5f));
				go.GetComponent<SpriteRenderer> ().sprite = sp;
				// Last sorting layer with order 100 so the splash draws over the scene.
				go.GetComponent<SpriteRenderer> ().sortingLayerName = SortingLayer.layers [SortingLayer.layers.Length - 1].name;
				go.GetComponent<SpriteRenderer> ().sortingOrder = 100;
				// Scales the sprite to a 910 by 512 footprint whatever the image size; a 455 by
				// 256 image gets scale (2, 2, 1).
				go.transform.localScale = new Vector3 (910f / temp.width, 512f / temp.height, 1);
				// The clone is named "StartAD(Clone)", which ADOther looks up next.
				MonoBehaviour.Instantiate (go, position, Quaternion.identity);
				ADOther();
			}
			startadcount++;
		}
	}
	private static void ADOther(){
		GameObject go = GameObject.Find ("StartAD(Clone)");
		if (go != null) {
			// The first two children get order 101 so they draw above the splash.
			go.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName=SortingLayer.layers[SortingLayer.layers.Length-1].name;
			go.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName=SortingLayer.layers[SortingLayer.layers.Length-1].name;
			go.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder=101;
			go.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder=101;
		}
	}
	public static Texture2D LoadImage(int width,int  height,string url)
	{
		// Reads the whole file into memory; a missing file throws here.
		FileStream fs = new FileStream (url, FileMode.Open);
		byte[] b = new byte[fs.Length];
		fs.Read (b, 0, int.Parse (fs.Length.ToString ()));
		fs.Close ();
		fs.Dispose ();
		// The size given here is replaced by the file's own size once LoadImage decodes it.
		Texture2D tex = new Texture2D (width, height);
		tex.LoadImage (b);
		return tex;
	}
	public static void OnClickMoreGame(string backsencename)
	{
		// No config, or an empty is_landscape, leaves the current scene and backSenceName untouched.
		if (adsetList.Count == 0 || adsetList [0].is_landscape == string.Empty) {
			return;
		}
		backSenceName = backsencename;
		// "0" opens Moregame0 and "1" opens Moregame1; any other value loads nothing, though
		// backSenceName is already set.
		switch (adsetList[0].is_landscape)
		{
		case "0":
			Application.LoadLevel("Moregame0");
			break;
		case "1":
			Application.LoadLevel("Moregame1");
			break;
		default:
			break;
		}
	}

	public static bool IsLock(int levelCount){
		// Level 1 is never locked.
		if(levelCount==1){
			return false;
		}
		// With an empty lock list no level is locked, as finishgame and OnClickLevel treat it.
		if(locklevelList.Count==0){
			return false;
		}
		// FinishLevel writes this key, which unlocks a level regardless of the lock list.
		if(PlayerPrefs.HasKey("RX_game_guanka"+levelCount)){
			return false;
		}
		else{
			if(locklevelList.Contains(levelCount)){
				return true;
			}
		}
		return false;
	}
	public static Hashtable ShareContent(int is_china,int is_level,PlatformType ptype){
		if(sharesList.Count!=0){
			for(int i=0;i<sharesList.Count;i++){
				// Returns the first entry whose flags match, compared as strings.
				if(sharesList[i].Is_china==is_china.ToString() && sharesList[i].Is_level==is_level.ToString()){
					Hashtable ht = new Hashtable();
					ht["content"] = sharesList[i].Content;
					// Captures a screenshot only if none exists yet; the image path points at it
					// either way.
					if(!File.Exists(Application.persistentDataPath+"/screen.png")){
						Application.CaptureScreenshot ("screen.png");
					}
					ht["image"] = Application.persistentDataPath+"/screen.png";
					ht["text"] = sharesList[i].Des;
					ht["title"] = sharesList[i].Title;
					ht["description"] = sharesList[i].Des;
					ht["url"] = sharesList[i].Addree;
					// Only WeChatMoments gets type "4"; every other platform gets "0".
					if (ptype == PlatformType.SinaWeibo) 
					{
						ht["type"] = "0"; 
					} 
					else if (ptype == PlatformType.WeChatMoments) 
					{
						ht["type"] = "4"; 
					}
					else if (ptype == PlatformType.Facebook){
						ht["type"] = "0"; 
					}
					else if (ptype == PlatformType.Twitter){
						ht["type"] = "0"; 
					}
					else{
						ht["type"] = "0"; 
					}
					return ht;
				}
			}
		}
		// Fallback used when no share entry matches or the list is empty.
		Hashtable htelse = new Hashtable();
		htelse["content"] = "Like it";
		if(!File.Exists(Application.persistentDataPath+"/screen.png")){
			Application.CaptureScreenshot ("screen.png");
		}
		htelse["image"] = Application.persistentDataPath+"/screen.png";
		htelse["text"] = "I like it!";
		htelse["title"] = "New Game";
		htelse["description"] = "New Game";
		htelse["url"] = "http://ads.example";
		htelse["type"] = "0"; 
		return htelse;
	}
	public static void OnClickLevel(int levelCount,string senceName)
	{
		// Unlike IsLock, level 1 is locked here if it is in the list. Chinese system languages get
		// the UIC panel, others the UIO one.
		if (!PlayerPrefs.HasKey ("RX_game_guanka" + levelCount) &&locklevelList.Contains(levelCount)) {
			if(Application.systemLanguage==SystemLanguage.Chinese || Application.systemLanguage==SystemLanguage.ChineseSimplified){
				Vector3 position = tk2dCamera.Instance.GetComponent<Camera> ().transform.position + new Vector3 (0, 0, 2);
				GameObject go = Resources.Load ("MoreGame/ShareLockLevelUIC") as GameObject;
				// Sorting is set on the loaded prefab before Instantiate so the clone carries it,
				// order 102 on the panel.
				go.GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName=SortingLayer.layers [SortingLayer.layers.Length - 1].name;
				go.GetComponent<tk2dSprite>().SortingOrder=102;
				UIOther(go);
				MonoBehaviour.Instantiate (go, position, Quaternion.identity);
				// Remembered so the locked scene can be opened later after sharing.
				sharelocksencename = senceName;
			}
			else{
				Vector3 position = tk2dCamera.Instance.GetComponent<Camera> ().transform.position + new Vector3 (0, 0, 2);
				GameObject go = Resources.Load ("MoreGame/ShareLockLevelUIO") as GameObject;
				go.GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName=SortingLayer.layers [SortingLayer.layers.Length - 1].name;
				go.GetComponent<tk2dSprite>().SortingOrder=102;
				UIOther(go);
				MonoBehaviour.Instantiate (go, position, Quaternion.identity);
				sharelocksencename = senceName;
			}

		} else {
			// Unlocked or unlisted levels load straight away.
			Application.LoadLevel (senceName);
		}

	}
	private static void UIOther(GameObject go){
		// Children 0 to 2 get order 103 so they draw above the panel's 102.
		go.transform.GetChild(0).GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName=SortingLayer.layers [SortingLayer.layers.Length - 1].name;
		go.transform.GetChild(1).GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName=SortingLayer.layers [SortingLayer.layers.Length - 1].name;
		go.transform.GetChild(2).GetComponent<tk2dSprite>().GetComponent<Renderer>().sortingLayerName=SortingLayer.layers [SortingLayer.layers.Length - 1].name;
		go.transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder=103;
		go.transform.GetChild(1).GetComponent<tk2dSprite>().SortingOrder=103;
		go.transform.GetChild(2).GetComponent<tk2dSprite>().SortingOrder=103;
	}
	public static void FinishLevel(int levelCount){
		// Refreshes screen.png so a later share uses a current image.
		SaveScreen ();
		// Marks this level and the next as unlocked; levelCount 4 writes RX_game_guanka4 = 4 and
		// RX_game_guanka5 = 5.
		PlayerPrefs.SetInt("RX_game_guanka"+levelCount,levelCount);
		PlayerPrefs.SetInt("RX_game_guanka"+(levelCount+1),levelCount+1);
		PlayerPrefs.Save ();
	}
	public static void ShowBannerAdmob(bool show){
		// Shows the banner only when asked, config is loaded and the banner flag is "1".
		if(show&&adsetList.Count!=0 && adsetList[0].banner_show_admob=="1"){
			GameObject go = GameObject.Find("Admob");
			if(go!=null){
				go.GetComponent<GoogleMobileAdsDemoScript>().ShowBanner();
			}
		}
	}
	public static void ShowScreenAdmob(bool show){
		if(adsetList.Count==0){
			return;
		}
		// Only "0" disables interstitials here; any other value lets them through.
		if (adsetList[0].screen_show_admob == "0") {
			return;
		}
		GameObject go = GameObject.Find ("Admob");
		if (go == null) {
			return;
		}
		// show forces an attempt; otherwise the counter decides. The counter resets only when
		// ShowInterstitial returns true.
		if (show) {
			if (go.GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ()) {
				requestcount = 0;
			}
		} else {
			requestcount++;
			Debug.Log(requestcount);
			Debug.Log(int.Parse(adsetList[0].screen_ad_inter));
			// With screen_ad_inter "3", the third call without show tries the ad, and each later
			// call retries until one succeeds.
			if(int.Parse(adsetList[0].screen_ad_inter)<=requestcount){
				Debug.Log(requestcount);
				if (go.GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ()) {
					requestcount = 0;
				}
			}
		}
	}
	public static void SaveScreen(){
		// Captures to "screen.png", the file ShareContent uses as the share image.
		Application.CaptureScreenshot ("screen.png");
	}
}
