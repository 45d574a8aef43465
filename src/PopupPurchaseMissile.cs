/*
 * Missile offer shown while the game is in GameoverState. Purchase hands off to that state's
 * PurchaseMissile and hides the popup, while close only hides it.
 */
using UnityEngine;

public class PopupPurchaseMissile : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject btnPurchase = transform.Find ("btnPurchase").gameObject;
		UIEventListener.Get (btnPurchase).onClick += OnClickPurchase;
		GameObject btnClose = transform.Find ("btnClose").gameObject;
		UIEventListener.Get (btnClose).onClick += OnClickClose;
	}

	void OnClickClose(GameObject source){
		NGUITools.SetActive (this.gameObject, false);
	}

	void OnClickPurchase(GameObject source){
		GameoverState state = GameStateManager.instance.currentGameState as GameoverState;
		// The popup closes right after the hand-off, and the state handles the purchase outcome.
		state.PurchaseMissile ();
		NGUITools.SetActive (this.gameObject, false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
