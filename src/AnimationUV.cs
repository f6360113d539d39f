/*
 * Scrolls the renderer's _MainTex offset from its starting value to (moveToX, moveToY) over
 * duration seconds, or the opposite way while IsReverse is set. Start takes an instance of the
 * renderer's material and records both offsets; Update does nothing until then and, with
 * isUnvisibleStop, while the renderer is off-screen. One timeCount serves both directions and is
 * reset only when looping restarts a direction at its start.
 */
using UnityEngine;

// 贴图UV动画 Texture UV Animation
public class AnimationUV : AnimationBase
{
    public float duration = 3f;
    public float moveToX;
    public float moveToY;
    public bool loop;
    public bool isUnvisibleStop = true;

    private Renderer m_renderer;
    private Material m_mat;
    private Vector2 curOffset;
    private Vector2 orgOffset;
    private Vector2 targetOffset;

    [SerializeField] private bool isReverse = false;
    private float timeCount = 0;

    public bool IsReverse
    {
        get
        {
            return isReverse;
        }

        set
        {
            if (value != isReverse)
            {
                // Before Start has run there is no material, so only the flag changes. Otherwise
                // the offset is put where the old direction starts, which is where the new one
                // ends, and timeCount is kept.
                if (m_mat != null)
                {
                    if (isReverse)
                    {
                        m_mat.SetTextureOffset("_MainTex", targetOffset);
                    }
                    else
                    {
                        m_mat.SetTextureOffset("_MainTex", orgOffset);
                    }
                }

                isReverse = value;
            }
        }
    }


    void Start()
    {
        m_renderer = gameObject.GetComponent<Renderer>();
        m_mat = m_renderer.material;
        orgOffset = m_mat.GetTextureOffset("_MainTex");
        curOffset = new Vector2();
        targetOffset = new Vector2(moveToX, moveToY);
    }

    void Update()
    {
        if (m_mat == null)
        {
            return;
        }

        if (!m_renderer.isVisible && isUnvisibleStop)
            return;

        // The offset is read back each frame, so the end test also sees offsets set elsewhere,
        // such as by the IsReverse setter.
        Vector2 curval = m_mat.GetTextureOffset("_MainTex");
        if (isReverse == false)
        {
            if (curval.x != this.targetOffset.x || curval.y != this.targetOffset.y)
            {
                if (timeCount < duration)
                {
                    timeCount += Time.deltaTime;
                    // Example: x from 0 to 1 over 3 s gives 0.5 at 1.5 s; Mathf.Lerp clamps past
                    // the end.
                    curOffset.x = (Mathf.Lerp(orgOffset.x, targetOffset.x, timeCount / duration));
                    curOffset.y = (Mathf.Lerp(orgOffset.y, targetOffset.y, timeCount / duration));
                    m_mat.SetTextureOffset("_MainTex", curOffset);

                }
                else
                {
                    m_mat.SetTextureOffset("_MainTex", targetOffset);
                }
            }
            else
            {
                // A finished run stays on its end offset unless loop sends it back to the start.
                if (loop)
                {
                    timeCount = 0;
                    m_mat.SetTextureOffset("_MainTex", orgOffset);
                }
            }
        }
        else
        {
            if (curval.x != this.orgOffset.x || curval.y != this.orgOffset.y)
            {
                if (timeCount < duration)
                {
                    timeCount += Time.deltaTime;
                    curOffset.x = (Mathf.Lerp(targetOffset.x, orgOffset.x, timeCount / duration));
                    curOffset.y = (Mathf.Lerp(targetOffset.y, orgOffset.y, timeCount / duration));
                    m_mat.SetTextureOffset("_MainTex", curOffset);
                }
                else
                {
                    m_mat.SetTextureOffset("_MainTex", orgOffset);
                }

            }
            else
            {
                if (loop)
                {
                    timeCount = 0;
                    m_mat.SetTextureOffset("_MainTex", targetOffset);
                }
            }
        }
    }
}
