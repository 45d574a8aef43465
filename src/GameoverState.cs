/*
 * Plays the losing end of a mission and offers the next step. Start places an explosion at the hit
 * point, parks the missile at the origin and switches to the explosion camera. OnExplosionStarted
 * then shows the game-over panel with its navigation hidden, and OnExplosionCompleted reveals the
 * navigation and wires its buttons. The buttons return home, open the rating page, retry with the
 * normal missile, or retry with a special missile taken from a stored count that an in-app
 * purchase can raise. Retrying queues a new IntroGameState.
 */
using UnityEngine;

public class GameoverState : GameState
{
	GameObject navigation;
	UIButton btnBack;
	UIButton btnRetry;
	UIButton btnRate;
	UIButton btnSpecial;

	RaycastHit hit;
	public GameoverState(RaycastHit hit){
		this.hit = hit;
	}

	public override void Start ()
	{
		Vector3 position = hit.point;
		// LookRotation points the local forward axis along the surface normal, which the Translate
		// below relies on.
		Quaternion rotation = Quaternion.LookRotation(hit.normal);
		Debug.Log ( " hit normal : " + rotation);

		// The loaded prefab is instantiated at the impact point, facing away from the surface.
		GameObject explosion = Object.Instantiate(Resources.Load("AbstractExplosion", typeof(GameObject)), position, rotation) as GameObject;

		// Same missile choice as the intro and launch phases: the mission's enemy names the
		// missile, unless the special flag overrides it.
		string missileName = EnemyOrder.GetEnemyAt(GameStatics.currentMission).GetComponent<Enemy>().missileName;
		if(GameStatics.useSpecialMissile){
			missileName = "Missile4";
		}
		GameObject missile = GameObject.Find( missileName);
		// Moves the missile away from the impact to the origin and resets its rotation.
		missile.transform.position = Vector3.zero;
		missile.transform.rotation = Quaternion.identity;

		explosion.transform.rotation = rotation;
		// In self space, forward is the normal, so this lifts the explosion 0.2 units off the
		// surface.
		explosion.transform.Translate(Vector3.forward * 0.2f,Space.Self);
		
		Debug.Log ( "build intro" );
		PanelManager.DeactivateAll ();
		// Captured before the switch to the explosion camera. The animated explosion is then moved
		// to this camera's pose.
		Transform camera = CameraManager.current.transform;
		CameraManager.SetCamera ("ExplosionCamera");
		GameObject explosionAnimated = GameObject.Find ("ExplosionAnimated");
		Animator anim = explosionAnimated.GetComponent<Animator>();
		// Layer -1 with normalized time 0 restarts the Explosion state from its beginning.
		anim.Play("Explosion",-1,0);
		Debug.Log ( "playing animation " + Time.timeScale);
		explosionAnimated.transform.position = camera.position;
		explosionAnimated.transform.rotation = camera.rotation;
		
	}

	/// <summary>
	/// Shows the game-over and option panels but hides navigation, so no button can be clicked
	/// until OnExplosionCompleted reveals it.
	/// </summary>
	public void OnExplosionStarted(){
		PanelManager.ActivatePanel ("OptionPanel");
		PanelManager.ActivatePanel ("GameoverPanel");
		GameObject gameoverPanel = GameObject.Find ("GameoverPanel");
		navigation = gameoverPanel.transform.FindChild ("navigation").gameObject;
		
		NGUITools.SetActive(navigation,false);
		// Background is near-black grey (0.1) for campaigns 0 and 2 and white for campaign 1.
		Color spriteBackColor = new Color(0.1f,0.1f,0.1f);
		if(GameStatics.currentCampaign == 1){
			spriteBackColor = Color.white;
		}
		gameoverPanel.transform.Find("Sprite").GetComponent<UISprite>().color = spriteBackColor;
		
		UILabel specialMissileCount = gameoverPanel.transform.Find("navigation/btnSpecial/specialMissileCountField").GetComponent<UILabel>();
		// Defaults to 1 when no count has been stored, so a new player starts with one special
		// missile. Every read of this key in this class uses the same default.
		specialMissileCount.text = PlayerPrefs.GetInt("specialMissileCount",1).ToString();
	}

	/// <summary>
	/// Navigation is shown and the button handlers are added here. Dispose removes them again.
	/// </summary>
	public void OnExplosionCompleted(){
		PanelManager.ActivatePanel ("AutopromoPanel");
		if(ElvevoAdsMediator.hasCachedInterstitial(4)){
			ElvevoAdsMediator.showInterstitial();
		}
		GameObject.Find ("endLoop").audio.Play ();
		NGUITools.SetActive(navigation,true);
		btnRate = navigation.transform.Find("btnRate").GetComponent<UIButton>();
		UIEventListener.Get(btnRate.gameObject).onClick += OnClickRate;
		btnBack = navigation.transform.Find("btnBack").GetComponent<UIButton>();
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		btnRetry = navigation.transform.Find("btnRetry").GetComponent<UIButton>();
		UIEventListener.Get(btnRetry.gameObject).onClick += OnClickRetry;
		btnSpecial = navigation.transform.Find("btnSpecial").GetComponent<UIButton>();
		UIEventListener.Get(btnSpecial.gameObject).onClick += OnClickSpecial;
		
	}

	/// <summary>
	/// With a count of 0 this opens the purchase popup. Otherwise it spends one missile, stores the
	/// new count and sets the flag that makes the next intro use the special missile. For example,
	/// a stored 1 becomes 0, and the next click opens the popup.
	/// </summary>
	public void OnClickSpecial(GameObject source){
		int specialMissileCount = PlayerPrefs.GetInt("specialMissileCount",1);
		if(specialMissileCount == 0){
			PanelManager.ActivatePanel("PopupPurchaseMissile");
		} else {
			specialMissileCount --;
			PlayerPrefs.SetInt("specialMissileCount",specialMissileCount);
			GameStatics.useSpecialMissile = true;
			GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Gameover click retry special"));
			GameObject.Find ("endLoop").audio.Stop();
			GameStateManager.SetGameState ( new IntroGameState());
		}
	}

	/// <summary>
	/// Adds five missiles and refreshes the label. If the key was never stored, the default gives 1
	/// + 5 = 6.
	/// </summary>
	void PurchaseSucceed(){
		int specialMissileCount = PlayerPrefs.GetInt("specialMissileCount",1);
		specialMissileCount +=5;
		PlayerPrefs.SetInt("specialMissileCount",specialMissileCount);
		UILabel specialMissileCountField = GameObject.Find("GameoverPanel").transform.Find("navigation/btnSpecial/specialMissileCountField").GetComponent<UILabel>();
		specialMissileCountField.text = specialMissileCount.ToString();
	}

	/// <summary>
	/// The connecting popup stays open until purchaseCompleted closes it.
	/// </summary>
	public void PurchaseMissile(){
		BasicPopup popupConnecting = GameObject.Find("PopupConnecting").GetComponent<BasicPopup>();
		popupConnecting.Open();
		IAP.purchaseConsumableProduct( "com.elvevo.airstrike.bomber.special" , purchaseCompleted );
	}

	/// <summary>
	/// Purchase callback. Both outcomes are logged, with the error text as the label on failure,
	/// and the connecting popup is closed in both cases.
	/// </summary>
	void purchaseCompleted(bool didSucceed, string error){
		BasicPopup popupConnecting = GameObject.Find("PopupConnecting").GetComponent<BasicPopup>();
		EventHitBuilder eventBuilder;
		if(didSucceed){
			eventBuilder = new EventHitBuilder().SetEventCategory("Purchase").SetEventAction("com.elvevo.airstrike.bomber.special").SetEventLabel("succeed");
			GAProxy.googleAnalytics.LogEvent(eventBuilder);
			// Consuming the product lets the same consumable be bought again.
			GoogleIAB.consumeProduct("com.elvevo.airstrike.bomber.special");
			PurchaseSucceed();
		} else {
			eventBuilder = new EventHitBuilder().SetEventCategory("Purchase").SetEventAction("com.elvevo.airstrike.bomber.special").SetEventLabel(error);
			GAProxy.googleAnalytics.LogEvent(eventBuilder);
		}
		popupConnecting.Close();
	}

	public void OnClickRate(GameObject source){
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Gameover click rate"));
		Application.OpenURL("market://details?id=com.elvevo.airstrike.bomber");
	}

	public void OnClickBack(GameObject source){
		// Clears the special flag so the next mission uses the enemy's own missile.
		GameStatics.useSpecialMissile = false;
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Gameover click back"));
		Application.LoadLevel ("home");
	}
	public void OnClickRetry(GameObject source){
		// Clears the special flag, so a normal retry uses the enemy's own missile.
		GameStatics.useSpecialMissile = false;
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Gameover click retry"));
		GameObject.Find ("endLoop").audio.Stop();
		GameStateManager.SetGameState ( new IntroGameState());
	}

	public override void Update ()
	{
	}

	/// <summary>
	/// Removes the handlers added in OnExplosionCompleted. The button fields are set only there, so
	/// that method must have run first.
	/// </summary>
	public override void Dispose ()
	{
		UIEventListener.Get (btnRate.gameObject).onClick -= OnClickRate;
		UIEventListener.Get (btnBack.gameObject).onClick -= OnClickBack;
		UIEventListener.Get (btnRetry.gameObject).onClick -= OnClickRetry;
		UIEventListener.Get (btnSpecial.gameObject).onClick -= OnClickSpecial;
	}
}
