/*
 * Holds the central level state. It loads the collision grid from a JSON map and answers occupancy
 * queries for the movers. It also decides win or loss. A result starts delayed coroutines that
 * show the result UI, and the button handlers reload scenes by name using Globel.now. Awake sets
 * the static instance that other scripts call.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class GameController : MonoBehaviour {

	public tk2dTileMap map;
	public GameObject[] hands;
	public TileMapPosition[] taoxin;
	public TileMapPosition[] targetGameObjects;

	public GameState gameState = GameState.End;

	public TextAsset mapJson;

	public static GameController instance = null;

	public GameObject victoryUI;
	public GameObject failedUI;
	public GameObject ui;
	public AudioClip[] clips;
	AudioSource audios;
	GameObject ef_taoxin;
	/// <summary>
	/// Indexed [col,row] over a 30 by 17 grid; row 0 is the bottom.
	/// </summary>
	int[,] datas = new int[30,17];

	public static bool stopbgm;
	
	public GameObject weixin;
	public GameObject weibo;

	void Awake () {
		instance = this;
		gameState = GameState.End;
		ReadJson();
		audios = GetComponent<AudioSource>();
		ef_taoxin = Resources.Load("Prefabs/shengli") as GameObject;
		stopbgm = false;
		
		RXShare.ShareController(weixin, weibo, 1, 16);
	}
	void ReadJson(){
		// Reads layers[0].data one row at a time from the top. Entry j goes to col j%30, row 16 -
		// j/30; e.g. j 31 lands at col 1, row 15. The array needs at least 510 entries.
		JsonData data = JsonMapper.ToObject(mapJson.ToString());
		JsonData tiles = data["layers"][0]["data"];
		int j = 0;
		for(int i = 16; i >= 0; i--){

			for(int t = 0; t < 30; t++){
				datas[t,i] = int.Parse(tiles[j].ToString());
				j++;
			}

		}
		
	}

	public bool GetTarget(int col, int row, out GameObject target){
		if(targetGameObjects.Length > 0){
			for(int i = 0; i < targetGameObjects.Length; i++){
				if(targetGameObjects[i].col == col && targetGameObjects[i].row == row){
					target = targetGameObjects[i].gameObject;
					return true;
				}
			}
		}
		target = null;
		return false;
	}
	
	bool CoinZuDangCeng(int col, int row){
		// Cells outside the grid count as empty here; only nonzero tiles block.
		if(col >= 0 && col < 30 && row >= 0 && row < 17 && datas [col, row] != 0){
			return true;
		}
		else return false;	
	}
	
	bool CoinTarget(int col, int row){
		for(int i = 0 ; i < targetGameObjects.Length; i++){
			if(targetGameObjects[i].col == col && targetGameObjects[i].row == row){
				return true;
			}
		}
		return false;
	}
	public bool coinDici(int col, int row){
		for(int i = 0 ; i < targetGameObjects.Length; i++){
			if(targetGameObjects[i].targrtType == TargetType.Dici && targetGameObjects[i].col == col && targetGameObjects[i].row == row){
				return true;
			}
		}
		return false;
	}
	bool CoinHands(int col, int row){
		for(int i = 0; i < hands.Length; i++){
			if(hands[i].GetComponent<TileMapPosition>().col == col && hands[i].GetComponent<TileMapPosition>().row == row)
				return true;
		}
		return false;
	}

	public TileMapPosition GetTarget(int col, int row){
		for(int i = 0 ; i < targetGameObjects.Length; i++){
			if(targetGameObjects[i].GetComponent<TileMapPosition>().col == col && targetGameObjects[i].GetComponent<TileMapPosition>().row == row){
				return targetGameObjects[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// A cell counts as occupied if any of these holds: either of the first two hands'
	/// MoveController reports it, a target or hand stands there, or the grid tile blocks. hands
	/// must hold at least two entries.
	/// </summary>
	public bool Coin(int col, int row){
		if(hands[0].GetComponent<MoveController>().Coin(col, row) || hands[1].GetComponent<MoveController>().Coin(col, row)
		   || CoinTarget(col, row) || CoinHands(col, row) || CoinZuDangCeng(col,row)){
			return true;
		}
		else return false;
	}
	public void PlayQipao(){
		if(Globel.openMusic)
			audios.PlayOneShot(clips[0]);
	}
	/// <summary>
	/// Passing true forces a loss. Passing false loses only if a Taoxin has fallen below row 0.
	/// Either way, the victory check still follows.
	/// </summary>
	public void GameWinOrOver(bool failed){
		if(failed){
			if(Globel.openMusic)
				audios.PlayOneShot(clips[2]);
			gameState = GameState.End;
			StartCoroutine(Failed());
			stopbgm = true;
		}else{
			if(taoxin[0].row < 0 || taoxin[1].row < 0){
				if(Globel.openMusic)
					audios.PlayOneShot(clips[2]);
				gameState = GameState.End;
				StartCoroutine(Failed());
				stopbgm = true;
			}
		}

		// Victory needs both Taoxin to be supported from below and orthogonally adjacent. The
		// effect spawns at their integer-averaged cell, e.g. cols 4 and 5 give col 4.
		if(Coin(taoxin[0].col, taoxin[0].row - 1) && Coin(taoxin[1].col, taoxin[1].row - 1)){
			if((taoxin[0].col == taoxin[1].col && Mathf.Abs(taoxin[0].row - taoxin[1].row) == 1) || (taoxin[0].row == taoxin[1].row && Mathf.Abs(taoxin[0].col - taoxin[1].col) == 1)){
				StartCoroutine(VicAnimation(map.GetTilePosition((taoxin[0].col + taoxin[1].col)/2, (taoxin[0].row + taoxin[1].row)/2 ) + new Vector3(0.4f, 0.4f,0)));
				StartCoroutine(Victory());
				stopbgm = true;
				gameState = GameState.End;
				if(Globel.openMusic)
					audios.PlayOneShot(clips[1]);
				RXMoreJson.FinishLevel(Globel.now);
			}
		}
	}
	IEnumerator VicAnimation(Vector3 pos){
		// Waits one frame before spawning the effect.
		yield return null;
		Instantiate(ef_taoxin, pos , Quaternion.Euler(new Vector3(-90, 0, 0)));
	}
	IEnumerator Failed(){
		yield return new WaitForSeconds(4);
		failedUI.SetActive(true);
		ui.SetActive(false);
		
		RXMoreJson.ShowScreenAdmob(false);
	} 
	IEnumerator Victory(){
		yield return new WaitForSeconds(4.5f);
		// Winning scene index 0 stores pushGame and returns to the menu; FirstPlay reads that key
		// on later loads.
		if(Application.loadedLevel == 0){
			PlayerPrefs.SetInt("pushGame", 1);
			Application.LoadLevel("mm");
		}else{
		victoryUI.SetActive(true);
		ui.SetActive(false);
		
		RXMoreJson.ShowScreenAdmob(true);
		}
	}
	
	void Next(){
		ButtonSoundController.instance.PlaySound();
		// Advances the shared level index before loading, e.g. 3 becomes 4 and loads "guanka4".
		Globel.now ++;
		Application.LoadLevel("guanka" + Globel.now);
	}
	void ReStart(){
		ButtonSoundController.instance.PlaySound();
		Application.LoadLevel("guanka" + Globel.now);
	}
	
	void BackHome(){
		ButtonSoundController.instance.PlaySound();
		Application.LoadLevel("mm");
	}
	
	void ReStartUI(){
		// Acts only while play is in the Start state.
		if(gameState == GameState.Start){
			ButtonSoundController.instance.PlaySound();
			Application.LoadLevel("guanka" + Globel.now);
			RXMoreJson.ShowScreenAdmob(false);
		}
	}
	
	void More(){
		RXMoreJson.OnClickMoreGame("mm");
	}
	
	void BackHomeUI(){
		if(gameState == GameState.Start){
			ButtonSoundController.instance.PlaySound();
			Application.LoadLevel("mm");
		}
	}
}
