/*
 * Control-settings popup that shares the controlType and isInvertAxis PlayerPrefs keys with
 * OptionPopup and has the same button behaviour. Awake wires the buttons before OnEnable, which
 * reloads their state each time the popup is shown. OK only hides the popup, because every change
 * is already saved.
 */
using UnityEngine;

public class PopupControl : MonoBehaviour {

	private UIButton btnTouch;
	private UIButton btnGyro;
	private UIButton btnAxis;
	private UIButton btnOK;

	void Awake () {
		btnTouch = transform.Find ("btnTouch").GetComponent<UIButton>();
		btnGyro = transform.Find ("btnGyro").GetComponent<UIButton>();
		btnAxis = transform.Find ("btnAxis").GetComponent<UIButton>();
		btnOK = transform.Find ("btnOK").GetComponent<UIButton>();

		UIEventListener.Get (btnTouch.gameObject).onClick += OnClickTouch;
		UIEventListener.Get (btnGyro.gameObject).onClick += OnClickGyro;
		UIEventListener.Get (btnAxis.gameObject).onClick += OnClickAxis;
		UIEventListener.Get (btnOK.gameObject).onClick += OnClickOK;
	}

	private void OnClickOK(GameObject source){
		NGUITools.SetActive (gameObject, false);
	}

	void OnEnable(){
		// Defaulting to touch matches OptionPopup, so with nothing saved both show touch as
		// selected.
		string controlType = PlayerPrefs.GetString ("controlType", "touch");
		if (controlType == "gyro") {
			btnGyro.isEnabled = false;
			btnTouch.isEnabled = true;
		} else if (controlType == "touch") {
			btnTouch.isEnabled = false;
			btnGyro.isEnabled = true;
		}
		
		int isAxisInvert = PlayerPrefs.GetInt ("isInvertAxis", 0);
		if (isAxisInvert == 0) {
			btnAxis.normalSprite = "unchecked";
		} else {
			btnAxis.normalSprite = "checked";
		}
	}

	/// <summary>
	/// Disabling the chosen button is how the current selection is shown.
	/// </summary>
	private void OnClickTouch(GameObject source){
		PlayerPrefs.SetString ("controlType", "touch");
		btnTouch.isEnabled = false;
		btnGyro.isEnabled = true;
	}
	
	private void OnClickGyro(GameObject source){
		PlayerPrefs.SetString ("controlType", "gyro");
		btnGyro.isEnabled = false;
		btnTouch.isEnabled = true;
	}
	
	private void OnClickAxis(GameObject source){
		// Flips the value between 0 and 1 and keeps the sprite in step.
		int isInvertAxis = PlayerPrefs.GetInt ("isInvertAxis", 0);
		if (isInvertAxis == 0) {
			PlayerPrefs.SetInt ("isInvertAxis", 1);
			btnAxis.normalSprite = "checked";
		} else {
			PlayerPrefs.SetInt ("isInvertAxis", 0);
			btnAxis.normalSprite = "unchecked";
		}
	}
}
