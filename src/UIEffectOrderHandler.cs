/*
 * Places an effect under NGUI in draw order relative to its panel. On Start it finds a panel,
 * records each renderer's preset sortingOrder by GameObject instance ID, and sets each renderer to
 * that preset plus the panel's sortingOrder plus m_offset. Re-enabling the object reapplies the
 * orders once Start has run. Without a panel the component disables itself but still records the
 * presets.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIEffectOrderHandler : MonoBehaviour
{
    //特效挂接在NGUI下面时，优先使用的panel，mPanel只有特效是动态创建时设置为非null有用；如果没有设置则判断挂接在NGUI下面
    //特效的Panel将会影响特效的渲染层次，先全局思考，特效出现在哪层，
    public UIPanel m_panel;
    private bool m_started = false;
    //偏移值，正数代表在panel上面，负数代表在panel下面
    public int m_offset = 1;

    //该字典，key为渲染物体的ID，Value储存preSortingOrder
    private Dictionary<int, int> m_savedSortingOrder = new Dictionary<int, int>();

    void Start()
    {
        if(m_panel == null)
        {
            // A panel assigned beforehand, as for a dynamically created effect, is kept; otherwise
            // the nearest UIPanel among the parents is used.
            m_panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        }

        //如果没有Panel那么不能显示，只能是NGUI下面的模型
        if (m_panel == null)
        {
            //Scene下面的特效预设是挂接在NGUI下面
            this.enabled = false;
        }

        //获取特效下所有物体的渲染组件Renderer，然后保存其预设的SortingOrder
        List<Renderer> rendererList = GetAllRenderer();
        foreach (var renderer in rendererList)
        {
            m_savedSortingOrder[renderer.gameObject.GetInstanceID()] = renderer.sortingOrder;
        }

        if(m_panel)
        {
            ResetSortingOrderBaseOnPanel(m_panel);
        }
        m_started = true;
        
    }

    List<Renderer> GetAllRenderer()
    {
        // GetComponentsInChildren already includes this object's own renderer, so that renderer
        // appears twice, and the second pass writes the same value.
        List<Renderer> list = new List<Renderer>(GetComponentsInChildren<Renderer>());
        Renderer renderer = GetComponent<Renderer>();
        if(renderer)
        {
            list.Add(renderer);
        }
        return list;
    }
    void OnEnable()
    {       
        if(!m_started || m_panel == null)
        {
            return;
        }
        ResetSortingOrderBaseOnPanel(m_panel);
    }

    void ResetSortingOrderBaseOnPanel(UIPanel panel)
    {
        //根据其Panel计算显示层级 = panel.sortingOrder + m_offset
        int levelBasedOnPanel = panel.sortingOrder;
        
        //需要调整层级的renderer
        List<Renderer> rendererList = GetAllRenderer();

        foreach (var renderer in rendererList)
        {
            int id = renderer.gameObject.GetInstanceID();
            //防止在Start()前启用使用，此时没有记录预设前的SortingOrder，此时不予处理
            if (m_savedSortingOrder.ContainsKey(id))
            {
                // A preset of 2, a panel sortingOrder of 100 and an offset of 1 give 103.
                renderer.sortingOrder = m_savedSortingOrder[id] + levelBasedOnPanel + m_offset;
            }
        }
    }
}
