/*
 * Starts loading the first campaign's level in the background when the object starts, and holds
 * back its activation until GoLevel is called.
 */
using UnityEngine;
using System.Collections;


public class AirportLevelLoader : MonoBehaviour {

	private float loadProgress;
	private AsyncOperation status;
	private bool doLoadNextFrame = true;
	
	void Start (){
		StartCoroutine(LevelLoaderProcess());
	}

	IEnumerator LevelLoaderProcess (){

		GameStatics.currentCampaign = 0;
		
		status = Application.LoadLevelAsync("level" + GameStatics.currentCampaign);
		status.allowSceneActivation = false;

		while (!status.isDone) {	
			loadProgress = status.progress;
			
			// While activation is held, progress stops at 0.9 and isDone stays false, so this
			// check is what ends the polling loop.
			if (loadProgress >= 0.9f) {
				Debug.Log("almost done");
				break;
			}
			
			yield return null;
		}
		
		while (!doLoadNextFrame) {
			Debug.Log("still waiting");
			yield return new WaitForSeconds(1f);
		}
		
		yield return status;
	}

	public void GoLevel () {
		status.allowSceneActivation = true;
	}

	// Update is called once per frame
	void Update () {
	
	}
}
