/*
 * Offer popup used during an EnemyIntroState. Its purchase button buys productID and, only on
 * success, asks that state to replace this popup with the one named confirmPopupName.
 */
using UnityEngine;

public class ExclusiveOfferPopup : MonoBehaviour {
	private GameObject btnPurchase;
	public string productID = string.Empty;
	public string confirmPopupName = string.Empty;

	// Use this for initialization
	void Start () {
		btnPurchase = transform.Find ("btnPurchase").gameObject;
		UIEventListener.Get (btnPurchase).onClick += OnClickPurchase;
	}

	void OnClickPurchase(GameObject source){
		InAppPurchase.instance.Purchase (productID, (bool didSucceed, string error) => {
			if(didSucceed){
				EnemyIntroState state = GameStateManager.instance.currentGameState as EnemyIntroState;
				state.ClosePopup();
				state.ShowPopup(confirmPopupName);
			}
		});
	}

	/// <summary>
	/// Fills the price label from store data. With no loaded product, the label keeps its existing
	/// text.
	/// </summary>
	void Open(){
		IAPProduct product = InAppPurchase.instance.GetProductLoaded (productID);

		if (product != null) {
			UILabel priceField = transform.Find ("priceField").GetComponent<UILabel> ();
			priceField.text = product.price;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
