using UnityEngine;

public class MissileColiderProxy : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Only logs trigger entries; no game state changes here.
	/// </summary>
	void OnTriggerEnter( Collider other){
		Debug.Log ( "missile colide");
	}
}
