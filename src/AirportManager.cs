/*
 * Runs the airport intro scene for the campaign set in campaignIndex. It logs analytics events
 * under the "Airport intro" category, wires the yes and no buttons, and hides the purchase panel
 * at start. When OnPlaneDisplayed is called, it pauses the Animator and shows the purchase panel,
 * unless productID is already owned. A successful purchase resumes the animation, and
 * OnFlyCompleted then opens the loading popup and loads the level for the current campaign.
 */
using UnityEngine;
using System.Collections;

public class AirportManager : MonoBehaviour {

	public string productID = string.Empty;
	public int campaignIndex;

	GameObject purchasePanel;
	GameObject connectingPopup;
	AsyncOperation async;
	bool loadingStarted = false;
	
	// Use this for initialization
	void Start () {

		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
		                                 .SetEventCategory("Airport intro")
		                                 .SetEventAction("campaign " + GameStatics.currentCampaign)
		                                 .SetEventLabel("Start"));

		GameObject btnPurchase = GameObject.Find("btnYes");
		UIEventListener.Get(btnPurchase).onClick += OnClickPurchase;
		
		GameObject btnBack = GameObject.Find("btnNo");
		UIEventListener.Get(btnBack).onClick += OnClickBack;
		
		connectingPopup = GameObject.Find("PopupConnecting");
		
		purchasePanel = GameObject.Find("PurchasePanel");
		NGUITools.SetActive(purchasePanel, false);
		
		// Moving to a different campaign restarts it at mission 0. Returning to the same campaign
		// keeps the current mission.
		if (GameStatics.currentCampaign != campaignIndex){
			GameStatics.currentCampaign = campaignIndex;
			GameStatics.currentMission = 0;
		}
	}

	void OnClickPurchase (GameObject source) {
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
		                                 .SetEventCategory("Airport intro")
		                                 .SetEventAction("campaign " + GameStatics.currentCampaign)
		                                 .SetEventLabel("Click Purchase"));

		// The error string is not used. On failure the panel stays open and the animation stays
		// paused, so the player can try again or go back.
		InAppPurchase.instance.Purchase(productID, (bool didSucceed, string error) => {
	
			if (didSucceed) {
				// Speed 1 resumes the animation that OnPlaneDisplayed froze by setting its speed
				// to 0.
				GetComponent<Animator>().speed = 1f;
				NGUITools.SetActive(purchasePanel, false);

				GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
				                                 .SetEventCategory("Airport intro")
				                                 .SetEventAction("campaign " + GameStatics.currentCampaign)
				                                 .SetEventLabel("Purchase succeed"));
			}else{
				GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
				                                 .SetEventCategory("Airport intro")
				                                 .SetEventAction("campaign " + GameStatics.currentCampaign)
				                                 .SetEventLabel("Purchase canceled"));
			}
		});
		
	}
	
	void OnClickBack (GameObject source) {
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
		                                 .SetEventCategory("Airport intro")
		                                 .SetEventAction("campaign " + GameStatics.currentCampaign)
		                                 .SetEventLabel("Click back"));

		Application.LoadLevel("home");
	}

	public void OnPlaneDisplayed () {

		// An owned product skips the purchase step entirely, and the animation keeps playing.
		if (InAppPurchase.instance.IsPurchased(productID)) return;

		GetComponent<Animator>().speed = 0f;
		NGUITools.SetActive(purchasePanel, true);

		//get price
		IAPProduct product = InAppPurchase.instance.GetProductLoaded(productID);
		// If the product's details have not loaded, the price label keeps whatever text it already
		// has.
		if (product != null){
			UILabel priceField = GameObject.Find("priceField").GetComponent<UILabel>();
			priceField.text = product.price;			
		}


	}

	public IEnumerator OnFlyCompleted () {

		// Only the first call starts a load. Later calls only wait 0.1 s, so the level is never
		// requested twice.
		if (!loadingStarted) {
			loadingStarted = true;

			GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
			                                 .SetEventCategory("Airport intro")
			                                 .SetEventAction("campaign " + GameStatics.currentCampaign)
			                                 .SetEventLabel("Completed"));

			BasicPopup loadingPopup= GameObject.Find("PopupLoading").GetComponent<BasicPopup>();
			loadingPopup.Open();
		
			yield return new WaitForSeconds(.1f);
		
			async = Application.LoadLevelAsync("level" + GameStatics.currentCampaign);
		
			// Scene activation is not held here, so the new level replaces this scene as soon as
			// loading finishes.
			yield return async;
		} else {
			yield return new WaitForSeconds(.1f);
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
