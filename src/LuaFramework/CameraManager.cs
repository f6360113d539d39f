/*
 * Follows Target each frame while in focus-point mode, placing the camera Distance back along -Z
 * and facing it. It then orbits the target by RotateX about world X and RotateY about world Y.
 * Awake sets that mode and publishes the instance through Inst.
 */
using UnityEngine;

namespace LuaFramework {
public class CameraManager : LuaFramework.Base {

    public static CameraManager Inst = null;

    public float Distance;
    public float RotateX;
    public float RotateY;
    public Transform Target;
    private CameraMode m_curMode;    //摄像机模式

    private CameraMode CurMode {
        get { return m_curMode; }
        set {
            m_curMode = value;
        }
    }
    void Awake()
    {
        m_curMode = CameraMode.FocusPoint;
        Inst = this;
    }

    // Update is called once per frame
    void Update ()
    {
        if (m_curMode == CameraMode.FocusPoint)
        {
            OnFocusPointUpdate();
        }
    }

    private void OnFocusPointUpdate()
    {
        if (Target != null)
        {
            transform.position = Target.position - Vector3.forward * Distance;
            transform.LookAt(Target);
            // RotateAround also turns the camera's orientation, so it keeps facing the target.
            transform.RotateAround(Target.position,new Vector3(1,0,0),RotateX);
            transform.RotateAround(Target.position,new Vector3(0,1,0),RotateY);    
        }
    }

    public Transform GetTarget()
    {
        return Target;
    }
    
}
}
