/*
 * Renders one cell of the bag list, showing either an owned clothing item or a prop from its
 * resource-table record, and forwards the cell's clicks to the bag system. Each Show overload
 * fills the widgets and caches the item type and server item. SetSelected, SetDel and the click
 * handlers later read that cache, so Show must run first. SetDel reads bHaveDescription, which
 * Show sets just before calling it. The click handlers identify the item to the bag system by the
 * list index on this GameObject's InfiniteItemBehavior, not by the cached item.
 */
using System;
using UnityEngine;
using ResData = ResTable;
using CSProto = csproto;

public class BagNodeUICtrl : MonoBehaviour, IBagNodeUICtrl
{
    public UIEventListener  m_EL_Node;
    public UISprite         m_Spt_Bkg_Selected;
    public UILabel          m_Lab_Name;
    public UISprite         m_Spt_God_Name_Bkg;
    public UITexture        m_Txt_Icon;
    public UISprite         m_Spt_Charm;
    public UILabel          m_Lab_Charm_Num;
    public UISprite         m_Spt_S;
    public UISprite         m_Spt_A;
    public UISprite         m_Spt_B;
    public UISprite         m_Spt_C;
    public UISprite         m_Spt_Vip;
    public UILabel          m_Lab_Vip_Text;
    public UISprite         m_Spt_Detail;
    public UIEventListener  m_EL_Detail;
    public UILabel          m_Lab_CountText;
    public UISprite         m_Spt_Del;
    public UIEventListener  m_EL_Del;
    public UISprite         m_Spt_Wearing;

    // cache
    private ItemType            m_eType;
    /// <summary>
    /// Which of m_stClothing and m_stProp is meaningful depends on m_eType; showing a prop after a
    /// clothing item leaves the old clothing reference in place.
    /// </summary>
    private CSProto.CSEquipItem m_stClothing;
    private CSProto.CSPropItem  m_stProp;
    /// <summary>
    /// Set by each Show to whether the record's description decodes to a non-empty string; SetDel
    /// reads it to decide whether the detail button appears.
    /// </summary>
    private bool                bHaveDescription;

    ////////////////////////////////////
    public ItemType NodeType { get { return m_eType; } }
    public CSProto.CSEquipItem ClothingInfo { get { return m_stClothing; } }
    public CSProto.CSPropItem PropInfo { get { return m_stProp; } }

    private void Awake()
    {
        // Handlers are bound once here and read the cached fields at click time, so they follow
        // whatever item the latest Show cached.
        m_EL_Node.onClick = OnClick_Node;
        m_EL_Detail.onClick = OnClick_Detail;
        m_EL_Del.onClick = OnClick_Del;
    }

    // 显示着装
    public void Show(CSProto.CSEquipItem stClothing, ref ResData.ResEquip stEquip, UInt64 uVipLevel, bool bDel, bool bWearing)
    {
        // A null item or null record returns at once, leaving every widget and the cache from the
        // previous Show untouched.
        if (stClothing == null || stEquip == null)
        {
            return;
        }
        m_eType         = ItemType.Clothing;
        m_stClothing    = stClothing;
      
        m_Lab_Name.text = CUtility.TdrBytesToString(stEquip.szName);
        // The icon is cleared and not loaded here, so the detail frame later receives whatever
        // texture has been assigned to m_Txt_Icon by then.
        m_Txt_Icon.mainTexture = null;
        m_Spt_Charm.gameObject.SetActive(true);
        m_Lab_Charm_Num.text = stEquip.iCharm.ToString();
        SetLevel(stEquip.iLevel);
        // The badge shows only when the item's required VIP level is above the player's and within
        // 1..12. The range check also keeps a negative level, which the UInt64 cast would turn
        // huge, from passing. Example: player 5, item 7 gives VIP7; player 7, item 7 hides it;
        // item 11 gives SVIP2.
        if ((UInt64)stEquip.iVipLevel > uVipLevel && (stEquip.iVipLevel >= 1 && stEquip.iVipLevel <= 12))
        {
            m_Spt_Vip.gameObject.SetActive(true);
            if (stEquip.iVipLevel >= 10)
            {
                m_Lab_Vip_Text.text = "SVIP" + (stEquip.iVipLevel-9).ToString();
            }
            else
            {
                m_Lab_Vip_Text.text = "VIP" + stEquip.iVipLevel.ToString();
            }
        }
        else
        {
            m_Spt_Vip.gameObject.SetActive(false);
        }
        m_Spt_God_Name_Bkg.gameObject.SetActive((stClothing.bType == (int)CSProto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP));

        // A durative item shows a countdown, a permanent item shows its count, and a god item
        // hides the count and reuses the selection background sprite as its permanent backdrop.
        // Any other type leaves the count text and background as the previous Show left them.
        if (stClothing.bType == (int)CSProto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_DURATIVE)
        {
            SetCountText(stClothing.stData.stDurEquip.dwExpTime);
            m_Spt_Bkg_Selected.gameObject.SetActive(false);
        }
        else if (stClothing.bType == (int)CSProto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_PERMANENT)
        {
            m_Lab_CountText.gameObject.SetActive(true);
            m_Lab_CountText.color = new Color(255, 255, 255);
            m_Lab_CountText.text = "永久 x" + stClothing.stData.stPerEquip.wCount.ToString();
            m_Spt_Bkg_Selected.gameObject.SetActive(false);
        }
        else if (stClothing.bType == (int)CSProto.CS_EQUIP_ITEM_TYPE.CS_EQUIP_TYPE_GODEQUIP)
        {
            m_Lab_CountText.gameObject.SetActive(false);
            m_Spt_Bkg_Selected.spriteName = "God_Topground";
            m_Spt_Bkg_Selected.gameObject.SetActive(true);
        }

        // An empty description still counts as none, so the detail button stays hidden for records
        // with a blank text.
        string strDescript = CUtility.TdrBytesToString(stEquip.szDescription);
        if (strDescript == null || strDescript == string.Empty)
        {
            bHaveDescription = false;
        }
        else
        {
            bHaveDescription = true;
        }

        // SetDel must follow the bHaveDescription assignment because it reads that flag.
        SetDel(bDel);
        m_Spt_Wearing.gameObject.SetActive(bWearing);
    }
    
    /// <summary>
    /// Prop variant: same null guard and description handling as the clothing overload, with no VIP
    /// badge, charm, wearing or god decoration, and a plain count label.
    /// </summary>
    public void Show(CSProto.CSPropItem stPropItem, ref ResData.ResProp stProp, bool bDel)
    {
        if (stPropItem == null || stProp == null)
        {
            return;
        }

        m_eType         = ItemType.Props;
        m_stProp        = stPropItem;

        m_Lab_Name.text = CUtility.TdrBytesToString(stProp.szName);
        m_Txt_Icon.mainTexture = null;
        SetLevel(stProp.iLevel);
        m_Lab_CountText.gameObject.SetActive(true);
        m_Lab_CountText.color = new Color(255, 255, 255);
        m_Lab_CountText.text = "x" + stPropItem.wCount.ToString();
        m_Spt_Bkg_Selected.gameObject.SetActive(false);

        // Both badges are hidden because a prop row may reuse widgets last set by a clothing Show.
        m_Spt_Vip.gameObject.SetActive(false);
        m_Spt_Charm.gameObject.SetActive(false);

        string strDescript = CUtility.TdrBytesToString(stProp.szDescription);
        if (strDescript == null || strDescript == string.Empty)
        {
            bHaveDescription = false;
        }
        else
        {
            bHaveDescription = true;
        }

        SetDel(bDel);
        m_Spt_God_Name_Bkg.gameObject.SetActive(false);
        m_Spt_Bkg_Selected.gameObject.SetActive(false);
    }

    /// <summary>
    /// One background sprite serves two roles. Selecting swaps it to the selection art; deselecting
    /// restores God_Topground when the cached clothing type field equals 3, otherwise hides it. A
    /// selected god item therefore shows only the selection art until it is deselected.
    /// </summary>
    public void SetSelected(bool bSelected)
    {
        m_Spt_Bkg_Selected.gameObject.SetActive(bSelected);

        if (bSelected)      // selected
        {
            m_Spt_Bkg_Selected.spriteName = "Node_Bkg_Selected";
            m_Spt_Bkg_Selected.gameObject.SetActive(true);
        }
        else
        {
            if (m_eType == ItemType.Clothing && m_stClothing.bType == 3)
            {
                m_Spt_Bkg_Selected.spriteName = "God_Topground";
                m_Spt_Bkg_Selected.gameObject.SetActive(true);
            }
            else
            {
                m_Spt_Bkg_Selected.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turning delete mode on leaves the detail button as it was; only turning it off re-evaluates
    /// the button from bHaveDescription.
    /// </summary>
    public void SetDel(bool bDel)
    {
        m_Spt_Del.gameObject.SetActive(bDel);

        if (!bDel)
        {
            if (bHaveDescription)
                m_Spt_Detail.gameObject.SetActive(true);
            else
                m_Spt_Detail.gameObject.SetActive(false);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////
    // 设置等级
    private void SetLevel(int nLevel)
    {
        // All four grade sprites are hidden first, so calling Show again never leaves an earlier
        // grade visible. A level outside S/A/B/C leaves none shown.
        m_Spt_S.gameObject.SetActive(false);
        m_Spt_A.gameObject.SetActive(false);
        m_Spt_B.gameObject.SetActive(false);
        m_Spt_C.gameObject.SetActive(false);

        switch (nLevel)
        {
            case (int)ResData.EResEquipLevel.RES_EQUIP_LEVEL_S:
                m_Spt_S.gameObject.SetActive(true);
                break;
            case (int)ResData.EResEquipLevel.RES_EQUIP_LEVEL_A:
                m_Spt_A.gameObject.SetActive(true);
                break;
            case (int)ResData.EResEquipLevel.RES_EQUIP_LEVEL_B:
                m_Spt_B.gameObject.SetActive(true);
                break;
            case (int)ResData.EResEquipLevel.RES_EQUIP_LEVEL_C:
                m_Spt_C.gameObject.SetActive(true);
                break;
            default: break;
        }
    }

    // 设置倒计时
    private void SetCountText(UInt32 dwExpTime)
    {
        if(dwExpTime <= 0)
        {
            m_Lab_CountText.text = string.Empty;
        }

        m_Lab_CountText.gameObject.SetActive(true);
        // The server expiry is converted to local time and compared with GameTime.Now; an expiry
        // at or before now shows the expired label in red.
        DateTime expDt = CUtility.ServerTimeToLocalTime(dwExpTime);
        if (expDt <= GameTime.Now)
        {
            m_Lab_CountText.text = "已过期";
            m_Lab_CountText.color = new Color(255, 0, 0);
        }
        else
        {
            // Only whole components are shown. 1 day 5 h 40 min gives 1天5小时, 3 h 20 min gives
            // 3小时20分, 45 min gives 45分, and under a minute gives 0分.
            TimeSpan ts = expDt - GameTime.Now;                  // 除不尽会自动取整
            string strText = string.Empty;

            if (ts.Days == 0)                                    // 不到一天
            {
                if (ts.Hours == 0)
                    strText = ts.Minutes.ToString() + "分";
                else
                    strText = ts.Hours.ToString() + "小时" + ts.Minutes.ToString() + "分";
            }
            else
            {
                strText = ts.Days.ToString() + "天" + ts.Hours.ToString() + "小时";
            }
            
            m_Lab_CountText.text = strText;
            m_Lab_CountText.color = new Color(255,255,255);
        }
    }

    //////////////////////////////////
    /// 事件响应
    private void OnClick_Node(GameObject go)
    {
        // The index is the data index currently bound to this cell by the list component, and the
        // bag system resolves the item from it.
        int nIndex = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;
        if (m_eType == ItemType.Clothing)
        {
            // 设置选中的着装
            CGameRoot.GetGameSystem<CBagSys>().OnBagClothingNodeClick(nIndex);
        }
        else if (m_eType == ItemType.Props)
        {
            // 设置选中的道具
            CGameRoot.GetGameSystem<CBagSys>().OnBagPropNodeClick(nIndex);
        }  
    }

    /// <summary>
    /// The resource record is fetched again by the cached item's iResID instead of being kept from
    /// Show. A prop's level is cast to the equip level enum, so both kinds share one grade scale in
    /// the detail frame.
    /// </summary>
    private void OnClick_Detail(GameObject go)
    {
        if (m_eType == ItemType.Clothing)
        {
            // get res data
            ResData.ResEquip stResEquip = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResData.ResEquip>(CRecordMgrSys.cIdxEquip, m_stClothing.iResID);
            CGameRoot.GetGameSystem<CShopSys>().ShowDetailFrame(
                CUtility.TdrBytesToString(stResEquip.szName),
                (ResData.EResEquipLevel)stResEquip.iLevel,
                CUtility.TdrBytesToString(stResEquip.szDescription),
                m_Txt_Icon.mainTexture);
        }
        else if (m_eType == ItemType.Props)
        {
            ResData.ResProp stResProp = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResData.ResProp>(CRecordMgrSys.cIdxProp, m_stProp.iResID);
            CGameRoot.GetGameSystem<CShopSys>().ShowDetailFrame(
                CUtility.TdrBytesToString(stResProp.szName),
                (ResData.EResEquipLevel)stResProp.iLevel,
                CUtility.TdrBytesToString(stResProp.szDescription),
                m_Txt_Icon.mainTexture);
        }
    }

    private void OnClick_Del(GameObject go)
    {
        // The index is captured before the dialog opens, so confirming deletes the entry this cell
        // held when clicked. m_eType, however, is read only when the user answers.
        int nIndex = this.gameObject.GetComponent<InfiniteItemBehavior>().itemDataIndex;

        //删除着装操作
        CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "物品删除后不可撤销，是否确定删除？", (btnType, hideByCode) =>
        {
            // Any button other than Yes, including a dismissal, cancels without deleting.
            if (btnType != EMsgBoxBtnType.Yes)
                return;
            if (m_eType == ItemType.Clothing)
            {
                CGameRoot.GetGameSystem<CBagSys>().OnBagClothingNodeDel(nIndex);
            }
            else if (m_eType == ItemType.Props)
            {
                CGameRoot.GetGameSystem<CBagSys>().OnBagPropsNodeDel(nIndex);
            }
        });    
    }
}
