/*
 * Runs one campaign tile: it shows saved progress, a PLAY, LOADING... or price label, and on click
 * starts the campaign scene or a purchase. Start wires the child widgets once. Refresh recomputes
 * the labels and the __locked flag that OnClickCampaign reads. InAppPurchase and OptionPopup call
 * Refresh on every panel after store data arrives, a purchase ends or progress is reset.
 */
using UnityEngine;

public class CampaignPanel : MonoBehaviour {

	public int campaignIndex;
	public bool isFree;
	public string campaignDesc = string.Empty;
	public string productID = string.Empty;

	private UILabel priceField;
	private bool __isReady;
	private bool __locked = true;


	private GameObject freemode;



	// Use this for initialization
	void Start () {
		// Progress is the next mission index under a key such as campaign2Level. Values above
		// levelsCount are clamped and saved back, so the free-mode equality test in
		// OnClickCampaign still matches.
		int currentLevel = PlayerPrefs.GetInt ("campaign" + campaignIndex + "Level", 0);
		if (currentLevel > GameStatics.levelsCount [campaignIndex]) {
			currentLevel = GameStatics.levelsCount [campaignIndex];
			PlayerPrefs.SetInt ("campaign" + campaignIndex + "Level", currentLevel);
		}

		freemode = transform.Find ("freeModeLocked").gameObject;
		UIEventListener.Get (freemode).onClick += OnClickFreemode;

		UILabel levelField = transform.Find ("levelField").GetComponent<UILabel> ();
		// With 10 missions, a stored 4 shows 4/10, while a stored 10 means every mission is done
		// and shows FREE MODE.
		if (currentLevel < GameStatics.levelsCount [campaignIndex]) {
			levelField.text = currentLevel + "/" + GameStatics.levelsCount [campaignIndex];
			NGUITools.SetActive(freemode, false);
		} else {
			levelField.text = "FREE MODE";
			NGUITools.SetActive(freemode, false);
		}

		UILabel descField = transform.Find ("descField").GetComponent<UILabel> ();
		descField.text = campaignDesc;
		UITexture image = transform.Find ("CampaignImage").GetComponent<UITexture> ();

		image.mainTexture = Resources.Load ("campaign/campaign" + campaignIndex, typeof(Texture2D)) as Texture;

		priceField = transform.Find ("priceField").GetComponent<UILabel> ();
		if (isFree) {
			priceField.text = "PLAY";
		} else {
			priceField.text = "LOADING...";
		}
		UIButton button = transform.Find ("mainBackground").GetComponent<UIButton> ();

		UIEventListener.Get (button.gameObject).onClick += OnClickCampaign;
		if (isFree) {
			__locked = false;
		}
		__isReady = isFree;
		if (InAppPurchase.instance.IsPurchased (productID)) {
			__isReady = true;
			__locked = false;
			priceField.text = "PLAY";
		} 

		// Runs now so that a product list loaded before this panel started still sets the price
		// label.
		Refresh();
	}

	public void Refresh(){
		priceField = transform.Find ("priceField").GetComponent<UILabel> ();

		int currentLevel = PlayerPrefs.GetInt ("campaign" + campaignIndex + "Level", 0);
		UILabel levelField = transform.Find ("levelField").GetComponent<UILabel> ();


		if (currentLevel < GameStatics.levelsCount [campaignIndex]) {
			levelField.text = currentLevel + "/" + GameStatics.levelsCount [campaignIndex];
			NGUITools.SetActive(freemode, false);
		} else {
			levelField.text = "FREE MODE";
			NGUITools.SetActive(freemode, false);
		}

		if (isFree) {
			return;
		}

		IAPProduct product = InAppPurchase.instance.GetProductLoaded (productID);

		// No product data yet: the label stays on LOADING... unless ownership is already recorded
		// in PlayerPrefs, which needs no store reply.
		if (product == null) {
			priceField.text = "LOADING...";
			__locked = !InAppPurchase.instance.IsPurchased (productID);
			if(!__locked){
				priceField.text = "PLAY";
			}
			return;
		} else {
			__locked = !InAppPurchase.instance.IsPurchased (productID);
			if(__locked){
				priceField.text = product.price;
			}else{
				priceField.text = "PLAY";
			}
		}
	}


	void OnClickFreemode(GameObject source){
		Application.LoadLevel ("trailer");
	}

	void OnClickCampaign(GameObject source){
		if (!__locked) {
			BasicPopup popup = GameObject.Find ("PopupLoading").GetComponent<BasicPopup>();
			popup.Open();
			GameStatics.currentCampaign = campaignIndex;
			// The saved index is the mission to play. At levelsCount all missions are done, so
			// free mode picks a random one, and the int overload of Random.Range keeps it below
			// levelsCount.
			GameStatics.currentMission = PlayerPrefs.GetInt ("campaign" + campaignIndex + "Level", 0); 
			if (GameStatics.currentMission == GameStatics.levelsCount [campaignIndex]) {
				GameStatics.isFreeMode = true;
				GameStatics.currentMission = Random.Range(0, GameStatics.levelsCount [campaignIndex]);
			}
			else {
				GameStatics.isFreeMode = false;
			}
			Application.LoadLevel ("airportCampaign" + campaignIndex);
			GAProxy.googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory ("select campaign").SetEventAction ("campaign " + campaignIndex).SetEventLabel ("unlocked"));
		} else {
			// Locked: the attempt is logged and the purchase starts. The store callback refreshes
			// every panel, which unlocks this one on success.
			GAProxy.googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory ("select campaign").SetEventAction ("campaign " + campaignIndex).SetEventLabel ("locked"));
			InAppPurchase.instance.Purchase (productID);
		}
	}


}
