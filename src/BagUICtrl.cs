/*
 * Holds the bag panel's scroll view, grid, filter popup, sort and delete controls, and a clothing
 * list whose size feeds an infinite list populator. Awake only hides the filter-change frame. Test
 * fills the list with 20 empty equip items and binds that count with no extra data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ResData = ResTable;
using CSProto = csproto;

public class BagUICtrl : MonoBehaviour
{
    public UIPanel              m_Pnl_Bag;
    public UIScrollView         m_Scv_ScrollView;
    public UIGrid               m_Grd_Grid;

    //过滤器页面
    public UIPanel              m_Pnl_Filter;
    public UISprite             m_Spt_FilterChangeFrame;
    public UIEventListener      m_EL_FilterMask;
    public UIEventListener      m_EL_ClothingFilter;
    public UISprite             m_Spt_ClothingFilter_Btn_Icon;
    public UIEventListener      m_EL_PropFilter;
    public UISprite             m_Spt_PropFilter_Btn_Icon;
    public UIEventListener[]    m_EL_ClothingFilter_Change_Btn;

    public UIEventListener      m_EL_Sort;
    public UISprite             m_Spt_Sort;
    public UIEventListener      m_EL_Del;

    public InfiniteListPopulator m_InfinitList;
    public UILabel              m_Lab_Capacity;

    #region //cache
    /// <summary>
    /// The count passed to BindDataSource is read from this list, so the populator's length follows
    /// it.
    /// </summary>
    private List<CSProto.CSEquipItem>   m_listClothing = new List<CSProto.CSEquipItem>();
    #endregion //cache

    // Use this for initialization
    void Awake ()
    {
        m_Spt_FilterChangeFrame.gameObject.SetActive(false);        // 更改过滤器
	}

    // 测试
    void Test()
    {
        for(int i=0;i<20;++i)
        {
            CSProto.CSEquipItem csClo = new CSProto.CSEquipItem();
            m_listClothing.Add(csClo);
        }

        m_InfinitList.BindDataSource(m_listClothing.Count, null);
    }
}
