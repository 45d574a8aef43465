/*
 * Shows a promotional panel built from NGUI widgets, hidden from Awake until its images arrive.
 * Start picks a key for the running platform, then downloads a thumbnail addressed by that key
 * and, only if that succeeds, a fixed text image. OnLoadComplete assigns both textures, applies
 * the colors, shows the panel and starts its position tween. The textures and the loaded flag are
 * static, so later instances skip the downloads and reuse them. If either download fails, the
 * panel stays hidden.
 */
using UnityEngine;
using System.Collections;

public class ElvevoAutopromo : MonoBehaviour {
	public string itunesKEY = string.Empty;
	public string windowPhoneKey = string.Empty;
	public string androidKey = string.Empty;
	public string editorKey = "YOUR_EDITOR_KEY";

	public Color backgroundColor = Color.white;
	public Color textColor = Color.black;
	public bool autoOpen = true;
	public float animationDelay = 1f;
	
	/// <summary>
	/// Static fields are shared by every instance and written only by the download coroutines.
	/// </summary>
	private static Texture2D __thumbTexture;
	private static Texture2D __textTexture = null;
	private static bool __isLoaded;
	private string __key = string.Empty;
	private UIWidget container;
	
	void Awake(){
		
		GetComponent<UIPanel>().alpha = 0;
	}
	void Start () {
		switch (Application.platform) {
		case RuntimePlatform.IPhonePlayer: __key = itunesKEY; break;
		case RuntimePlatform.WP8Player: __key = windowPhoneKey; break;
		// Any platform not listed here, including desktop players, uses androidKey.
		case RuntimePlatform.WindowsEditor: case RuntimePlatform.OSXEditor: __key = editorKey; break;
		default: __key = androidKey; break;
		}
		// This lookup must come before the load calls, because OnLoadComplete reads the
		// TweenPosition from container.
		container = transform.Find("Anchor/autopromoContainer").GetComponent<UIWidget>();
		
		if(!__isLoaded){
			startLoadThumb();
		}else{
			OnLoadComplete();
		}
		UIButton b = transform.Find("Anchor/autopromoContainer/background").GetComponent<UIButton>();
		UIEventListener.Get(b.gameObject).onClick += OnClickAd;
		
	}
	private void OnClickAd(GameObject source){
		Application.OpenURL("https://autopromo.example/advertising/market/"+__key);
	}
	
	private void startLoadThumb(){
		Debug.Log("start load thumb https://autopromo.example/advertising/frame/"+__key);
		WWW www = new WWW("https://autopromo.example/advertising/frame/"+__key);
		StartCoroutine(loadThumb(www));
	}
	IEnumerator loadThumb(WWW www){
		yield return www;
		if (string.IsNullOrEmpty(www.error)){
			Debug.Log("thumb loaded");
			// LoadImageIntoTexture resizes the texture to the downloaded image, so 128x128 is only
			// the starting size.
			__thumbTexture = new Texture2D(128, 128, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(__thumbTexture);
			__thumbTexture.filterMode = FilterMode.Bilinear;
			www.Dispose();
			startLoadText();
		}
		
	}
	private void startLoadText(){
		WWW www = new WWW("https://autopromo.example/static/img/addtext.png");
		StartCoroutine(loadText(www));
	}
	IEnumerator loadText(WWW www){
		yield return www;
		if (string.IsNullOrEmpty(www.error)){
			
			__textTexture = new Texture2D(128, 128, TextureFormat.RGB24, false);
				www.LoadImageIntoTexture(__textTexture);
			www.Dispose();
			OnLoadComplete();
		}
	}
	private void OnLoadComplete(){
		// Once this is set, later instances call this method directly from Start.
		__isLoaded = true;
		
		UITexture t1 = transform.Find("Anchor/autopromoContainer/thumb").GetComponent<UITexture>();
		t1.mainTexture = __thumbTexture;
		UITexture t2 = transform.Find("Anchor/autopromoContainer/text").GetComponent<UITexture>();
		t2.mainTexture = __textTexture;
		t2.MakePixelPerfect();
		t2.color = textColor;
		
		UISprite bg = transform.Find("Anchor/autopromoContainer/background").GetComponent<UISprite>();
		bg.color = backgroundColor;
		GetComponent<UIPanel>().alpha = 1;
		
		TweenPosition tp = container.GetComponent<TweenPosition>();
		tp.enabled = true;
		
	}
}
