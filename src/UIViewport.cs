using UnityEngine;

/// <summary>
/// Manages a fixed size camera. e.g. Running a game on a huge resolution display can make the UI really tiny. This
/// script allows you to lock it to a specific size.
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
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Screen positions of the anchor points
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalised viewport from the two anchors. Screen y grows upward, so b.y is the
			// bottom edge. E.g. a=(100,500), b=(300,200) on a 400x600 screen gives x 0.25, y 0.33,
			// w 0.5, h 0.5.
			Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height, (b.x-a.x)/Screen.width, (a.y - b.y)/Screen.height);
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
