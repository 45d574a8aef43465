/*
 * The btnNext button jumps straight to victory by handing GameStateManager a VictoryState built
 * from a default RaycastHit.
 */
using UnityEngine;

public class DebugGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject btnPlay = transform.Find ("btnNext").gameObject;
		UIEventListener.Get (btnPlay).onClick += OnClickNext;
	}

	void OnClickNext(GameObject source){
		VictoryState state = new VictoryState(new RaycastHit());
		GameStateManager.SetGameState(state);
	}

}
