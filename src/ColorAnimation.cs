/*
 * Fades every child tk2dSprite from transparent to opaque, starting one second after Start. Alpha
 * begins at 0 and grows by 0.008 per frame.
 */
using UnityEngine;
using System.Collections;

public class ColorAnimation : MonoBehaviour {

   	tk2dSprite[] sprites;
	float alpha;

	bool start;
	void Start () {
		sprites = GetComponentsInChildren<tk2dSprite>();

		for(int i = 0; i < sprites.Length; i++){
			sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, alpha);
		}
		StartCoroutine(DoCo());
	}
	
	IEnumerator DoCo(){
		yield return new WaitForSeconds(1);
		start = true;
	}
	
	void Update () {
		if(start){
			if(alpha < 1){
				for(int i = 0; i < sprites.Length; i++){
					// Alpha is applied before it grows, so what is shown lags one step behind.
					sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, alpha);
				}
				alpha += 0.008f;
			}
			// Past 0.95 it snaps to 1, about 119 frames after the fade begins.
			if(alpha > 0.95f){
				alpha = 1;
				for(int i = 0; i < sprites.Length; i++){
					sprites[i].color = new Color(sprites[i].color.r, sprites[i].color.g, sprites[i].color.b, alpha);
				}
			}
		}
	}
}
