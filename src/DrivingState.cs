/*
 * Runs the missile-flight phase of a mission: each frame it reads touch or tilt input into a
 * steering delta, turns and advances the missile, moves the chase camera, checks bounds and
 * raycast hits, animates the HUD and drains energy. Start must run first, because it looks up the
 * scene objects that the per-frame steps use. Energy and driveDelta are shared between steps: when
 * energy is empty, vertical steering is zeroed and firing is disabled, and pickups found by the
 * raycast refill it. Hitting the current enemy switches to VictoryState, while leaving the bounds
 * or hitting anything not tagged Energy switches to GameoverState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DrivingState : GameState {

	private UICamera nguiCam;
	private GameObject joystick;
	private GameObject stickCenter;
	private GameObject missile;
	private GameObject HUD3D;
	private GameObject explosion;
	/// <summary>
	/// A raw quaternion built by Drive from the steering input, with pitch from y and yaw from x;
	/// the HUD lerps toward it each frame.
	/// </summary>
	private Quaternion HUDRotationTarget = Quaternion.identity;
	private Vector2 startTouchPos;
	private bool isJoystickDown;
	private GUITexture enemyTargetSprite;
	private GameObject enemy;
	private Transform circleContainer;
	private Transform crossContainer;
	private Transform center;
	private float missilePrecision;
	private float missileSpeed;
	private UISprite gauge;
	private Missile ms;
	private AudioSource missileFlyingSound;
	private AudioSource explosion1;
	private AudioSource explosion2;
	private AudioSource energyAlert;
	private AudioSource bonusEnergy;
	private bool missileExplosed;
	private Color visibleColor = Color.grey;
	private Color invisibleColor = Color.grey;
	
	/// <summary>
	/// Fraction of fuel from 0 to 1, drained by UpdateEnergy and refilled by energy pickups in
	/// DetectColision.
	/// </summary>
	private float currentEnergy = 1.0f;
	private float displayedEnergy = 1.0f;
	private bool useTouch ;
	/// <summary>
	/// Multiplier on vertical steering, set in Start from the isInvertAxis preference.
	/// </summary>
	private float invertAxis = 1.0f;
	/// <summary>
	/// Steering input for the current frame, written by UpdateStick or UpdateGyro and consumed by
	/// Drive.
	/// </summary>
	private Vector2 driveDelta;
	
	/// <summary>
	/// The tilt z reading taken in Start, used as the neutral tilt so that holding the device as it
	/// started gives zero pitch.
	/// </summary>
	private float calibrateY;
	private Color hudColor;
	private IEnumerable<GameObject> energies ;
	
	private GameObject[] sortedEnergies;

	
	private GameObject[] energyTargets;

	/// <summary>
	/// Grows by 8 per second and drives the cosine wobble of the visible sub-missile.
	/// </summary>
	private float missileZRot;
	
    public override void Start()
    {
		PanelManager.DeactivateAll();
		PanelManager.ActivatePanel("HUDPanel");
	
		nguiCam = GameObject.Find("UI Root (3D)").transform.FindChild("Camera").GetComponent<UICamera>();
		var hudpanel = GameObject.Find("HUDPanel");
		
		joystick = hudpanel.transform.FindChild("stick").gameObject;
		stickCenter = hudpanel.transform.FindChild("stickCenter").gameObject ;
		
		// The current mission's enemy names the missile object to fly, and the special-missile
		// flag replaces that with a fixed name.
		string missileName = EnemyOrder.GetEnemyAt(GameStatics.currentMission).GetComponent<Enemy>().missileName;
		
		if (GameStatics.useSpecialMissile)
		{
			missileName = "Missile4";
		}
		
		missile = GameObject.Find(missileName);
		missile.transform.rotation = Quaternion.identity;
		explosion = GameObject.Find("explosion");
		ms = missile.GetComponent<Missile>();
		missilePrecision = ms.precision;
		missileSpeed = ms.speed;

		ms.EnableFire(true);
		
		enemy = EnemyOrder.GetEnemyAt(GameStatics.currentMission);
		enemyTargetSprite = GameObject.Find("EnemyTarget").GetComponent<GUITexture>() ;
		
		enemy.GetComponent<Enemy>().Activate();
		
		HUD3D = GameObject.Find("HUD3D") ;
		
		// The HUD starts 100 units back, and AnimateHUD slides it to the origin as an entry
		// animation.
		HUD3D.transform.position = new Vector3(0, 0, -100);
		
		
		circleContainer = HUD3D.transform.FindChild("circleContainer");
		crossContainer = HUD3D.transform.FindChild("CrossContainer");
		center = HUD3D.transform.FindChild("center");
		// Only the alpha is changed, so the invisible colour is transparent grey.
		invisibleColor.a = 0.0f;
		
		gauge = HUD3D.transform.Find("gauge").GetComponent<UISprite>();
		
		missileFlyingSound = GameObject.Find("missileFlying").audio;
		explosion1 = GameObject.Find("explosion1").audio;
		explosion2 = GameObject.Find("explosion2").audio;
		
		energyAlert = GameObject.Find("energyAlert").audio;
		bonusEnergy = GameObject.Find("bonusEnergy").audio;
		
		ColorizeHUD();
		
		calibrateY = Input.acceleration.z;
		
		useTouch = (PlayerPrefs.GetString("controlType", "touch") == "touch");
		
		// A stored 0, which is the default, gives -1 and so flips the sign of vertical steering;
		// any other value keeps the raw sign.
		if (PlayerPrefs.GetInt("isInvertAxis", 0)  == 0){
			invertAxis = -1.0f;
		}else{ 
			invertAxis = 1.0f;
		}
		
		if (useTouch)
		{
			// Touch mode shows the stick in the lower left, while tilt mode parks it at 5000, well
			// off-screen.
			joystick.transform.localPosition = new Vector3(-420,-250,0);
			stickCenter.transform.localPosition = new Vector3(-420,-250,0);
		}
		else
		{
			joystick.transform.localPosition = new Vector3(5000,5000,0);
			stickCenter.transform.localPosition = new Vector3(5000,5000,0);
		}
		
		missileZRot = 0;

        GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Campaign " + GameStatics.currentCampaign)
            .SetEventAction("Mission " + GameStatics.currentMission)
            .SetEventLabel("Launch missile"));
    }
	
	
	private void ColorizeHUD()
	{
		// Campaign 1 gets a green HUD and other campaigns get white; UpdateEnergy reuses hudColor
		// to restore the gauge after its red blink.
		hudColor = Color.white;
		
		if (GameStatics.currentCampaign == 1)
		{
			hudColor = Color.green;
		}
		
		UISprite[] hudSprites = HUD3D.transform.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in hudSprites)
		{
			sprite.color = hudColor;
		}
		GameObject.Find("dotLine").GetComponent<UISprite>().color = hudColor;
	}
	
	
	void OnMissileColide(Collider other)
	{
		Debug.Log("collision !!");		
	}
	

	public override void Update()
	{
		// Input must be read before Drive uses driveDelta; if DetectLimitation or DetectColision
		// switches state, the later steps still run for this frame.
		if (useTouch)
		{
			UpdateStick();
		}
		else
		{
			UpdateGyro();
		}
		Drive();
		
		DetectLimitation();
		
		DetectColision();
		
		DisplayTarget();
		
		AnimateHUD();
		
		UpdateEnergy();
	}
	
	
	private void DetectLimitation()
	{
		Vector3 pos = ms.transform.position;
		// Play-area bounds: x beyond ±430, z outside -500 to 4800, or y above 400 ends the
		// mission.
		if (pos.x < -430 
			|| pos.x > 430 
			|| pos.z < -500 
			|| pos.z > 4800 
			|| pos.y > 400)
		{
            GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
                .SetEventCategory("Campaign " + GameStatics.currentCampaign)
                .SetEventAction("Mission " + GameStatics.currentMission)
                .SetEventLabel("Gameover"));
			
			missileFlyingSound.Stop();
			explosion2.Play();
			energyAlert.Stop();
			missileExplosed = true;
			// GameoverState takes a RaycastHit, so one is built with only its point set to the
			// missile position.
			RaycastHit hit = new RaycastHit() ;
			hit.point = pos;
			GameoverState destinationState = new GameoverState(hit);
			GameStateManager.SetGameState(destinationState);
			
		}
	}
	
	private void UpdateEnergy()
	{
		if (!TestMode.instance.unlimitedEnergy && !GameStatics.useSpecialMissile)
		{
			// Drains 0.06 per second unless unlimited energy or the special missile is active, so
			// a full tank lasts about 16.7 s and the alert begins below 0.2, about 13.3 s in.
			currentEnergy = Mathf.Max(0.0f, currentEnergy - 0.06f * Time.deltaTime);
		}

		// The gauge fills to at most 0.322 of its sprite; for example, energy 0.5 gives 0.161.
		gauge.fillAmount = 0.322f*currentEnergy;
		
		
		
		if (currentEnergy < 0.2f)
		{
			if (!energyAlert.isPlaying && ! missileExplosed)
			{
				energyAlert.Play();
			}
			
			// Blinks at 2 Hz: red for the first 0.25 s of every 0.5 s, and the HUD colour for the
			// rest.
			if ((Time.time % 0.5f) < 0.25f)
			{
				gauge.color = Color.red;
			}
			else
			{
				gauge.color = hudColor;
			}
			
		}
		
		// Firing is re-enabled every frame while energy remains, so a pickup restores it.
		if (currentEnergy <= 0.0f)
		{
			if (missileFlyingSound.isPlaying)
			{
				missileFlyingSound.Stop();
			}
			ms.EnableFire(false);
		}
		else
		{
			ms.EnableFire(true);
		}
		
	}
	
	
	private void DisplayTarget()
	{
		// In viewport coordinates, x and y between 0 and 1 are on screen, and z above 0 means the
		// point is in front of the camera.
		Vector3 view = CameraManager.current.camera.WorldToViewportPoint(enemy.transform.position);
		
		bool visible = (view.z > 0 && view.x > 0 && view.x <1 && view.y > 0 && view.y < 1);
		
		// The GUITexture is placed in viewport space, so the projected point puts it over the
		// enemy; enabled is only changed when visibility flips.
		enemyTargetSprite.transform.position = view;
		if (visible && !enemyTargetSprite.enabled)
		{
			enemyTargetSprite.enabled = true;
			
		}
		else if (!visible && enemyTargetSprite.enabled)
		{
			enemyTargetSprite.enabled = false;
			
		}
			
	}
	
	private void AnimateHUD()
	{
		// The outer circle spins at a constant rate scaled by timeScale, so it stops when time is
		// frozen.
		circleContainer.Rotate( Vector3.forward * Time.timeScale * 0.5f);
		
		// The HUD's y quaternion component becomes a roll of the cross, and the center gets the
		// opposite roll with a slower lerp.
		Quaternion crossRot = new Quaternion(0.0f, 0.0f, HUD3D.transform.rotation.y, 1) ;
		
		crossContainer.localRotation = Quaternion.Lerp( crossContainer.localRotation, crossRot, .1f );
		
		crossRot.Set(0, 0, -HUD3D.transform.rotation.y, 1);
		
		center.localRotation = Quaternion.Lerp( center.localRotation, crossRot, 0.02f );
		
		// Closes 5% of the remaining gap to the origin each frame, finishing the entry slide
		// started in Start.
		HUD3D.transform.position = Vector3.Lerp(HUD3D.transform.position, Vector3.zero, .05f);
	}
	
	private void UpdateStick()
	{
		if( UICamera.touchCount > 0)
		{
			
			// The NGUI hit point; the first frame of a touch anchors the stick there, and later
			// frames measure from that anchor.
			Vector2 v = UICamera.lastHit.point;	
			
			if(!isJoystickDown)
			{
				
				startTouchPos = v;
				isJoystickDown = true;
				joystick.transform.position = startTouchPos;
				
			}
			driveDelta = v - startTouchPos;
			
			// Deflection is capped at 0.3 units in any direction, so a drag of (0.4, 0) gives
			// (0.3, 0).
			driveDelta = Vector2.ClampMagnitude(driveDelta, 0.3f);
			
			stickCenter.transform.position = startTouchPos + driveDelta;
			
			// With no energy the missile can still turn sideways but cannot pitch.
			if (currentEnergy <= 0)
			{
				driveDelta.y = 0.0f;
			}
			
		}else{
			// On release the knob recenters and steering is zeroed once; driveDelta then stays
			// zero until the next touch.
			if( isJoystickDown )
			{
				isJoystickDown = false;
				stickCenter.transform.position = joystick.transform.position;
				driveDelta.Set(0.0f, 0.0f);
			}	
		}
	}
	
	private void UpdateGyro()
	{
		// Sideways tilt steers yaw, and forward tilt measured from the calibrated start steers
		// pitch.
		driveDelta.Set(Input.acceleration.x, Input.acceleration.z - calibrateY);
		
		if (currentEnergy <= 0)
		{
			driveDelta.y = 0.0f;
		}
	}
	
	private void Drive()
	{
		// Applied each frame to freshly read input, which flips pitch when invertAxis is -1.
		driveDelta.y *= invertAxis;
		HUDRotationTarget.Set(driveDelta.y, driveDelta.x, 0.0f, 1.0f);

		
		// Turns about world up and right at 40 degrees per second per input unit, so the 0.3 touch
		// clamp limits a turn to 12 degrees per second.
		missile.transform.Rotate((Vector3.up * driveDelta .x + Vector3.right * driveDelta.y) * 40.0f * Time.deltaTime, Space.World);
		
		missileZRot += Time.deltaTime*8;
		Debug.Log(missileZRot);
		// The sub-missile model tilts by up to 20 degrees per input unit around a 90-degree base,
		// moving halfway each frame, and then gets a cosine yaw wobble of up to 20 degrees; at 8
		// units per second the cosine repeats about every 39 s.
		var target = ms.submissil.localRotation;
		target.eulerAngles = new Vector3(90.0f + driveDelta.y * 20.0f, driveDelta.x * 20.0f);
		ms.submissil.localRotation = Quaternion.Lerp(ms.submissil.localRotation, target , 0.5f);
		ms.submissil.Rotate(Vector3.up, Mathf.Cos(missileZRot * 0.02f)*20.0f,Space.World);
		/* ANGULAR DRIVE*/
		if (currentEnergy <= 0.0f )
		{
			// When energy is out, pitch eases toward 70 degrees, nose down, while yaw and roll are
			// kept.
			Quaternion rot = new Quaternion();
			rot.eulerAngles = new Vector3(70, missile.transform.localRotation.eulerAngles.y, missile.transform.localRotation.eulerAngles.z);
			missile.transform.localRotation = Quaternion.Lerp(missile.transform.localRotation, rot, 0.5f * Time.deltaTime);
			
		}
		
		// Constant forward travel in the missile's own frame at the Missile component's speed.
		missile.transform.Translate(Vector3.forward * missileSpeed * Time.deltaTime, Space.Self);
		
		
		
		// The chase point is 1.5 up and 5.5 behind the missile in its local frame; a Lerp factor
		// of deltaTime*80 is clamped to 1, so at 60 fps the camera snaps straight to it.
		Vector3 overpoint = missile.transform.position + missile.transform.TransformDirection(0.0f, 1.5f, -5.5f);
		
		CameraManager.current.transform.position = 
			Vector3.Lerp(CameraManager.current.transform.position, overpoint, Time.deltaTime * 80);
		
		// Camera rotation lags the missile at the missile's precision rate, so a lower precision
		// gives a looser follow.
		CameraManager.current.transform.localRotation = Quaternion.Lerp(CameraManager.current.transform.localRotation, 
			missile.transform.localRotation,
			Time.deltaTime * missilePrecision) ;
		
		// Near buildings, random offsets of up to 0.1 on the quaternion components shake the
		// camera.
		if (missile.GetComponent<Missile>().isNearBuilding)
		{
			Quaternion rot = CameraManager.current.transform.localRotation;
			rot.x += Random.Range(-0.1f, 0.1f);
			rot.y += Random.Range(-0.1f, 0.1f);
			rot.z += Random.Range(-0.1f, 0.1f);
			CameraManager.current.transform.localRotation = rot;
		}
		
		Quaternion hudRotation = Quaternion.Lerp(HUD3D.transform.localRotation, HUDRotationTarget, 0.5f);
		
		// Zeroing z drops any roll from the HUD tilt.
		hudRotation.z = 0.0f;
		
		HUD3D.transform.rotation = hudRotation;
	}
					
	
	
	private void DetectColision()
	{
		// A ray along the missile's heading finds the nearest collider ahead.
		Vector3 forwardDirection = missile.transform.TransformDirection(Vector3.forward);
		RaycastHit hit ;
		Ray ray = new Ray(missile.transform.position, forwardDirection);
		
		Debug.DrawRay (missile.transform.position, forwardDirection);
		if (Physics.Raycast(ray, out hit))
		{
			
			// Only hits within two frames of travel count as impacts; for example, speed 100 at
			// 0.02 s per frame gives 4 units.
			if (hit.distance < missileSpeed * Time.deltaTime * 2.0f)
			{
			
				
				// The hit must be the enemyModel child of this mission's enemy, so other enemies
				// count as obstacles.
				if (hit.collider.gameObject.name == "enemyModel"
					&& hit.collider.transform.parent.gameObject == enemy)
				{
                    GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
                        .SetEventCategory("Campaign " + GameStatics.currentCampaign)
                        .SetEventAction("Mission " + GameStatics.currentMission)
                        .SetEventLabel("Victory"));
					
					
					missileFlyingSound.Stop();
					explosion1.Play();
					energyAlert.Stop();
					missileExplosed = true;
					Enemy e = hit.collider.transform.parent.GetComponent<Enemy>() ;
					e.Explode();
					VictoryState destinationState = new VictoryState(hit);
					GameStateManager.SetGameState(destinationState);
				}
				else if (hit.collider.tag != "Energy")
				{
                    GAProxy.googleAnalytics.LogEvent(new EventHitBuilder()
                        .SetEventCategory("Campaign " + GameStatics.currentCampaign)
                        .SetEventAction("Mission " + GameStatics.currentMission)
                        .SetEventLabel("Gameover"));
					
					
					missileFlyingSound.Stop();
					explosion2.Play();
					energyAlert.Stop();
					missileExplosed = true;
					GameoverState destinationState = new GameoverState(hit);
					GameStateManager.SetGameState(destinationState);
				}
			}
			
			// Energy is collected from farther away, within 25 frames of travel, which is 50 units
			// in the example above.
			if (hit.distance < missileSpeed * Time.deltaTime * 25.0f && hit.collider.tag == "Energy")
			{
			
				
				Energy energy = hit.collider.GetComponent<Energy>();
				// Pickups whose containEnergy is false give nothing.
				if (energy.containEnergy)
				{
					bonusEnergy.Play();
					energy.Take();
					energyAlert.Stop();
					
					
					
					gauge.color = hudColor;
					// Adds 0.35 up to a cap of 1, so 0.8 becomes 1.0; the flying sound restarts if
					// an empty tank had stopped it.
					currentEnergy = Mathf.Min(1.0f, currentEnergy + 0.35f);
					
					if (!missileFlyingSound.isPlaying)
					{
						missileFlyingSound.Play();
					}
				}
			}
		}
	}
	
	public override void Dispose()
	{
		// Hides the enemy marker when this state ends.
		enemyTargetSprite.enabled = false;
	}
}
