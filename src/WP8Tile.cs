using UnityEngine;

/// <summary>
/// Holds no behaviour; its empty Start and Update do nothing per frame.
/// </summary>
public class WP8Tile : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
