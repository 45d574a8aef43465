/*
 * Shows the current mission's enemy before play. Start switches to the intro camera, places an
 * animated camera holder at the enemy's camPosition, labels and colours the intro panel, colours
 * every enemy by its mission state and may open one popup. Update keeps the holder on camPosition
 * and counter-rotates the panel against the camera. The play button stops the briefing music and
 * moves to IntroGameState, and Dispose removes that handler.
 */
using UnityEngine;

public class EnemyIntroState : GameState{
	
	
	private GameObject enemyIntroPanel;
	private GameObject introCamera;
	
	private UIButton btnPlay;
	
	private UIButton backgroundPopup;
	
	private Transform camPosition;
	private Transform camAnimPosition; 
	
	/// <summary>
	/// Name of the popup that ShowPopup opened, so that ClosePopup can deactivate it.
	/// </summary>
	private string popupName = string.Empty;
	// Use this for initialization
	public override void Start () {
		Debug.Log("----- START ENEMY INTRO STATE -----");
		
		PanelManager.DeactivateAll();
		PanelManager.ActivatePanel("EnemyIntroPanel");
		
		CameraManager.SetCamera("TargetIntroCamera");
		
		GameObject currentMissileTarget = EnemyOrder.GetEnemyAt(GameStatics.currentMission);
		camPosition = currentMissileTarget.transform.FindChild("camPosition");
		
		GameObject camAnimated = GameObject.Find("EnemyIntroAnimated");
		camAnimPosition = camAnimated.transform;
		// The holder is reset to identity and then rotated by the target's Euler angles, which
		// matches camPosition's orientation.
		camAnimPosition.position = camPosition.position;
		camAnimPosition.rotation = Quaternion.identity;
		camAnimPosition.Rotate(camPosition.eulerAngles.x,camPosition.eulerAngles.y,camPosition.eulerAngles.z);
		
		AudioSource briefingLoop = GameObject.Find("briefingLoop").audio;
		briefingLoop.Play();
		
		
		introCamera = GameObject.Find("TargetIntroCamera");
		
		enemyIntroPanel = GameObject.Find("EnemyIntroPanel") ;
		UILabel currentMissionLabel = enemyIntroPanel.transform.Find("currentMissionLabel").GetComponent<UILabel>();
		// Missions are stored zero-based, so mission 0 is shown as MISSION 1.
		currentMissionLabel.text = "MISSION " + (GameStatics.currentMission +1);
		
		// Dark grey text by default, and white for campaign 1.
		Color introColor = new Color(0.1f, 0.1f, 0.1f);
		
		if (GameStatics.currentCampaign == 1)
		{
			introColor = Color.white;
		}
		
		
		
		enemyIntroPanel.transform.Find("currentMissionLabel").GetComponent<UILabel>().color = introColor;
		enemyIntroPanel.transform.Find("Label").GetComponent<UILabel>().color = introColor;
		enemyIntroPanel.transform.Find("Sprite").GetComponent<UISprite>().color = introColor;
		
		
		btnPlay = enemyIntroPanel.transform.FindChild("btnPlay").GetComponent<UIButton>();
		
		UIEventListener.Get(btnPlay.gameObject).onClick += OnClickPlay;
		
		InitEnemiesColor();

		// Free mode skips all of these popups. Each campaign and mission pair below matches at
		// most one ShowPopup call, so only one popup is tracked at a time; the controls popup on
		// the first mission is only activated and gets no close handler.
		if(! GameStatics.isFreeMode)
		{
			if (GameStatics.currentCampaign == 0 && GameStatics.currentMission == 0)
			{
				PanelManager.ActivatePanel("PopupControl");	
			}
			
			
			// Purchase prompts appear only while the related product is not owned; mission 12
			// requires that neither product is owned.
			if (GameStatics.currentCampaign == 0 && GameStatics.currentMission == 12 
				&& !InAppPurchase.instance.IsPurchased("com.elvevo.airstrike.bomber.eagle")
				&& ! InAppPurchase.instance.IsPurchased("com.elvevo.airstrike.bomber.sukoi")
			){
				ShowPopup("PopupBundle");
			}
			
			
			if (GameStatics.currentCampaign == 0 && GameStatics.currentMission == 19
				&& !InAppPurchase.instance.IsPurchased("com.elvevo.airstrike.bomber.eagle")){
				
				ShowPopup("PopupPurchaseCampaign1");	
			}
			
			
			if (GameStatics.currentCampaign == 1 && GameStatics.currentMission == 10
				&& !InAppPurchase.instance.IsPurchased("com.elvevo.airstrike.bomber.sukoi")){
				
				ShowPopup("PopupPurchaseCampaign2");	
			}
			
			if (GameStatics.currentCampaign == 0 && GameStatics.currentMission == 3)
			{
				ShowPopup ("PopupMissile1");
			
			}else
			if (GameStatics.currentCampaign == 0 && GameStatics.currentMission == 6)
			{
				ShowPopup ("PopupEnergy");
			
			}else
			if (GameStatics.currentCampaign == 0 && GameStatics.currentMission == 7)
			{
				ShowPopup ("PopupMissile2");
			}
		}
	}
	
	
	public void ShowPopup(string popupName)
	{
		
		Debug.Log("##### OPENING POPUP " + popupName);
		
		this.popupName = popupName;
		PanelManager.ActivatePanel(popupName);
		
		GameObject popup = GameObject.Find(popupName);
		// The popup opens at 70% scale and tweens to full size over 0.6 s, with the panel
		// invalidated and refreshed first.
		popup.transform.localScale = new Vector3(0.7f, 0.7f,0.7f);
		popup.GetComponent<UIPanel>().Invalidate(true);
		popup.GetComponent<UIPanel>().Refresh();
		// Popups without an Open handler are allowed, because the message does not require a
		// receiver.
		popup.SendMessage("Open", SendMessageOptions.DontRequireReceiver);
		
		TweenScale.Begin(popup, 0.6f, Vector3.one);
		
		backgroundPopup = popup.transform.Find("backgroundBlack").GetComponent<UIButton>();
		// Clicking the black backdrop closes the popup.
		UIEventListener.Get(backgroundPopup.gameObject).onClick += OnClickPopup;
		
		Debug.Log("##### OPENING POPUP " + popupName + " IS OPENED");
	}
	
	private void OnClickPopup(GameObject source)
	{
		ClosePopup();
	}

	/// <summary>
	/// Must follow ShowPopup, which sets backgroundPopup; unsubscribing here stops handlers from
	/// stacking across repeated opens.
	/// </summary>
	public void ClosePopup()
	{
		
		Debug.Log("##### CLOSING POPUP " + popupName);
		UIEventListener.Get(backgroundPopup.gameObject).onClick -= OnClickPopup;
		
		PanelManager.DeactivatePanel(popupName);
		
		Debug.Log("##### CLOSING POPUP " + popupName + " IS CLOSED");
	}
	
	
	private void InitEnemiesColor()
	{
		GameObject[] enemies = EnemyOrder.GetList();
		
		Material currentEnemyMaterial = Resources.Load("CurrentEnemy") as Material;
		Material futureEnemyMaterial = Resources.Load("OtherEnemy") as Material;
		Material explosedEnemyMaterial = Resources.Load("ExplosedEnemy") as Material;
		int index = 0;
		
		foreach (GameObject en in enemies)
		{
			// Every enemy stops firing first and then gets a material by its index relative to the
			// current mission: with mission 5, index 5 is current, 2 to 4 are shown exploded, 0
			// and 1 are old, and 6 onward are future.
			en.GetComponent<Enemy>().StopFire();
			
			Debug.Log("ENEMY INDEX : " + index);
			
			if (index == GameStatics.currentMission)
			{
				Debug.Log("current : " + en.name);
				en.GetComponent<Enemy>().SetAsCurrentMission(currentEnemyMaterial);
			}
			else if (index >= GameStatics.currentMission - 3 && index < GameStatics.currentMission)
			{
				Debug.Log("in fire : " + en.name);
				en.GetComponent<Enemy>().SetAsExplosed(explosedEnemyMaterial);
			}
			else if (index < GameStatics.currentMission - 3)
			{
				Debug.Log("old : " + en.name);
				en.GetComponent<Enemy>().SetAsOldMission(explosedEnemyMaterial);
			}
			else
			{
				Debug.Log("future : " + en.name);
				en.GetComponent<Enemy>().SetAsFutureMission(futureEnemyMaterial);
			}
			
			index ++;
			
		}
	}
	
	public void OnClickPlay(GameObject source)
	{
		AudioSource briefingLoop = GameObject.Find("briefingLoop").audio;
		briefingLoop.Stop();
		GameStateManager.SetGameState(new IntroGameState());
	}
	
	
	// Update is called once per frame
	public override void Update () {
		
		
		//TOP CAMERA
		
		camAnimPosition.position = camPosition.position;
		// Rebuilt each frame so that the holder follows camPosition if the enemy moves.
		camAnimPosition.rotation = Quaternion.identity;
		camAnimPosition.Rotate(camPosition.eulerAngles.x,
								camPosition.eulerAngles.y,
								camPosition.eulerAngles.z);
		
		
		// Negating x, y and z gives the conjugate, which is the inverse of a unit rotation, so the
		// panel cancels the camera's local rotation.
		Quaternion invert = introCamera.transform.localRotation;
		invert.z = -invert.z;
		invert.y = -invert.y;
		invert.x = -invert.x;
		
		enemyIntroPanel.transform.rotation = invert;
	}
	
	public override void Dispose()
	{
		// Paired with the subscription made in Start.
		UIEventListener.Get(btnPlay.gameObject).onClick -= OnClickPlay;
	}
}
