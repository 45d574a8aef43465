/*
 * End screen whose btnNext button returns the player to the home scene.
 */
using UnityEngine;

public class GameCompleted : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GameObject btnNext = transform.Find ("btnNext").gameObject;
		UIEventListener.Get (btnNext).onClick += OnClickNext;
	}

	void OnClickNext(GameObject source){
		Application.LoadLevel ("home");
	}
}
