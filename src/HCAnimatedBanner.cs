using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// アニメーション広告を表示する
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.RawImage))]
public class HCAnimatedBanner : MonoBehaviour {

	public class AnimBannerData{
		public string textureIdName;
		public string textureUrl;
		public int textureWidth;
		public int textureHeight;
		
		public int spriteWidth;
	    public int spriteHeight;
		public int spriteCount;

		public double animWaitTime;
		
		public string transitionUrlAndroid;
		public string transitionUrlIOS;

		public double waitForNextAnimSec;
	}
	
	[SerializeField] [Header("【データリソースアドレス】")]
	string jsonLink = string.Empty;

	[SerializeField] [Header("【遷移先の初期値】")]
	string defaultTLinkAndroid = "https://play.google.com/store/apps/developer?id=Example+Studio";

	[SerializeField]
	string defaultTLinkIOS = "https://itunes.apple.com/jp/developer/example-studio/id000000000";

	public string transitionLink{
		get{
			if(string.IsNullOrEmpty(_transitionLink)){
#if UNITY_IOS
				_transitionLink = defaultTLinkIOS;
#else
				_transitionLink = defaultTLinkAndroid;
#endif
			}
			return _transitionLink;
		}
		private set{ _transitionLink = value;} 
	}

	List<AnimBannerData> bannerDataList;
	string textureIdName;
	string textureUrl;
	string _transitionLink;
	string texturePath;
	double waitForNextAnimSec;

	IEnumerator jCoroutine;
	IEnumerator lCoroutine;

	const string HCAwakeCount = "HCAwakeCount";
	const string HCCurrentIndex = "HCCurrentIndex";

	/// <summary>
	/// The image stays clear until the first texture is applied, so no blank frame shows.
	/// </summary>
	void Awake(){
		GetComponent<UnityEngine.UI.RawImage>().color = Color.clear;
		jCoroutine = LoadJsonData();
		lCoroutine = LoadTexture();
	}

	/// <summary>
	/// The first enable fetches the list; later enables go straight to texture loading, afresh.
	/// </summary>
	void OnEnable(){
		if(bannerDataList == null){
			StartCoroutine( jCoroutine );}
		else{
			lCoroutine = LoadTexture();
			StartCoroutine( lCoroutine );}
	}

	void OnDisable(){
		// Stops the same coroutine OnEnable started, depending on whether the list has loaded.
		if(bannerDataList == null){
			StopCoroutine( jCoroutine );}
		else{
			StopCoroutine( lCoroutine );}
	}

	/// <summary>
	/// If the request fails or the JSON does not parse into a list, the banner stays hidden.
	/// </summary>
	IEnumerator LoadJsonData(){

		using(UnityEngine.WWW www = new UnityEngine.WWW(jsonLink) ){
			yield return www;

			if(www.error == null){
				bannerDataList = JsonMapper.ToObject<AnimBannerData[]>( www.text ).ToList();
			}
		}

		if(bannerDataList == null){yield break;}

		StartCoroutine( lCoroutine );
		yield break;
	}

	/// <summary>
	/// Shows the banner at the stored index, then moves to the next one after waitForNextAnimSec
	/// and saves that index so it carries over between runs.
	/// </summary>
	IEnumerator LoadTexture(){

		int index = PlayerPrefs.GetInt(HCCurrentIndex, 0);

		// A saved index can be out of range if the list got shorter, so it wraps to 0.
		if(index >= bannerDataList.Count){index = 0;}

		textureIdName = bannerDataList[index].textureIdName;
		textureUrl = bannerDataList[index].textureUrl;

		// The file name comes from the downloaded data, so the path is checked to stay inside
		// persistentDataPath before any file is read or written.
		texturePath = Application.persistentDataPath + "/" + textureIdName;

		if(!IsInsideFolder(Application.persistentDataPath, texturePath)){yield break;}

		var textureWidth = bannerDataList[index].textureWidth;
		var textureHeight = bannerDataList[index].textureHeight;

		var texture = new Texture2D(textureWidth, textureHeight);

		// An image already on disk is reused and only fetched when missing and the device is
		// online.
		if(File.Exists(texturePath)){

		}else if(Application.internetReachability != NetworkReachability.NotReachable){

			using(UnityEngine.WWW www = new UnityEngine.WWW(textureUrl) ){
				yield return www;

				if(www.error == null){
					File.WriteAllBytes(texturePath, www.bytes);
				}
			}
		}

		yield return new WaitForSeconds(.2f);

		// If the download failed and nothing was cached, the coroutine ends and the banner shows
		// nothing more.
		if(!File.Exists(texturePath)){yield break;}

		var imageBytes = File.ReadAllBytes(texturePath);

		var tex2D = new Texture2D(textureWidth, textureHeight);
		if(tex2D.LoadImage(imageBytes)){
			Destroy(texture);
			texture = tex2D;}else{yield break;}

		ApplyTexture(texture);
		// The link of this device's platform is applied; until it is set, the platform's default
		// store link is returned.
#if UNITY_IOS
		transitionLink = bannerDataList[index].transitionUrlIOS;
#else
		transitionLink = bannerDataList[index].transitionUrlAndroid;
#endif
		IEnumerator animation = AnimateBanner(index);
		StartCoroutine(animation);

		waitForNextAnimSec = bannerDataList[index].waitForNextAnimSec;

		yield return new WaitForSeconds((float)waitForNextAnimSec);
		StopCoroutine(animation);

		if(++index >= bannerDataList.Count){index = 0;}
		PlayerPrefs.SetInt(HCCurrentIndex, index);

		// With a single banner there is no rotation and its animation keeps running.
		if(bannerDataList.Count >= 2){StartCoroutine( LoadTexture() );}
	}

	/// <summary>
	/// Cuts the sheet into a grid of frames, read left to right from the top row. Example: a
	/// 512x256 sheet with 128x128 frames gives 4 across and 2 down.
	/// </summary>
	IEnumerator AnimateBanner(int index){

		int textureWidth = bannerDataList[index].textureWidth;
		int textureHeight = bannerDataList[index].textureHeight;
		int spriteWidth = bannerDataList[index].spriteWidth;
	    int spriteHeight = bannerDataList[index].spriteHeight;
		int horCount = Mathf.FloorToInt( textureWidth / spriteWidth );
		int verCount = Mathf.FloorToInt( textureHeight / spriteHeight );
		int spriteCount = bannerDataList[index].spriteCount;

		Rect[] spriteRects = new Rect[bannerDataList[index].spriteCount];

		for(int y = 0; y < verCount; y++){
			for(int x = 0; x < horCount; x++){

				if(x + horCount * y > spriteCount -1){break;}

				// Texture coordinates start at the bottom, so row y begins at textureHeight minus
				// (y+1) frame heights.
				spriteRects[x + horCount * y] = new Rect(x * spriteWidth, textureHeight - (y + 1) * spriteHeight, spriteWidth, spriteHeight);
			}
		}

		// Converts pixel rects to 0..1 UV fractions, e.g. x 128 on a 512 sheet becomes 0.25.
		var uvRects = spriteRects.Select (s => new Rect( s.x / textureWidth, s.y / textureHeight, s.width / textureWidth, s.height / textureHeight)).ToArray();

		var rImage = this.GetComponent<UnityEngine.UI.RawImage>();

		int rIndex = 0;
		float wait = (float)bannerDataList[index].animWaitTime;

		while(true){

			rImage.uvRect = uvRects[rIndex];

			// Loops frames forever at animWaitTime seconds each.
			if(++rIndex > spriteRects.Length -1){
				rIndex = 0;
			}

			yield return new WaitForSeconds(wait);
		}
	}


	static bool IsInsideFolder(string baseDir, string path){
		// The trailing separator makes a sibling folder that shares the same prefix fail the
		// StartsWith test.
		string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
		string fullPath = Path.GetFullPath(path);
		return fullPath.StartsWith(fullBase, System.StringComparison.Ordinal);
	}

	void ApplyTexture(Texture2D texture){
		var rIm = this.GetComponent<UnityEngine.UI.RawImage>();
		if( rIm.color.a == 0f){rIm.color = Color.white;}
		
		if(rIm){
			// The previous banner's texture is freed as the next one replaces it.
			if(rIm.texture){Destroy(rIm.texture);}
			rIm.texture = texture;
		}else{return;}
	}

	/// <summary>
	/// Opens the link only while a network is available.
	/// </summary>
	public void OpenTransitionURL(){
		if(Application.internetReachability != NetworkReachability.NotReachable){
			Application.OpenURL(transitionLink);
		}
	}

	void OnDestroy(){
		Resources.UnloadUnusedAssets();
	}
}
