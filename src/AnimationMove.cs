/*
 * Moves the node's local position in a straight line from where BeginPlay finds it to its rest
 * position plus (moveX, moveY, moveZ), or back to rest with RevertPlay. Update advances the shared
 * org, target and timeCount each frame and idles once the position equals target. On arrival, Once
 * stays put, Loop jumps back to the start and repeats, and PingPong runs back once and then calls
 * Stop, which disables the component and returns it to rest.
 */
using UnityEngine;


// 节点移动 Node Movement
public class AnimationMove : AnimationBase
{
    public enum Style { Once, Loop, PingPong }
    public float moveX;
    public float moveY;
    public float moveZ;
    public float speed = 10f;
    public Style animStype;

    private bool begin = true;
    private Vector3 org = new Vector3();
    private Vector3 target = new Vector3();
    private bool pingpongState = true;
    private Vector3 m_move = new Vector3();
    private float timeCount = 0;
    private Vector3 m_oriPos;
    private Vector3 m_tmp;
    private float m_costTime;

    private void Awake()
    {
        // The rest position and offset are read once here, so later edits to moveX/Y/Z are
        // ignored. Until BeginPlay the target is the rest position, so the node stays put.
        m_oriPos = transform.localPosition;
        target = m_oriPos;
        m_move.x = moveX;
        m_move.y = moveY;
        m_move.z = moveZ;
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
        org = transform.localPosition;
        target = m_oriPos + m_move;
        // Re-enabling is required because Stop turns Update off.
        enabled = true;
        pingpongState = true;
        timeCount = 0;
        // Duration is distance over the offset's length times speed, so speed is seconds for a
        // full offset: offset (2,0,0), speed 10, starting at rest gives 10 s; starting halfway
        // gives 5 s.
        m_costTime = Vector3.Distance(target, org) / m_move.magnitude * speed;
    }

    //revert play a motion
    public void RevertPlay()
    {
        target = m_oriPos;
        org = transform.localPosition;
        timeCount = 0;
        enabled = true;
        pingpongState = true;
        m_costTime = Vector3.Distance(target, org) / m_move.magnitude * speed;
    }

    public override void Stop()
    {
        this.enabled = false;
        this.transform.localPosition = m_oriPos;
    }

    void Update()
    {
        if (transform.localPosition != target)
        {
            // Within 0.1 s of the end the move snaps to target instead of interpolating further.
            if (timeCount < (m_costTime - 0.1f))
            {
                transform.localPosition = org + (target - org) * timeCount / m_costTime;
                timeCount += Time.deltaTime;

            }
            else
            {
                transform.localPosition = target;
                timeCount = 0;

                if (animStype == Style.Loop)
                {

                    transform.localPosition = org;

                }
                else if (animStype == Style.PingPong)
                {
                    if (pingpongState == true)
                    {

                        m_tmp = target;
                        target = org;
                        org = m_tmp;
                        pingpongState = false;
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
