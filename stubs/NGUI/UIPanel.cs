// Stand-in for NGUI's UIPanel: depth, sorting order, render queue, and the lookup of a transform's panel.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
    public int sortingOrder;
    public int startingRenderQueue = 3000;

    public static UIPanel Find(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            UIPanel panel = t.GetComponent<UIPanel>();
            if (panel != null) return panel;
        }
        return null;
    }
}
