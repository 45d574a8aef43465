/*
 * Sells one fixed bundle product from a popup. Open fills the price label, and the purchase button
 * starts the purchase. A successful purchase closes this popup through the current EnemyIntroState
 * and shows "PopupBundleConfirm".
 */
using System;
using UnityEngine;

public class BundlePopup : MonoBehaviour {
	
	private string productID = "com.elvevo.airstrike.bomber.bundle";
	
	static Action<bool,string> dd;
	
	void Start () {
		GameObject btnPurchase = transform.Find("btnPurchase").gameObject;
		UIEventListener.Get(btnPurchase).onClick += OnClickPurchase;
	}
	
	void OnClickPurchase (GameObject source) {
	
		InAppPurchase.instance.Purchase(productID, (bool didSucceed, string error) => {
			if (didSucceed) {
				EnemyIntroState egs = GameStateManager.instance.currentGameState as EnemyIntroState;
				egs.ClosePopup();
				egs.ShowPopup("PopupBundleConfirm");
			}
		});
		
	}

	public void Open () {
		
		IAPProduct product = InAppPurchase.instance.GetProductLoaded("com.elvevo.airstrike.bomber.bundle");
		// If the product has not loaded, the label keeps its existing text.
		if (product != null){
			UILabel priceField = transform.Find("priceField").GetComponent<UILabel>();
			priceField.text = product.price;			
		}
	}

	void Update () {
	
	}

}
