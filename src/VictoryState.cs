/*
 * Plays the winning end of a mission. Start records progress outside free mode, then stages the
 * same explosion, missile reset and camera switch as the game-over phase. OnExplosionStarted shows
 * the victory panel with navigation hidden. OnExplosionCompleted may show an interstitial, plays
 * the end loop and wires the rate, back and next buttons. Next advances to the following mission,
 * moves to a campaign that still has unfinished missions, or in free mode picks a random mission.
 */
using UnityEngine;

public class VictoryState : GameState
{
	GameObject navigation;
	UIButton btnBack;
	UIButton btnNext;
	UIButton btnRate;

	RaycastHit hit;
	public VictoryState(RaycastHit hit){
		this.hit = hit;
	}

	public override void Start ()
	{
		if (!GameStatics.isFreeMode)
		{
			// Stores the next mission index as this campaign's progress. For example, winning
			// mission 19 of campaign 0 stores 20 under campaign0Level, which LoadNextCampaign
			// later compares with the count of 20.
			PlayerPrefs.SetInt ("campaign"+GameStatics.currentCampaign+"Level", GameStatics.currentMission + 1);
		}
		Vector3 position = hit.point;
		Quaternion rotation = Quaternion.LookRotation(hit.normal);
		GameObject explosion = Object.Instantiate(Resources.Load("AbstractExplosion", typeof(GameObject)), position, rotation) as GameObject;

		string missileName = EnemyOrder.GetEnemyAt(GameStatics.currentMission).GetComponent<Enemy>().missileName;
		if(GameStatics.useSpecialMissile){
			missileName = "Missile4";
		}
		GameObject missile = GameObject.Find( missileName);
		missile.transform.position = Vector3.zero;
		missile.transform.rotation = Quaternion.identity;
		explosion.transform.rotation = rotation;
		// The rotation faces the explosion away from the surface, so this lifts it 0.2 units off
		// it.
		explosion.transform.Translate(Vector3.forward * 0.2f,Space.Self);

		PanelManager.DeactivateAll ();
		// Captured before the explosion camera is selected. The animated explosion then takes this
		// camera's pose.
		Transform camera = CameraManager.current.transform;
		CameraManager.SetCamera ("ExplosionCamera");
		GameObject explosionAnimated = GameObject.Find ("ExplosionAnimated");
		Animator anim = explosionAnimated.GetComponent<Animator>();
		anim.Play("Explosion",-1,0);
		explosionAnimated.transform.position = camera.position;
		explosionAnimated.transform.rotation = camera.rotation;
		
	}

	public void OnExplosionStarted(){
		PanelManager.ActivatePanel ("VictoryPanel");
		PanelManager.ActivatePanel ("OptionPanel");

		GameObject victoryPanel = GameObject.Find ("VictoryPanel");
		// Hidden until OnExplosionCompleted, so no button can be clicked during the explosion.
		navigation = victoryPanel.transform.FindChild ("navigation").gameObject;
		
		NGUITools.SetActive(navigation,false);
		Color spriteBackColor = new Color(0.1f,0.1f,0.1f);
		// Campaign 1 gets a white background. Campaigns 0 and 2 get a near-black grey.
		if(GameStatics.currentCampaign == 1){
			spriteBackColor = Color.white;
		}
		victoryPanel.transform.Find("Sprite").GetComponent<UISprite>().color = spriteBackColor;
	}

	public void OnExplosionCompleted(){
		if(ElvevoAdsMediator.hasCachedInterstitial(4)){
			ElvevoAdsMediator.showInterstitial();
		}
		GameObject.Find ("endLoop").audio.Play ();
		
		PanelManager.ActivatePanel("AutopromoPanel");
		// Navigation is revealed and the button handlers are added here. Dispose removes them.
		NGUITools.SetActive(navigation,true);
		btnRate = navigation.transform.Find("btnRate").GetComponent<UIButton>();
		UIEventListener.Get(btnRate.gameObject).onClick += OnClickRate;
		btnBack = navigation.transform.Find("btnBack").GetComponent<UIButton>();
		UIEventListener.Get(btnBack.gameObject).onClick += OnClickBack;
		btnNext = navigation.transform.Find("btnNext").GetComponent<UIButton>();
		UIEventListener.Get(btnNext.gameObject).onClick += OnClickNext;
	}
	public void OnClickRate(GameObject source){
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Victory click rate"));
		Application.OpenURL("market://details?id=com.elvevo.airstrike.bomber");
	}
	public void OnClickBack(GameObject source){
		// Clears the special flag before leaving the scene.
		GameStatics.useSpecialMissile = false;
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Victory click back"));
		Application.LoadLevel ("home");
	}
	/// <summary>
	/// Outside free mode the mission advances. For example, campaign 0 mission 19 becomes 20, which
	/// equals levelsCount[0], so LoadNextCampaign runs; otherwise EnemyIntroState is queued. In
	/// free mode Random.Range excludes its upper bound, so missions 0 to count − 1 can be picked.
	/// </summary>
	public void OnClickNext(GameObject source){
		GameStatics.useSpecialMissile = false;
		GAProxy.googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Campaign "+GameStatics.currentCampaign).SetEventAction("Mission "+GameStatics.currentMission).SetEventLabel("Victory click next"));
		// Stops the end loop before the next phase starts.
		GameObject.Find ("endLoop").audio.Stop();
		if (!GameStatics.isFreeMode)
		{
			GameStatics.currentMission ++;
			if(GameStatics.currentMission == GameStatics.levelsCount[GameStatics.currentCampaign]){
				LoadNextCampaign();
			} else {
				GameStateManager.SetGameState ( new EnemyIntroState());
			}
			
		}else{
			GameStatics.currentMission = Random.Range(0,GameStatics.levelsCount[GameStatics.currentCampaign]);
			GameStateManager.SetGameState ( new EnemyIntroState());
		}
	}
	/// <summary>
	/// Checks up to three campaigns, starting with the current one and wrapping from 2 back to 0.
	/// It loads the scene of the first campaign whose stored progress is below its mission count.
	/// For example, after campaign 0 stores 20, campaign 0 fails 20 &lt; 20, and campaign 1 with
	/// nothing stored (0 &lt; 50) is loaded. If every campaign is complete, the gameCompleted scene
	/// is loaded.
	/// </summary>
	private void LoadNextCampaign(){
		int currentCampaignIndex = GameStatics.currentCampaign;
		for(int i = 0; i < 3; i ++){
			int currentLevel = PlayerPrefs.GetInt("campaign"+currentCampaignIndex+"Level",0);
			if(currentLevel < GameStatics.levelsCount[currentCampaignIndex]){
				Application.LoadLevel("airportCampaign"+currentCampaignIndex);
				return;
			}
			currentCampaignIndex ++;
			if(currentCampaignIndex >= 3){
				currentCampaignIndex = 0;
			}
		}
		Application.LoadLevel("gameCompleted");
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
		UIEventListener.Get (btnNext.gameObject).onClick -= OnClickNext;
	}
}
