/*
 * Runs an energy pickup: the model spins, and while the camera is within 700 units a GUITexture
 * marker follows its viewport position and grows as the camera closes in. Take and Hide empty the
 * pickup, with Take also playing the gain effect, and Reset refills it. Update reads containEnergy
 * and hides the marker once the pickup is emptied.
 */
using UnityEngine;

public class Energy : MonoBehaviour {

	public bool containEnergy = true;
	

	private Transform targetTransform;
	private GUITexture targetTexture;
	private Transform mTransform;
	private Rect normalInset;
	private Rect smallInset;
	private GameObject gainParticles;
	private Transform modelContainer;
	private float startScalingDistance = 300f;
	private float smallSize = 50f;
	private float normalSize = 128f;
	// Use this for initialization
	void Start () {
		mTransform = transform;
		modelContainer = mTransform.Find ("modelContainer");
		targetTexture = mTransform.Find ("energyTarget").GetComponent<GUITexture> ();
		targetTransform = mTransform.Find ("energyTarget");
		gainParticles = mTransform.Find ("gainParticles").gameObject;
		gainParticles.SetActive (false);
		// Insets are centred on the marker position, hence the negative half-size offsets.
		smallInset = new Rect (-smallSize / 2f, -smallSize / 2f, smallSize, smallSize);
		normalInset = new Rect ();

	}

	public void Take(){
		modelContainer.gameObject.SetActive (false);
		gainParticles.SetActive (true);
		containEnergy = false;
	}

	public void Hide(){
		modelContainer.gameObject.SetActive (false);
		gainParticles.SetActive (false);
		containEnergy = false;
	}

	public void Reset(){
		modelContainer.gameObject.SetActive (true);
		gainParticles.SetActive (false);
		containEnergy = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Without a current camera there is nothing to project the marker onto.
		if (CameraManager.current == null) {
			return;
		}
		if (!containEnergy) {
			targetTexture.enabled = false;
			return;
		}

		modelContainer.Rotate (Vector3.up * 35 * Time.deltaTime);
		Vector3 dist = CameraManager.current.camera.transform.position - mTransform.position;

		if (dist.magnitude < 700) {
			Vector3 screenPoint = CameraManager.current.camera.WorldToViewportPoint (mTransform.position);
			// Viewport coordinates run from 0 to 1 across the screen, and z must be positive for
			// points in front of the camera.
			bool onScreen = screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y > 0 && screenPoint.y < 1;
			targetTransform.position = screenPoint;
			targetTexture.enabled = onScreen;
			if (dist.magnitude > startScalingDistance) {
				targetTexture.pixelInset = smallInset;
			} else {
				// Size grows linearly from 50 to 128: at 150 units the scale is (300-150)/300 =
				// 0.5, so the marker is 78*0.5+50 = 89 pixels.
				float scale = ((startScalingDistance - dist.magnitude) / startScalingDistance);
				float currentSize = (normalSize - smallSize) * scale + smallSize;
				normalInset.Set(-currentSize/2f, -currentSize/2f, currentSize, currentSize);
				targetTexture.pixelInset = normalInset;
				
			}
		} else {
			targetTexture.enabled = false;
		}
	}


}
