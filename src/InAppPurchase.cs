/*
 * Single persistent store service: the first instance survives scene loads, and later copies
 * destroy themselves. Start initialises the IAP plugin and requests product data. Purchases,
 * restores and that data callback all record ownership as a PlayerPrefs value of 1 keyed by
 * product id. After each store event, refreshPanels makes every CampaignPanel recompute its lock
 * and label using IsPurchased and GetProductLoaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppPurchase : MonoBehaviour {
	public static InAppPurchase instance;

	private List<IAPProduct> _products;
	private GameObject connectingPanel;

	private static string __log = string.Empty;

	void Awake(){
		if (instance != null) {
			Destroy(base.gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
	}

	/// <summary>
	/// Prepends, so the newest message comes first.
	/// </summary>
	public static void Log(string msg) {
		__log = msg + "\n" + __log;
	}

	void OnGUIXX(){
		GUI.Box (new Rect (10,10,300,300), __log);
	}
	// Use this for initialization
	void Start () {
		string androidPublicKey = "YOUR_ANDROID_PUBLIC_KEY";
		IAP.init(androidPublicKey);
		
		string[] skus = new string[]{ 
			"com.elvevo.airstrike.bomber.eagle",
			"com.elvevo.airstrike.bomber.sukoi", 
			"com.elvevo.airstrike.bomber.bundle",
			"com.polloPurchaseMissilep.airstrike.bomber.special"};
		
		string[] consumableSkus = new string[]{ 
			"com.elvevo.airstrike.bomber.eagle",
			"com.elvevo.airstrike.bomber.sukoi", 
			"com.elvevo.airstrike.bomber.bundle",
			"com.polloPurchaseMissilep.airstrike.bomber.special"};

		Log ("init in app purchase");
		// Refreshing before the reply lets panels show owned products from PlayerPrefs while
		// prices are still loading.
		refreshPanels ();	
		IAP.requestProductData (consumableSkus, skus, productList => {
			// Items the Android store reports as already bought are marked as owned in
			// PlayerPrefs.
			for (int i = 0; i < IAP.androidPurchasedItems.Count; i++) {
				PlayerPrefs.SetInt(IAP.androidPurchasedItems[i].productId, 1);
			}
			Log("products loaded : " + productList.Count);
			_products = productList;
			refreshPanels();
		});


	}

	/// <summary>
	/// Opens the connecting popup and buys the product. Whatever the result, it refreshes panels,
	/// closes the popup and then passes the plugin's result to completionHandler.
	/// </summary>
	public void Purchase(string productID, System.Action<bool, string> completionHandler){
		BasicPopup popup = GameObject.Find ("PopupConnecting").GetComponent<BasicPopup>();
		popup.Open ();
		string sku = productID;
		IAP.purchaseNonconsumableProduct( sku, (didSucceed, error) => {
			if(didSucceed){
				PlayerPrefs.SetInt(productID, 1);
				GAProxy.googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory ("Purchase").SetEventAction (productID).SetEventLabel ("succeed"));
			}else{
				GAProxy.googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory ("Purchase").SetEventAction (productID).SetEventLabel (error));
			}
			refreshPanels();
			popup.Close();
			completionHandler(didSucceed, error);
		} );
	}

	/// <summary>
	/// Same flow without a callback, so callers see the result only through the panel refresh.
	/// </summary>
	public void Purchase(string productID){
		BasicPopup popup = GameObject.Find ("PopupConnecting").GetComponent<BasicPopup>();
		popup.Open ();
		string sku = productID;

		IAP.purchaseNonconsumableProduct( sku, (didSucceed, error) => {
		if(didSucceed){
				GAProxy.googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory ("Purchase succeed").SetEventAction (productID));	 
			PlayerPrefs.SetInt(productID, 1);
		}else{
				GAProxy.googleAnalytics.LogEvent (new EventHitBuilder().SetEventCategory ("Purchase").SetEventAction (productID).SetEventLabel (error));	 
		}
			refreshPanels();
			popup.Close();
		 } );
	}

	void OnGUI(){
	}

	public bool IsPurchased(string productID){
		// Owning the bundle counts as owning every product, whatever id is asked for.
		if (PlayerPrefs.GetInt ("com.elvevo.airstrike.bomber.bundle", 0) == 1) {
			return true;
		}
		return PlayerPrefs.GetInt (productID, 0) == 1;
	}

	/// <summary>
	/// Returns null before product data arrives and for ids the store did not return.
	/// </summary>
	public IAPProduct GetProductLoaded(string productID){
		if (_products == null) {
			return null;
		}
		for (int i = 0; i < _products.Count; i++) {
			if(_products[i].productId == productID){
				return _products[i];
			}
		}
		return null;
	}


	public void Restore(){
		BasicPopup popup = GameObject.Find ("PopupConnecting").GetComponent<BasicPopup>();
		popup.Open ();
		// The callback gets one product id, saves it as owned, refreshes panels and closes the
		// popup.
		IAP.restoreCompletedTransactions( productId =>{
			Debug.Log( "restored purchased product: " + productId );
			PlayerPrefs.SetInt(productId, 1);
			refreshPanels();
			popup.Close();
		});
	}

	private void refreshPanels(){
		CampaignPanel[] panels = (CampaignPanel[]) FindObjectsOfType (typeof(CampaignPanel));
		foreach(CampaignPanel panel in panels){
			Log ("Call Refresh a panel");
			panel.Refresh();
		}
	}

}
