/*
 * Fades in from black by drawing a stretched one-pixel texture on each OnGUI call. Alpha falls by
 * 0.01 per call, and the object destroys itself once alpha drops below zero.
 */
using UnityEngine;

public class FeadOut : MonoBehaviour {

	Texture2D texture;

	bool ClickFlag;
	bool fading = true;
	float alpha = 1;

	void Awake(){
		texture = new Texture2D (1, 1);
	}

	void OnGUI(){

		texture.SetPixel(0, 0, new Color(0, 0, 0,alpha));
		texture.Apply();
		GUI.DrawTexture (new Rect(0, 0, Screen.width,Screen.height) , texture);	

		if(fading)
		{
			alpha -= 0.01f;
			if (alpha < 0) {
				Destroy(texture);
				Destroy(this.gameObject);
			}
		}

	}

	void OnApplicationQuit() {
		Destroy(texture);
	}

}
