using UnityEngine;

/// <summary>
/// Attaching this script to a camera sets its viewport rectangle to the screen area between two
/// world-space markers, as seen by the source camera. Unlike Unity's built-in Viewport Rect, the
/// resulting rectangle may extend off-screen.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;

	Camera mCam;
	public float fullSize = 1f;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 pos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bot = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Normalised to screen size; y starts at the bottom marker because screen y grows
			// upward, so height is top minus bottom.
			Rect rect = new Rect(pos.x / Screen.width, bot.y / Screen.height, (bot.x - pos.x) / Screen.width, (pos.y - bot.y) / Screen.height);
			// Orthographic size follows the rect's share of screen height, e.g. fullSize 1 and
			// height 0.5 give 0.5.
			float size = fullSize * rect.height;

			// Only assigns when the value differs.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
