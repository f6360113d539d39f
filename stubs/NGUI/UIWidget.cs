// Stand-in for NGUI's UIWidget: size, depth and the draw call of its panel.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public int depth;

    // Queue = the panel's startingRenderQueue + how many of the panel's widgets lie deeper
    // (lower depth) than this one; null under no panel.
    public UIDrawCall drawCall
    {
        get
        {
            UIPanel panel = UIPanel.Find(transform);
            if (panel == null) return null;
            int rank = 0;
            foreach (UIWidget w in panel.GetComponentsInChildren<UIWidget>())
            {
                if (w.depth < depth) rank++;
            }
            UIDrawCall dc = new UIDrawCall();
            dc.renderQueue = panel.startingRenderQueue + rank;
            return dc;
        }
    }
}
