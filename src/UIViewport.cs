/*
 * Each frame after updates, fits this camera's viewport to the screen box spanned by two
 * transforms as seen from the source camera, and scales its orthographic size by the box's height
 * fraction.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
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
			Vector3 scrTL = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 scrBR = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects start at the bottom-left, so y comes from the bottom-right point.
			// With TL at (100,500) and BR at (300,200) on a 1000x1000 screen, the rect is (0.1,
			// 0.2, 0.2, 0.3).
			Rect rect = new Rect(scrTL.x / Screen.width, scrBR.y / Screen.height,
				(scrBR.x - scrTL.x) / Screen.width, (scrTL.y - scrBR.y) / Screen.height);

			// With that 0.3 height and fullSize 1, the size is 0.3.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
