using UnityEngine;

/// <summary>
/// Entry point that starts the game in the enemy briefing state.
/// </summary>
public class GameManager : MonoBehaviour {
	private GameObject mainCamera;
	private GameObject introCamera;
	private GameObject planeAnimated;
	private GameObject plane;
	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
		Debug.Log("start");
		
		//showing the enemy missile launcher before entering the game
		Debug.Log("START EnemyIntroState");
		// The flow always opens on the briefing before any flight state.
		GameStateManager.SetGameState(new EnemyIntroState());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
