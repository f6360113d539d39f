/*
 * Animates an NGUI sprite's fillAmount from start to end over time seconds, started by StartMovie,
 * and calls an optional Lua function once when it arrives. The callback is held until StartMovie
 * replaces it or the component is destroyed, and is disposed then.
 */
using UnityEngine;
using LuaInterface;

//对UI精灵的 image type= fill进行动画
public class AnimationSpProgress : MonoBehaviour
{
    private UISprite m_sp;
    public float m_start;
    public float m_end;
    public float m_time;

    private LuaFunction m_onFinish;
    private bool m_isStart;
    private float m_per;

    void Awake()
    {
        m_sp = GetComponent<UISprite>();
        m_onFinish = null;
    }

    void Update()
    {
        if (m_isStart == false)
        {
            return;
        }

        float tempChange = Time.deltaTime * m_per;
        m_sp.fillAmount += tempChange;
        // A step that would carry the fill past m_end stops at it.
        if ((m_sp.fillAmount - m_end) * m_per > 0)
        {
            m_sp.fillAmount = m_end;
        }
        float tempDis = Mathf.Abs(m_sp.fillAmount - m_end);

        // Within 0.01 of end counts as finished; equal start and end finish on the first frame.
        if (tempDis < 0.01)
        {
            m_isStart = false;

            if (m_onFinish != null)
            {
                m_onFinish.Call();
            }
        }
    }


    [ContextMenu("Execute")]
    void Execute()
    {
        // Fetched again so the menu works even when Awake has not run.
        m_sp = GetComponent<UISprite>();
        this.StartMovie(m_start, m_end, m_time, null);
    }


    public void StopMovie()
    {
        m_isStart = false;
    }

    void OnDestroy()
    {
        if (m_onFinish != null)
        {
            m_onFinish.Dispose();
            m_onFinish = null;
        }
    }



    public void StartMovie(float start, float end, float time, LuaFunction onFinish)
    {
        if (m_onFinish != null && m_onFinish != onFinish)
        {
            m_onFinish.Dispose();
        }

        m_isStart = true;
        m_start = start;
        m_end = end;
        m_time = time;
        // m_per is fill per second, its sign giving direction: start 0, end 1, time 2 gives 0.5.
        m_per = (m_end - m_start) / time;
        m_onFinish = onFinish;
        m_sp.fillAmount = start;
    }
}
