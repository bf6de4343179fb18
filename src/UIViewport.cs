/*
 * Each frame, fits this camera's viewport to the screen rectangle between two marker transforms as
 * seen by a source camera, and scales its orthographic size by that rectangle's height.
 */
using UnityEngine;

/// <summary>
/// Camera that will be synchronized to account for the parent's dpi and scaling.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		// Falls back to the main camera when none is assigned.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Only topLeft's active state decides whether the camera is turned on or off.
			if (topLeft.gameObject.activeInHierarchy)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// For example, on a 1000 by 1000 screen, tl at (100,500) and br at (300,200) give
				// x 0.1, y 0.2, width 0.2, height 0.3, so fullSize 1 yields size 0.3.
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

				float size = fullSize * rect.height;

				// Assigns only when the value has changed.
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else
			{
				mCam.enabled = false;
			}
		}
	}
}
