/*
 * Plays the drop. Start moves the main camera to the intro camera's pose, detaches the missile
 * from the plane and plays the launch sound. Update keeps the plane flying, lets the missile fall
 * and pitch while the camera trails it, and once half a second has passed queues DrivingState.
 */
using UnityEngine;

public class LaunchingState : GameState
{
	GameObject planeAnimated;
	GameObject missil;
	GameObject mainCamera;
	float launchingTime;

	public LaunchingState()
	{
		
	}
	
	public override void Start(){
		PanelManager.DeactivateAll ();
		Transform introCamera = GameObject.Find("IntroCamera").transform;
		CameraManager.SetCamera ("Main Camera");
		mainCamera = GameObject.Find("Main Camera");
		mainCamera.transform.position = introCamera.position;
		mainCamera.transform.rotation = introCamera.rotation;
		planeAnimated = GameObject.Find("PlaneAnimated");
		string missileName = EnemyOrder.GetEnemyAt (GameStatics.currentMission).GetComponent<Enemy> ().missileName;
		if (GameStatics.useSpecialMissile) {
			missileName = "Missile4";
		}
		missil = GameObject.Find( missileName);
		// Unparenting stops the missile from following the plane container.
		missil.transform.parent = null;
		launchingTime = 0;
		GameObject.Find ("missileLaunch").audio.Play ();
	}

	public override void Update(){
		planeAnimated.transform.Translate ( Vector3.forward * Time.deltaTime * 50);
		// Falls 10 units per second along world down.
		missil.transform.Translate (Vector3.down * Time.deltaTime * 10,Space.World );
		// Pitches 5.2 degrees per second about its own x axis.
		missil.transform.Rotate (Vector3.right * Time.deltaTime * 5.2f);

		// The camera sits 5 behind and 2 above the missile on world axes. For example, a missile
		// at (0,100,50) puts the camera at (0,102,45).
		Vector3 localPos = missil.transform.position;
		localPos.z -= 5;
		localPos.y+= 2;

		mainCamera.transform.position = localPos;
		launchingTime += Time.deltaTime;

		// SetGameState only queues the switch until the next FixedUpdate, so the branch runs only
		// while no switch is queued.
		if(launchingTime >= 0.5f && GameStateManager.instance.nextGameState == null){
			GameObject.Find ("missileFlying").audio.Play ();
			GameStateManager.SetGameState ( new DrivingState ());
		}
	}

	public override void Dispose(){
	}
}
