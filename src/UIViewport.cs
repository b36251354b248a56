using UnityEngine;

/// <summary>
/// Add this script to a camera that you want to display inside its parent panel's clipping region.
/// You can attach it to a scene GUI camera, or a 3D object camera.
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

	/// <summary>
	/// Auto-assign the camera on start.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Automatically transfer the source camera's position and rotation to our own.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftScreenPoint = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightScreenPoint = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen points have y growing upward, so bottomRight supplies the rect's bottom edge.
			// With a 1000x500 screen, topLeft at (100,400) and bottomRight at (300,200) give the
			// normalized rect (0.1, 0.4, 0.2, 0.4).
			Rect rect = new Rect(topLeftScreenPoint.x / Screen.width,
								 bottomRightScreenPoint.y / Screen.height,
								(bottomRightScreenPoint.x - topLeftScreenPoint.x) / Screen.width,
								(topLeftScreenPoint.y - bottomRightScreenPoint.y) / Screen.height);

			// Scaling by the rect height keeps the content's on-screen size tied to fullSize as
			// the region shrinks.
			float adjustedFullSize = fullSize * rect.height;

			// Update the rect of the camera
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != adjustedFullSize) mCam.orthographicSize = adjustedFullSize;
		}
	}
}
