/*
 * Plays a USize by VSize sprite sheet by setting the material's _MainTex scale and offset to one
 * cell per frame, spreading CostTime seconds across all cells. BeginPlay recomputes the timing,
 * shows frame 0 and starts Update stepping frames; Stop freezes the current frame. Start leaves it
 * stopped, so a BeginPlay before Start is undone.
 */
using UnityEngine;

// UV精灵动画
public class AnimationUVSpriteMovie : AnimationBase
{
    public int USize;
    public int VSize;
    public float CostTime;
    public bool IsLoop;

    private Material m_mat;
    private int m_curIndex;
    private float m_perFrameTime;
    private float m_curPassTime;
    private int m_sumFrame;
    private bool m_isStop = true;

    void Start()
    {
        Renderer render = gameObject.GetComponent<Renderer>();
        if (render != null)
        {
            m_mat = render.material;
        }

        m_curIndex = 0;
        m_curPassTime = 0;
        m_sumFrame = USize * VSize;
        m_perFrameTime = CostTime / m_sumFrame;
        m_isStop = true;
    }

    void Update()
    {
        if (m_isStop == true)
        {
            return;
        }

        m_curPassTime += Time.deltaTime;
        // Advances at most one frame per Update and keeps the leftover time; without IsLoop the
        // last frame stays on screen.
        if (m_curPassTime >= m_perFrameTime)
        {
            m_curPassTime -= m_perFrameTime;
            m_curIndex += 1;

            if (m_curIndex >= m_sumFrame)
            {
                if (IsLoop == false)
                {
                    m_isStop = true;
                    return;
                }
                else
                {
                    m_curIndex = 0;
                }
            }

            this.UpdateOneFrame();
        }
    }

    private void UpdateOneFrame()
    {
        if (m_mat == null)
        {
            return;
        }

        float uscale = 1.0f / USize;
        float vscale = 1.0f / VSize;
        float uoffset = (m_curIndex % USize) * uscale;
        // Frames run left to right, top row first, while V is measured from the bottom: with USize
        // 4 and VSize 2, frame 5 gets offset (0.25, 0) and frame 0 gets (0, 0.5).
        float voffset = (VSize - (m_curIndex / USize) - 1) * vscale;
        Vector2 scale = new Vector2(uscale, vscale);
        Vector2 offset = new Vector2(uoffset, voffset);

        m_mat.SetTextureScale("_MainTex", scale);
        m_mat.SetTextureOffset("_MainTex", offset);
    }

    public override void BeginPlay()
    {
        m_curIndex = 0;
        m_curPassTime = 0;
        m_sumFrame = USize * VSize;
        m_perFrameTime = CostTime / m_sumFrame;
        m_isStop = false;
        UpdateOneFrame();
    }

    public override void Stop()
    {
        m_isStop = true;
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
}
