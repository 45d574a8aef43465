/*
 * Options panel: a button opens a container for volume, control scheme, axis inversion, credits
 * and a guarded progress reset. Settings are saved to PlayerPrefs at once under volume,
 * controlType and isInvertAxis. Open reloads the controls from those keys each time the container
 * is shown. Reset goes through a confirm dialog that zeroes the six campaign progress keys and
 * refreshes every CampaignPanel, so open tiles show the change immediately.
 */
using UnityEngine;

public class OptionPopup : MonoBehaviour {
	private GameObject container;
	private GameObject optionButton;
	private UISlider volumeSlider;
	private UIButton btnReset;
	private UIButton btnClose;
	private UIButton btnCredits;
	private GameObject confirmPopup;
	private GameObject btnConfirm;
	private GameObject btnCloseConfirm;
	private UIButton btnTouch;
	private UIButton btnGyro;
	private UIButton btnAxis;
	private UISprite labelReset;

	public bool allowReset = true;

	// Use this for initialization
	void Start () {
		container = transform.Find ("OptionContainer").gameObject;
		optionButton = transform.Find ("btnOption").gameObject;

		btnReset = transform.Find ("OptionContainer/buttonReset").GetComponent<UIButton>();
		volumeSlider = transform.Find ("OptionContainer/VolumeSlider").GetComponent<UISlider>();
		btnCredits = transform.Find ("OptionContainer/credits").GetComponent<UIButton> ();
		btnClose = transform.Find ("OptionContainer/btnClose").GetComponent<UIButton> ();
		btnTouch = transform.Find ("OptionContainer/btnControlTouch").GetComponent<UIButton> ();
		btnGyro = transform.Find ("OptionContainer/btnControlGyro").GetComponent<UIButton> ();
		btnAxis = transform.Find ("OptionContainer/btnAxis").GetComponent<UIButton> ();
		labelReset = transform.Find ("OptionContainer/resetLabel").GetComponent<UISprite> ();

		UIEventListener.Get (optionButton).onClick += OnClickOpen;
		UIEventListener.Get (btnReset.gameObject).onClick += OnClickReset;
		UIEventListener.Get (btnClose.gameObject).onClick += OnClickClosePopup;
		UIEventListener.Get (btnCredits.gameObject).onClick += OnClickCredits;
		UIEventListener.Get (btnTouch.gameObject).onClick += OnClickTouch;
		UIEventListener.Get (btnGyro.gameObject).onClick += OnClickGyro;
		UIEventListener.Get (btnAxis.gameObject).onClick += OnClickAxis;
		
		NGUITools.SetActive (optionButton, true);
		NGUITools.SetActive (container, false);
		// The slider's scene value is the default until a volume has been saved, and the audio
		// listener is set to match at start.
		float volume = PlayerPrefs.GetFloat ("volume", volumeSlider.value);
		volumeSlider.value = volume;
		AudioListener.volume = volume;


		confirmPopup = transform.Find ("Confirm").gameObject;
		btnConfirm = transform.Find ("Confirm/btnOK").gameObject;
		btnCloseConfirm = transform.Find ("Confirm/btnClose").gameObject;
		UIEventListener.Get (btnConfirm).onClick += OnClickConfirm;
		UIEventListener.Get (btnCloseConfirm).onClick += OnClickCloseConfirm;


		NGUITools.SetActive (confirmPopup, false);
	}

	/// <summary>
	/// The chosen scheme's button is disabled to mark it as selected, leaving only the other one
	/// clickable.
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
		// Toggles between 0 and 1, and the checkbox sprite mirrors the stored value.
		int isInvertAxis = PlayerPrefs.GetInt ("isInvertAxis", 0);
		if (isInvertAxis == 0) {
			PlayerPrefs.SetInt ("isInvertAxis", 1);
			btnAxis.normalSprite = "checked";
		} else {
			PlayerPrefs.SetInt ("isInvertAxis", 0);
			btnAxis.normalSprite = "unchecked";
		}
	}

	private void Open(){
		// A stored value other than gyro or touch leaves both buttons as they were.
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

		// allowReset lets a scene hide the reset option while keeping the other settings.
		NGUITools.SetActive (labelReset.gameObject, allowReset);
		NGUITools.SetActive (btnReset.gameObject, allowReset);
	
	}

	private void OnClickCloseConfirm(GameObject source){
		NGUITools.SetActive (confirmPopup, false);
	}

	private void refreshPanels(){
		CampaignPanel[] panels = (CampaignPanel[]) FindObjectsOfType (typeof(CampaignPanel));
		foreach(CampaignPanel panel in panels){
			panel.Refresh();
		}
	}

	private void OnClickConfirm(GameObject source){
		// These keys follow CampaignPanel's campaign-index-Level pattern, so writing zero sends
		// campaigns 0 to 5 back to their first mission.
		PlayerPrefs.SetInt ("campaign0Level", 0);
		PlayerPrefs.SetInt ("campaign1Level", 0);
		PlayerPrefs.SetInt ("campaign2Level", 0);
		PlayerPrefs.SetInt ("campaign3Level", 0);
		PlayerPrefs.SetInt ("campaign4Level", 0);
		PlayerPrefs.SetInt ("campaign5Level", 0);
		refreshPanels ();
		NGUITools.SetActive (confirmPopup, false);
	}

	private void OnClickCredits(GameObject source){
		Application.OpenURL ("http://www.elvevo.example/");
	}

	/// <summary>
	/// Applies the slider value and saves it, so the next Start restores it.
	/// </summary>
	public void OnChangeVolume(){
		AudioListener.volume = volumeSlider.value;
		PlayerPrefs.SetFloat ("volume", volumeSlider.value);
	}

	/// <summary>
	/// The reset button only opens the confirm dialog; progress is erased in OnClickConfirm.
	/// </summary>
	private void OnClickReset(GameObject source){
		NGUITools.SetActive (confirmPopup, true);
	}

	private void OnClickClosePopup(GameObject source){
		Debug.Log ("close");
		NGUITools.SetActive (container, false);
	}

	/// <summary>
	/// Open runs after activation, so the controls reflect settings changed elsewhere, such as in
	/// PopupControl.
	/// </summary>
	private void OnClickOpen(GameObject source){
		NGUITools.SetActive (container, true);
		Open ();
	}
}
