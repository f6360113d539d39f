/*
 * Tweens the node's local Euler angles by (RotateX, RotateY, RotateZ) over speed seconds, starting
 * on Awake. Awake stores the start angles and offsets that BeginPlay, RevertPlay and Stop reset
 * from. Every frame SetRotation recomputes the target as org plus the Rotate fields and restarts
 * the clock when those fields change, which is how PingPong reverses and how runtime edits take
 * effect. On arrival Once holds, Loop snaps back to the start, and PingPong runs back once then
 * calls Stop, which restores the stored angles and disables the component.
 */
using UnityEngine;

// 节点旋转 Node rotation
public class AnimationRotate : AnimationBase
{
    public enum Style { Once, Loop, PingPong }
    public float RotateX;
    public float RotateY;
    public float RotateZ;
    public float speed = 10f;
    public Style animStype;

    private float timeCount = 0;
    private float targetRotateX;
    private float targetRotateY;
    private float targetRotateZ;

    private float tempRotateX;
    private float tempRotateY;
    private float tempRotateZ;

    private float orgRotateX;
    private float orgRotateY;
    private float orgRotateZ;
    private Vector3 m_oriEulerAngle;
    private Vector3 m_oriRotate;
    private bool rotateState = true;
    private Quaternion pingpongRotate;

    private void Awake()
    {
        m_oriEulerAngle = transform.localEulerAngles;
        m_oriRotate = new Vector3(RotateX, RotateY, RotateZ);
        // Calling BeginPlay here makes the rotation run as soon as the object loads, without any
        // caller.
        BeginPlay();
    }

    [ContextMenu("BeginPlay")]
    void ExecuteBeginPlay()
    {
        BeginPlay();
    }


    [ContextMenu("Stop")]
    void ExecuteStop()
    {
        Stop();
    }

    public override void BeginPlay()
    {
        this.transform.localEulerAngles = m_oriEulerAngle;

        // Rotate fields are restored because PingPong negates them during a run.
        RotateX = m_oriRotate.x;
        RotateY = m_oriRotate.y;
        RotateZ = m_oriRotate.z;
        orgRotateX = transform.localEulerAngles.x;
        orgRotateY = transform.localEulerAngles.y;
        orgRotateZ = transform.localEulerAngles.z;

        targetRotateX = orgRotateX + RotateX;
        targetRotateY = orgRotateY + RotateY;
        targetRotateZ = orgRotateZ + RotateZ;

        rotateState = true;
        enabled = true;
    }

    // revert plan a motion
    public void RevertPlay()
    {
        // The node is placed at the end pose first, so the reverse run starts there no matter
        // where it was.
        this.transform.localEulerAngles = m_oriEulerAngle + m_oriRotate;
        RotateX = -m_oriRotate.x;
        RotateY = -m_oriRotate.y;
        RotateZ = -m_oriRotate.z;
        orgRotateX = transform.localEulerAngles.x;
        orgRotateY = transform.localEulerAngles.y;
        orgRotateZ = transform.localEulerAngles.z;

        targetRotateX = m_oriEulerAngle.x;
        targetRotateY = m_oriEulerAngle.y;
        targetRotateZ = m_oriEulerAngle.z;

        rotateState = true;
        enabled = true;
    }

    public override void Stop()
    {
        transform.localEulerAngles = m_oriEulerAngle;
        this.enabled = false;
    }

    public void SetRotation()
    {
        if (tempRotateX != RotateX || tempRotateY != RotateY || tempRotateZ != RotateZ)
        {
            timeCount = 0;
        }

        tempRotateX = RotateX;
        tempRotateY = RotateY;
        tempRotateZ = RotateZ;


        targetRotateX = orgRotateX + tempRotateX;
        targetRotateY = orgRotateY + tempRotateY;
        targetRotateZ = orgRotateZ + tempRotateZ;
    }

    void Update()
    {
        SetRotation();

        if (transform.localEulerAngles.x != targetRotateX || transform.localEulerAngles.y != targetRotateY || transform.localEulerAngles.z != targetRotateZ)
        {
            // Example: start y 0, RotateY 90, speed 2: at timeCount 1 y is 45; from 1.9 s on it
            // snaps to 90.
            if (timeCount < (speed - 0.1f))
            {
                transform.localEulerAngles = new Vector3(orgRotateX + (targetRotateX - orgRotateX) * timeCount / speed, orgRotateY + (targetRotateY - orgRotateY) * timeCount / speed, orgRotateZ + (targetRotateZ - orgRotateZ) * timeCount / speed);
                timeCount += Time.deltaTime;
            }
            else
            {
                transform.localEulerAngles = new Vector3(targetRotateX, targetRotateY, targetRotateZ);
                if (animStype == Style.Loop)
                {
                    transform.localEulerAngles = new Vector3(orgRotateX, orgRotateY, orgRotateZ);
                    timeCount = 0;
                }
                else if (animStype == Style.PingPong)
                {
                    timeCount = 0;
                    if (rotateState == true)
                    {
                        // The reached pose becomes the new start and the offsets flip; next frame
                        // SetRotation sees the change and sets target back to the first start,
                        // e.g. 90 + (-90) = 0.
                        orgRotateX = targetRotateX;
                        orgRotateY = targetRotateY;
                        orgRotateZ = targetRotateZ;
                        RotateX = -RotateX;
                        RotateY = -RotateY;
                        RotateZ = -RotateZ;

                        rotateState = false;
                    }
                    else
                    {
                        Stop();
                    }
                }
            }
        }
    }
}
