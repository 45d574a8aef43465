/*
 * Hides its own object as soon as it starts, and a click does nothing.
 */
using UnityEngine;

public class RestoreButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		NGUITools.SetActive (this.gameObject, false);
	}

	void OnClick(){
	}
	// Update is called once per frame
	void Update () {
	
	}
}
