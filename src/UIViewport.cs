using UnityEngine;
using LuaInterface;
using LuaFramework;

// Make the script also work in edit mode.
[ExecuteInEditMode]
[RequireComponent(typeof(Camera)), AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    Camera mCam;

    /// <summary>
    /// Source camera that we will be referencing.
    /// </summary>

    public Camera sourceCamera;

    /// <summary>
    /// Viewport corners transform (top left and bottom right).
    /// </summary>

    public Transform topLeft;
    public Transform bottomRight;

    /// <summary>
    /// What will be considered a "full" screen size. For example, with 16/10 aspect the "full" size may be 768.
    /// </summary>

	public float fullSize = 1f;

	void Start ()
    {
        mCam = GetComponent<Camera>();

        if (sourceCamera == null)
        {
            // Falls back to the main camera when no source camera is assigned.
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate ()
	{
		// Without both corners the camera rect and size are left as they are.
		if (topLeft != null && bottomRight != null)
		{
            Vector3 vMin = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 vMax = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen space has its origin at the bottom left, so y and height come from
            // bottomRight. Example: on a 1920x1080 screen, corners at (480, 810) and (1440, 270)
            // give a rect of x 0.25, y 0.25, width 0.5, height 0.5.
            Rect rect = new Rect(vMin.x / Screen.width, vMax.y / Screen.height, (vMax.x - vMin.x) / Screen.width, (vMin.y - vMax.y) / Screen.height);
			// The orthographic size follows the rect's height. Example: fullSize 768 with height
			// 0.5 gives 384.
			float size = fullSize  * rect.height	;

            if (rect != mCam.rect)
                mCam.rect = rect;

            if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
