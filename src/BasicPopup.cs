/*
 * Shows and hides the popup's "popupContent" child. The popup starts hidden, and when canClose is
 * set, clicking its background closes it.
 */
using UnityEngine;

public class BasicPopup : MonoBehaviour {
	public bool canClose = false;
	GameObject container;

	GameObject background;

	// Use this for initialization
	void Start () {

		container = transform.Find("popupContent").gameObject;

		if (canClose){
			background = transform.Find("popupContent/background").gameObject;
			UIEventListener.Get(background).onClick += OnClickClose;
		}

		// Close runs after the optional listener is attached, so every popup starts hidden until
		// Open is called.
		Close();
	}


	void OnClickClose (GameObject source) {
		Close();
	}
	
	public void Open(){
		NGUITools.SetActive(container, true);
	}
	
	public void Close(){
		NGUITools.SetActive(container, false);
	}

}
