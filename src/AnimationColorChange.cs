/*
 * Steps the renderer's material colour through colorArray, holding each entry changeTime seconds
 * from BeginPlay on; Stop freezes it on the current colour. Update idles while the material lacks
 * _Color, or while off-screen if isUnvisibleStop is set, and time does not advance then.
 */
using UnityEngine;

//节点颜色变化 Node color change
public class AnimationColorChange : AnimationBase
{
    public Color[] colorArray = new Color[1];
    public float changeTime = 1f;
    public bool isUnvisibleStop = true;

    private Renderer m_renderer;
    public bool loop;
    private bool m_isStart = false;
    private int index = 0;
    private float timeCount = 0;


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
        if (m_renderer == null)
        {
            m_renderer = gameObject.GetComponent<MeshRenderer>();
        }

        m_isStart = true;
        index = 0;
        timeCount = 0;
        if (m_renderer.material.HasProperty("_Color"))
        {
            m_renderer.material.color = colorArray[index];
        }
    }

    public override void Stop()
    {
        m_isStart = false;
    }

    void Start()
    {
        m_renderer = gameObject.GetComponent<MeshRenderer>();
    }

    void Update()
    {
        if (!m_isStart)
            return;
        if (!m_renderer.isVisible && isUnvisibleStop)
            return;
        if (!m_renderer.material.HasProperty("_Color"))
            return;

        // Example with three colours and changeTime 1: at timeCount 1.2 index becomes 1 and colour
        // 1 is shown; the run ends once timeCount reaches 3, leaving the last colour.
        if (timeCount < colorArray.Length * changeTime)
        {
            timeCount += Time.deltaTime;

            if (timeCount >= changeTime * (index + 1))
            {
                if (index + 1 < colorArray.Length)
                    index++;
            }

            if (changeTime * (index) < timeCount && timeCount < changeTime * (index + 1))
            {
                m_renderer.material.color = colorArray[index];

            }

        }
        else
        {
            // Looping snaps straight back to the first colour and restarts the count.
            if (loop)  //循环
            {
                index = 0;
                timeCount = 0;
                m_renderer.material.color = colorArray[index];
            }
        }




    }
}
