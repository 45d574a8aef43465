/*
 * Each frame the target is projected through CameraManager.current's camera into viewport space.
 * The children are shown or hidden as the target enters or leaves the view, and the viewport point
 * becomes a screen-centred local position.
 */
using UnityEngine;

/// <summary>
/// Smooth-follow the specified target.
/// </summary>

[AddComponentMenu("NGUI/Examples/Follow Target")]
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	private Transform mTrans;
	private Camera mGameCamera;
	private Camera mUICamera;
	

	public bool disableIfInvisible = true;
	private bool mIsVisible;
	
	void Awake() { mTrans = transform; }

	void Start ()
	{
	}

	public void SetTarget(Transform t){
		
		target = t;
		GameObject uiRoot3D = GameObject.Find("UI Root (3D)");
		mUICamera = uiRoot3D.transform.FindChild("Camera").camera;
	}
	
	void SetVisible (bool val)
	{
		mIsVisible = val;

		for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
		{
			NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
		}
	}

	void Update ()
	{
		if (target == null)
		{
			SetVisible(false);
			return;
		}
		
		Vector3 pos = CameraManager.current.camera.WorldToViewportPoint(target.position);
		
		// Viewport x and y run from 0 to 1, and z > 0 means in front of the camera; points exactly
		// on an edge count as hidden.
		bool visible = pos.z > 0f && pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f;
		
		Debug.Log("is visible : "+visible);
		
		// SetVisible runs only on a change, because it toggles every child.
		if (disableIfInvisible && mIsVisible != visible) SetVisible(visible);

        pos.z = -180.0f;
		// On an 800-pixel-wide screen, x = 0.25 gives 0.25*800 - 400 = -200, left of centre.
		pos.x =  pos.x * Screen.width - Screen.width/2;
		pos.y = pos.y * Screen.height - Screen.height/2;
		transform.localPosition = pos;
	}
}
