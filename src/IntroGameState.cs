/*
 * Runs the plane's approach before the drop. Start shows the launch panel and intro camera,
 * attaches the plane and the mission's missile to the plane container, plays the intro animation
 * and engine sound, places the flying plane by mission and campaign, and prepares energy objects.
 * Update moves the plane forward 50 units per second in its local space. SetFireStatus with "fire"
 * snaps the plane to a fixed position for its campaign and queues LaunchingState. The skip button
 * jumps the animation ahead once.
 */
using UnityEngine;

public class IntroGameState : GameState
{
	GameObject plane;
	GameObject planeAnimated;
	GameObject missil;
	UIButton btnSkip;
	Animator anim;
	
	/// <summary>
	/// Set by a skip or by SetFireStatus. Once set, further skips do nothing.
	/// </summary>
	bool fired;
	string currentStatus = string.Empty;
	
	public IntroGameState()
	{
		Debug.Log ( "build intro" );
	}

	public override void Start(){
		PanelManager.DeactivateAll ();
		PanelManager.ActivatePanel("LaunchPanel");
		CameraManager.SetCamera ("IntroCamera");
		plane = GameObject.Find("Plane");
		planeAnimated = GameObject.Find("PlaneAnimated");

		string missileName = EnemyOrder.GetEnemyAt (GameStatics.currentMission).GetComponent<Enemy> ().missileName;
		if (GameStatics.useSpecialMissile) {
			missileName = "Missile4" ;
		}
		missil = GameObject.Find( missileName);

		GameObject planeContainer = GameObject.Find("PlaneContainer");
		plane.transform.parent = planeContainer.transform;
		plane.transform.localPosition = Vector3.zero;
		
		missil.transform.parent = planeContainer.transform;
		missil.transform.localPosition = Vector3.zero ;
		// The missile rides at the container's origin with no rotation of its own until
		// LaunchingState unparents it.
		missil.transform.localRotation = Quaternion.identity;
		
		Missile missilescript = missil.GetComponent<Missile>();
		// The Missile component gets EnableFire(false) while it is still attached.
		missilescript.EnableFire (false);
		anim = planeAnimated.transform.FindChild("animation").GetComponent<Animator>();
		anim.Play("IntroPlane",-1,0);
		GameObject launchPanel = GameObject.Find("LaunchPanel");
		
		// Reset here because Start can run again on a new instance after a retry.
		currentStatus = string.Empty;
		btnSkip = launchPanel.transform.FindChild ("btnSkip").GetComponent<UIButton>();
		UIEventListener.Get(btnSkip.gameObject).onClick += OnClickSkip;
		
		AudioSource engine = planeAnimated.GetComponent<AudioSource>();
		engine.Play();

		// Example for mission 23, campaign 2: the integer division gives 2, and 2 × 50 = 100. z =
		// -680 + 100 + 300 = -280, and y = 150 + 2 × 70 = 290. currentCampaign must be 0 to 2 to
		// index the offsets.
		Vector3 pos = new Vector3 (0, 150, -680);
		pos.z += Mathf.Floor (GameStatics.currentMission / 10) * 50;
		float[] zOffsetByCampaign = new float[] {0,1550,300};
		pos.z += zOffsetByCampaign[GameStatics.currentCampaign];
		pos.y += GameStatics.currentCampaign * 70;
		planeAnimated.transform.position =pos;
		InitEnergy ();
	}

	/// <summary>
	/// Energy objects beyond the current enemy's z are hidden and the rest are reset, so only those
	/// before the target remain in play.
	/// </summary>
	void InitEnergy(){
		GameObject enemy = EnemyOrder.GetEnemyAt (GameStatics.currentMission);
		GameObject[] energies = GameObject.FindGameObjectsWithTag ("Energy");
		foreach (GameObject energyGO in energies) {
			Energy energy = energyGO.GetComponent<Energy>();
			if(energyGO.transform.position.z > enemy.transform.position.z){
				energy.Hide();
			} else {
				energy.Reset();
			}
		}
	}

	public void OnClickSkip(GameObject source){
		Debug.Log ( "click skip");
		if (!fired) {
			// Normalized time 0.7 jumps to 70% of the IntroPlane clip.
			anim.Play ("IntroPlane", -1, 0.7f);
			fired = true;
		}
	}
	
	public void OnClickFire(GameObject source){
		if (currentStatus == "fire") {
		} else if (currentStatus == "toolate"){
		}
	}
	
	/// <summary>
	/// Any status sets fired, but only "fire" moves the plane and queues the launch. For a campaign
	/// outside 0 to 2 the state is still queued, but the plane is not moved.
	/// </summary>
	public void SetFireStatus(string status){
		fired = true;
		Debug.Log (planeAnimated.transform.position);
		Debug.Log ("Status : " + status);
		if (status == "fire") {
			if(GameStatics.currentCampaign == 0){
				planeAnimated.transform.position = new Vector3(0f,150f,-213f);
			}
			if(GameStatics.currentCampaign == 1){
				planeAnimated.transform.position = new Vector3(0f,220f,1387.2f);
			}
			if(GameStatics.currentCampaign == 2){
				planeAnimated.transform.position = new Vector3(0f,290f,136.8f);
			}
			
			GameStateManager.SetGameState ( new LaunchingState ());
		}
	}
	
	public override void Update(){
		planeAnimated.transform.Translate ( Vector3.forward * Time.deltaTime * 50);
	}
	
	/// <summary>
	/// Unhooks the skip handler added in Start.
	/// </summary>
	public override void Dispose(){
		UIEventListener.Get(btnSkip.gameObject).onClick -= OnClickSkip;
	}
}
