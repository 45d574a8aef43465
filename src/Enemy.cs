/*
 * Controls an enemy target's look and motion. Awake caches the model and fire children, pauses any
 * MegaPathFollow and remembers its start distance. Activate restarts the path from that distance,
 * and Explode swaps in the burned material and the fire. The SetAs methods restyle the target by
 * mission status and hide plane models except for the current mission.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public bool isPlane;
	public string missileName = "Missil0";

	private MegaPathFollow pathFollow;
	private float pathFollowStartDistance;
	private Transform model;
	private GameObject fire;


	void Awake () {
		model = transform.FindChild ("enemyModel");
		fire = transform.Find ("fire").gameObject;
		fire.SetActive (false);

		pathFollow = GetComponent<MegaPathFollow> ();

		// The path mover is optional, and every use checks for null, so enemies without one still
		// work.
		if(pathFollow != null){
			pathFollow.animate = false;
			pathFollowStartDistance = pathFollow.distance;
		}
	}

	public void Activate(){
		if (pathFollow != null) {
			pathFollow.distance = pathFollowStartDistance;
			pathFollow.animate = true;
		}
	}

	public void Explode(){
		Material explosedMat = Resources.Load ("ExplosedEnemy") as Material;
		model.renderer.sharedMaterial = explosedMat;
		fire.SetActive (true);

		if(pathFollow != null){
			pathFollow.animate = false;
		}
	}

	public void SetAsCurrentMission(Material material){
		model.gameObject.SetActive (true);
		model.renderer.sharedMaterial = material;
	}

	public void SetAsExplosed(Material material){
		if(isPlane){
			model.gameObject.SetActive(false);
		}
		model.renderer.sharedMaterial = material;
		fire.SetActive (true);
	}

	public void SetAsOldMission(Material material){
		if(isPlane){
			model.gameObject.SetActive(false);
		}
		model.renderer.sharedMaterial = material;
		fire.SetActive (false);
	}

	public void SetAsFutureMission(Material material){
		if(isPlane){
			model.gameObject.SetActive(false);
		}
		model.renderer.sharedMaterial = material;
	}

	public void StopFire(){
		fire.SetActive (false);
		if(pathFollow != null){
			pathFollow.animate = false;
			// Saving the current distance makes the next Activate resume from this point instead
			// of the original start.
			pathFollowStartDistance = pathFollow.distance;

		}
	}

}
