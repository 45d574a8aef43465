using UnityEngine;

/// <summary>
/// Forwards a click to the "CampaignList" object by sending it the method name held in message.
/// </summary>
public class SwipePageButton : MonoBehaviour {
	private GameObject scrollview;
	public  string message = string.Empty;
	// Use this for initialization
	void Start () {
		scrollview = GameObject.Find("CampaignList");
	}
	void OnClick () {
      scrollview.SendMessage(message);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
