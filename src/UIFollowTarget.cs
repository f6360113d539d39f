using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{

    //场景摄像机，用于获取目标世界坐标
    public Camera sceneCamera;

    //UI摄像机，用了把屏幕坐标转成UI坐标
    public Camera nguiCamera;

	// Use this for initialization
	void Start () {
        // Cameras set in the Inspector or through the setters before Start runs are kept.
        if (sceneCamera == null)
            sceneCamera = Camera.main;
        if (nguiCamera == null)
            nguiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Runs in LateUpdate so the position uses wherever the target moved to this frame.
    /// </summary>
    void LateUpdate()
    {
        if (sceneCamera == null || nguiCamera == null || target == null)
            return;

        Vector3 screenPos = sceneCamera.WorldToScreenPoint(target.transform.position);

        Vector3 uiPos = nguiCamera.ScreenToWorldPoint(screenPos);



        // The z from WorldToScreenPoint is the distance from the scene camera, so it is zeroed to
        // keep the widget on the UI plane.
        uiPos.z = 0;
        this.gameObject.transform.position = uiPos;
    }

    public void SetSceneCamera(Camera camera)
    {
        this.sceneCamera = camera;
    }

    public void SetNguiCamera(Camera camera)
    {
        this.nguiCamera = camera;
    }

    public void SetTarget(GameObject go)
    {
        this.target = go;
    }

    public GameObject target;
}
