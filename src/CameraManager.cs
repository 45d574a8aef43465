using UnityEngine;

public class CameraManager : MonoBehaviour {
	public GameObject[] cameras;

	static CameraManager instance;
	public static GameObject current;

	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Activates only exact name matches and deactivates all others. An unknown name turns every
	/// camera off and leaves current unchanged.
	/// </summary>
	public static void SetCamera (string cameraName){
		foreach (GameObject cam in instance.cameras){
			if (cam.name == cameraName){
				cam.SetActive(true);
				current = cam;
			}else{
				cam.SetActive(false);
			}
		}
	}
}
