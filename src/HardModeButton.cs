/*
 * Fades the screen to black and then loads scene LoadNum. Either button method sets ClickFlag, and
 * from then on each OnGUI call raises the overlay's alpha by 0.005, so alpha passes 1 after about
 * 200 calls and the level loads.
 */
using UnityEngine;

public class HardModeButton : MonoBehaviour {

	Texture2D texture;

	[SerializeField]
	private int LoadNum;
	
	private float alpha = 0;
	
	public bool ClickFlag;

	void Awake(){
		texture = new Texture2D (1, 1);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		
		texture.SetPixel(0, 0, new Color(0, 0, 0,alpha));
		texture.Apply();
		GUI.DrawTexture (new Rect(0, 0, Screen.width,Screen.height) , texture);	
		
		if(ClickFlag)
		{
			alpha += 0.005f;
			if (alpha > 1) {
				Application.LoadLevel(LoadNum);
			}
		}		
		
	}
	
	void OnApplicationQuit() {
		Destroy(texture);
	}
	
	public void LoadGameScene(){
		ClickFlag = true;
	}

	public void LoadNormalGameScene(){
		ClickFlag = true;
	}
}
