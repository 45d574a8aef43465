/*
 * Holds a missile's light and fire effect children, which start switched off, and EnableFire
 * toggles them together. Start overwrites submissil with the missil child.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	public bool isNearBuilding = false;
	public Transform submissil;

	public float precision = 10f;
	public float speed = 40f;

	private GameObject light;
	private GameObject fire;

	// Use this for initialization
	void Start () {
		light = transform.Find ("light").gameObject;
		fire = transform.Find ("fire").gameObject;
		EnableFire (false);
		submissil = transform.Find ("missil");
	}

	public void EnableFire(bool enabled){
		light.SetActive (enabled);
		fire.SetActive (enabled);
	}
	
}
