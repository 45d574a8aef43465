/*
 * Popup whose play button loads the scene named in sceneToLoad, so each instance in a scene picks
 * its own target.
 */
using UnityEngine;

public class ConfirmPurchasePopup : MonoBehaviour {

	public string sceneToLoad = string.Empty;
	
	// Use this for initialization
	void Start () {
		GameObject btnPlay = transform.Find ("btnPlay").gameObject;
		UIEventListener.Get (btnPlay).onClick += OnClickPlay;
	}

	void OnClickPlay(GameObject source){
		Application.LoadLevel (sceneToLoad);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
