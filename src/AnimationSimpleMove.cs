/*
 * Moves Target's local position linearly from where BeginPlay finds it to the fixed local point
 * (XDis, YDis, ZDis), taking Speed seconds; Stop freezes it mid-way.
 */
using UnityEngine;

public class AnimationSimpleMove : AnimationBase
{
    public Transform Target;
    public float Speed = 1.0f;
    public float XDis;
    public float YDis;
    public float ZDis;

    private Vector3 m_begin;
    private Vector3 m_target;
    private float m_passTime;
    private bool m_isPlaying;

    public override void BeginPlay()
    {
        if (Target == null)
        {
            return;
        }

        if (Speed == 0)
        {
            return;
        }

        m_begin = Target.localPosition;
        m_target = new Vector3(XDis, YDis, ZDis);
        m_passTime = 0;
        m_isPlaying = true;
    }

    public override void Stop()
    {
        m_isPlaying = false;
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

    void Update()
    {
        if (m_isPlaying == true)
        {
            // Checked again each frame because Target or Speed may change during play, and Speed
            // divides below.
            if (Target == null || Speed == 0)
            {
                m_isPlaying = false;
                return;
            }

            m_passTime += Time.deltaTime;
            // Example: begin (0,0,0), point (4,0,0), Speed 2: after 1 s it is at (2,0,0); past 2 s
            // it snaps to the point and stops.
            Target.localPosition = m_begin + (m_target - m_begin) * m_passTime / Speed;

            if (m_passTime > Speed)
            {
                Target.localPosition = m_target;
                m_isPlaying = false;
            }
        }
    }
}
