/*
 * Moves this object along the iTween path named road in an endless, linear 20-second loop, turning
 * it to face along the path.
 */
using UnityEngine;

public class Driver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		iTween.MoveTo(this.gameObject, iTween.Hash ("path", iTweenPath.GetPath( "road" ),"time",20, "easetype", iTween.EaseType.linear, "loopType", "loop", "orienttopath", true, "includechildren", true, "looktime", .01f) );
	}

	// Update is called once per frame
	void Update () {
	
	}
}
