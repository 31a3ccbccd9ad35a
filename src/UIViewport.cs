using UnityEngine;

/// <summary>
/// Very simple script that makes it possible to position a camera using two transforms.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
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
		// The fallback is taken only once, here, and LateUpdate uses sourceCamera without a null
		// check.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Wait for the game object to become active
			if (topLeft.gameObject.activeInHierarchy)
			{
				// Screen points are divided by the screen size to get viewport coordinates from 0
				// to 1. Screen y grows upward, so bottomRight gives the rect's bottom edge.
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

				// Calculate the camera's view rectangle and the corresponding normalized orthographic size
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				// Scaling by the rect height keeps world units the same size as on a full-screen
				// camera. For example, markers spanning half the screen height with fullSize 1
				// give orthographicSize 0.5.
				float size = fullSize * rect.height;

				// Only change things if we have to -- this way changes in the editor won't be instantly lost
				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != size) mCam.orthographicSize = size;
				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
