using UnityEngine;

public class GameLoader : MonoBehaviour
{

	public int testLevel;
	public int campaign;
	// Use this for initialization
	void Start ()
	{
		// Adds the "game" scene on top of the current one without unloading it.
		Application.LoadLevelAdditive ("game");
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
