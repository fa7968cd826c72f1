using UnityEngine;

/// <summary>
/// Very useful script that lets you re-position the camera to be right above the specified target.
/// It's an ideal solution for put-your-camera-anywhere-you-want kind of games.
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
	/// Initialize the camera.
	/// </summary>

	void Start () { mCam = GetComponent<Camera>(); if (sourceCamera == null) sourceCamera = Camera.main; }

	/// <summary>
	/// Update the camera's rectangle and size.
	/// </summary>

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the rect starts at the bottom corner. Values are screen
			// fractions: tl.x 100 on a 1000-wide screen gives x 0.1.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// fullSize holds when the rect spans the full screen height.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
