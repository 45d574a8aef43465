/*
 * Holding Escape shows a quit prompt and freezes time by setting timeScale to zero. Yes quits the
 * application, while No sets timeScale back to one and hides the prompt.
 */
using UnityEngine;

public class QuitPanel : MonoBehaviour {
	
	GameObject container;
	GameObject btnYes;
	GameObject btnNo;
	
	
	// Use this for initialization
	void Start () {
		container = transform.Find("quitContainer").gameObject;
		btnYes = transform.Find("quitContainer/btnYes").gameObject;
		btnNo = transform.Find("quitContainer/btnNo").gameObject;
		
		UIEventListener.Get (btnYes).onClick += this.OnClickYes;
		UIEventListener.Get (btnNo).onClick += this.OnClickNo;
		
		NGUITools.SetActive (container, false);
	}
	
	void OnClickYes(GameObject source){
		
		Application.Quit();
	}
	void OnClickNo(GameObject source){
		Time.timeScale = 1.0f;
		NGUITools.SetActive (container, false);
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey stays true on every frame the key is down, so the prompt is re-shown and time
		// re-frozen while Escape is held.
		if(Input.GetKey(KeyCode.Escape)){
			NGUITools.SetActive (container, true);
			Time.timeScale = 0.0f;
		}
	}
}
