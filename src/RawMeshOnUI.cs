/*
 * Keeps non-NGUI renderers layered with an NGUI panel by setting each renderer's sortingOrder to
 * its recorded original order plus the panel depth plus offset. Rebuild records the original
 * orders keyed by GameObject instance ID, covering either the whole hierarchy or this object
 * alone. UpdateSortingOrder applies those orders, running on Start and on each later enable once
 * setup is done.
 */
using UnityEngine;
using System.Collections.Generic;
public class RawMeshOnUI : MonoBehaviour {
    public UIPanel panel;
    private bool mStarted = false;
    //包含所有子节点或只包含本身节点
    public bool includeChildren;

    //根据ID记录其基础的sortingOrder
    private Dictionary<int, int> mBaseInnerOrder = new Dictionary<int,int>();
    //偏移量
    public int offset = 1;

    /// <summary>
    /// Rebuild already sets mStarted, so a call to Rebuild before Start makes Start skip its own
    /// setup, unless the panel is still to be found.
    /// </summary>
    void Start () {
        if(mStarted && panel != null)
        {
            return;
        }

        if(panel == null)
        {
            //通过节点查找平面
            panel = UIPanel.Find(transform);
        }

        Rebuild();
       
        mStarted = true;
        UpdateSortingOrder();
    }


    void OnEnable()
    {
        if (mStarted)
        {
            UpdateSortingOrder();
        }
    }

    public bool HasStart()
    {
        return mStarted;
    }

    //编辑器下每次修改参数会调用
    void OnValidate()
    {
        Rebuild();
    }

    public void Rebuild(bool reFindPanel = false)
    {
        if(reFindPanel)
        {
            panel = UIPanel.Find(transform);
        }
        
        // Cleared first so that renderers removed since the previous call leave no entries behind.
        mBaseInnerOrder.Clear();
        if(includeChildren)
        {
            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
            foreach(Renderer render in renderers)
            {
                // The key is the GameObject, so two renderers on one object share an entry and the
                // last one read wins.
                mBaseInnerOrder[render.gameObject.GetInstanceID()] = render.sortingOrder;
            }
        }
        else
        {
            Renderer[] renderers = gameObject.GetComponents<Renderer>();
            foreach(Renderer render in renderers)
            {
                mBaseInnerOrder[render.gameObject.GetInstanceID()] = render.sortingOrder;
            }
        }
        mStarted = true;
    }

    [ContextMenu("Excute")]
    public void UpdateSortingOrder()
    {
        if(!mStarted)
        {
            return;
        }
        if(panel != null)
        {
            // With panel depth 10 and offset 1, a renderer recorded at order 2 gets sortingOrder
            // 13.
            int basePanelOrder = panel.depth + this.offset;
            if(includeChildren)
            {
                Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
                foreach(Renderer render in renderers)
                {
                    // Every renderer found here needs an entry from the last Rebuild, or the
                    // lookup throws KeyNotFoundException; call Rebuild after the hierarchy
                    // changes.
                    render.sortingOrder = mBaseInnerOrder[render.gameObject.GetInstanceID()] + basePanelOrder;
                }
            }
            else
            {
                Renderer[] renderers = gameObject.GetComponents<Renderer>();
                foreach(Renderer render in renderers)
                {
                    render.sortingOrder = mBaseInnerOrder[render.gameObject.GetInstanceID()] + basePanelOrder;
                }
            }
        }
    }

}
