using UnityEngine;

/// <summary>
/// Attaching this script to a camera restricts its viewport to the screen rectangle spanned by
/// the topLeft and bottomRight transforms, as seen from the source camera.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects start at the bottom left, so y comes from bottomRight. Screen
			// 800x600, tl (100,500), br (300,200) gives rect (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scales the ortho size by the height fraction: fullSize 1 and height 0.5 give 0.5.
			float size = fullSize * rect.height;

			// Assigns only on change, so unchanged frames don't write to the camera.
			if (rect != mCam.rect)
				mCam.rect = rect;
			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
