/*
 * Keeps the player's bag of clothing and props in step with server messages, and drives the bag
 * panel that shows them. Login and full-info notices rebuild the master lists. Single-item notices
 * add, update or remove entries, fire BagClothingChange or BagPropChange, and refresh the panel
 * while the shop is on its bag page. To display a page, ShowClothing or ShowProps copies the
 * master list into a show list (filtered and sorted for clothing) and binds its count to the
 * infinite list. That list then calls back for each visible row to fill a node and load its icon
 * asynchronously. Row clicks and delete taps receive the infinite list's data index, which indexes
 * the current show list, and use it to select, wear, renew or request deletion of an item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CBagSys : CGameSystem
{
    //const variable
    const string m_strBagNodePerfab = "UI/UI_store/BagNode";
    /// <summary>
    /// Resources path of the bag panel prefab; ShowBag loads and instantiates it the first time it
    /// runs after creation or after SysLeave.
    /// </summary>
    const string m_strUIPerfabPath = "UI/UI_store/Bag";

    /// <summary>
    /// Shown as the denominator of the clothing capacity label, e.g. 12 items gives "12 / 450".
    /// </summary>
    public static int ClothingBagMaxSize = 450;
    public static int PropBagMaxSize = 80;
    /// <summary>
    /// Master clothing list, replaced wholesale on login and on full-info notices and edited item
    /// by item on update and delete notices.
    /// </summary>
    List<csproto.CSEquipItem> m_listClothing = new List<csproto.CSEquipItem>();
    /// <summary>
    /// Filtered, sorted view of m_listClothing holding the same item objects; infinite-list data
    /// indices index into it, and ShowProps empties it.
    /// </summary>
    List<csproto.CSEquipItem> m_listShowClothing = new List<csproto.CSEquipItem>();

    /// <summary>
    /// Master props list, keyed by iResID in FindInPropsList, so at most one entry per resource is
    /// looked up.
    /// </summary>
    List<csproto.CSPropItem> m_listProps = new List<csproto.CSPropItem>();
    /// <summary>
    /// Unfiltered copy of m_listProps used as the props page's data source; ShowClothing empties
    /// it.
    /// </summary>
    List<csproto.CSPropItem> m_listShowProps = new List<csproto.CSPropItem>();

    BagUICtrl m_MainUICtrl;
    /// <summary>
    /// Page currently bound to the infinite list. CloseBag sets it to None, and pending icon loads
    /// for another page compare against it and drop their texture.
    /// </summary>
    BagShowPage m_ePage;
    //clothing filter
    FilterClothingIndex m_eFilter;
    /// <summary>
    /// Sprite of the filter button currently shown as pressed; SelectClothingFilter strips its
    /// suffix before moving the highlight.
    /// </summary>
    UISprite m_SelectFilter;

    //clothing sort type
    ClothingSortType m_eSort;

    /// <summary>
    /// Data index of the selected row, reset only in SysEnter, so after a rebind it may point at a
    /// different item or past the end.
    /// </summary>
    int m_nSelectedNodeIndex;
    /// <summary>
    /// Delete-mode flag toggled by the delete button; row fills pass it to each node, except for
    /// default clothing.
    /// </summary>
    bool m_bDelNode;
    

    public override bool SysEnter()
    {
        // Returns false after resetting the selection; the return value's meaning is set by
        // CGameSystem.
        m_nSelectedNodeIndex = 0;
        return false;
    }

    public override SEventData[] GetEventMap()
    {
        // Binds each network message id to its handler; every handler here returns false on all
        // paths.
        return new SEventData[]
        {
           new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, new DGameEventHandle(OnNetRes_Login)),
           new SEventData(csproto.csprotoMacros.CS_NOTIFY_BAG_EQUIP_INFO, new DGameEventHandle(OnNetNot_ClothingInfo)),
           new SEventData(csproto.csprotoMacros.CS_NOTIFY_BAG_EQUIP_UPDATE, new DGameEventHandle(OnNetNot_UpdateOneClothing)),
           new SEventData(csproto.csprotoMacros.CS_RES_UPDATE_WEAR_EQUIP, new DGameEventHandle(OnNetRes_WearClothing)),
           new SEventData(csproto.csprotoMacros.CS_NOTIFY_BAG_EQUIP_DELETE, new DGameEventHandle(OnNetNot_DelClothing)),

           new SEventData(csproto.csprotoMacros.CS_NOTIFY_BAG_PROP_UPDATE, new DGameEventHandle(OnNetNot_UpdateOneProps)),
           new SEventData(csproto.csprotoMacros.CS_NOTIFY_EQUIP_EXPIRE_LIST, new DGameEventHandle(OnNetNot_ClothingExpire)),
        };
    }

    public override void SysLeave()
    {
        // Destroying the instantiated root and clearing the reference makes the next ShowBag load
        // the prefab again and rewire every callback.
        if(null != m_MainUICtrl)
        {
            UnityEngine.Object.Destroy(m_MainUICtrl.gameObject);
            m_MainUICtrl = null;
        }
    }

    //clothing data behaviour
    public ulong PropCount(int nResID)
    {
        // Linear search by resource id; a prop that is not in the bag reports a count of 0 instead
        // of failing.
        csproto.CSPropItem tempProp = FindInPropsList( nResID );
        if(tempProp == null)
        {
            return 0;
        }

        return tempProp.wCount;
    }

    public List<csproto.CSPropItem> GetProps()
    {
        // Returns the live master list itself, so callers see later server updates and any change
        // they make alters the bag.
        return m_listProps;
    }

    public void ShowBag()
    {
        // The panel is built and its button callbacks are wired once; later calls reuse the
        // instance and only reset its state.
        if(null == m_MainUICtrl)
        {
            var tempPrefab = Resources.Load(m_strUIPerfabPath, typeof(GameObject)) as GameObject;
            var tempInstance = GameObject.Instantiate(tempPrefab) as GameObject;
            m_MainUICtrl = tempInstance.GetComponentInChildren<BagUICtrl>();

            m_MainUICtrl.m_EL_ClothingFilter.onClick = this.OnBtnClick_ClothingFilter;
            m_MainUICtrl.m_EL_PropFilter.onClick = this.OnBtnClick_PropFilter;
            
            m_MainUICtrl.m_EL_Del.onClick = this.OnBtnClick_DelNode;

            // Walks every filter slot up to Max and skips empty slots, so an enum value without a
            // button simply gets no callback.
            for(int i = 0; i < (int)FilterClothingIndex.Max; ++i)
            {
                if (null != m_MainUICtrl.m_EL_ClothingFilter_Change_Btn[i])
                {
                    m_MainUICtrl.m_EL_ClothingFilter_Change_Btn[i].onClick = this.OnBtnClick_ClothingFilter_Change;
                }
            }

            m_MainUICtrl.m_EL_FilterMask.onClick = this.OnClick_FilterMask;

            m_MainUICtrl.m_EL_Sort.onClick = this.OnBtnClick_Sort;
        }

        m_MainUICtrl.m_Pnl_Bag.gameObject.SetActive(true);

        // Each opening starts out of delete mode, with the All filter and Default sort, so choices
        // from the last visit are not kept.
        ChangeDelBtnStatue(false);
        SelectClothingFilter(FilterClothingIndex.All);
        SetClothingSort(ClothingSortType.Default);
        // ShowBagCo waits one frame before ShowClothing binds the list. Until then m_ePage may
        // still be None from CloseBag, and UpdateCapacity then leaves the label unchanged.
        StartCoroutine(ShowBagCo());
        UpdateCapacity();
    }

    public void CloseBag()
    {
        if (null == m_MainUICtrl) return;

        // Only hides the panel; the instance and both show lists stay alive for the next ShowBag.
        m_MainUICtrl.m_Pnl_Bag.gameObject.SetActive(false);
        m_ePage = BagShowPage.None;
    }

    public List<csproto.CSEquipItem> GetAllClothing()
    {
        return m_listClothing;
    }

    public bool GetNormalClothing(ref List<csproto.CSEquipItem> listNormalClothing)
    {
        // Appends to the caller's list without clearing it; returns false only when that list is
        // null, and true even when nothing matched.
        if (listNormalClothing == null) return false;
        if (m_listClothing == null) return false;

        for(int i = 0; i < m_listClothing.Count; i++)
        {
            // bType 1 and 2 both count as normal clothing; GetGodClothing takes bType 3 instead.
            if(m_listClothing[i].bType == 1 || m_listClothing[i].bType == 2)
            {
                listNormalClothing.Add(m_listClothing[i]);
            }
        }

        return true;
    }

    public bool GetGodClothing(ref List<csproto.CSEquipItem> listGodClothing)
    {
        if (listGodClothing == null) return false;
        if (m_listClothing == null) return false;

        for (int i = 0; i < m_listClothing.Count; i++)
        {
            if (m_listClothing[i].bType == 3)
            {
                listGodClothing.Add(m_listClothing[i]);
            }
        }

        return true;
    }

    public csproto.CSDurEquipData GetDurClothing(int nResID)
    {
        // Returns the duration data of the first bType 1 entry with this id; a second copy with
        // the same id is never reached.
        if (m_listClothing == null) return null;

        for(int i = 0; i < m_listClothing.Count; i++)
        {
            if (m_listClothing[i].bType == 1 && m_listClothing[i].iResID == nResID)
            {
                return m_listClothing[i].stData.stDurEquip;
            }
        }

        return null;
    }

    public csproto.CSPerEquipData GetPerClothing(int nResID)
    {
        // Same search as GetDurClothing, but for bType 2 entries and their stPerEquip data.
        if (m_listClothing == null) return null;

        for (int i = 0; i < m_listClothing.Count; i++)
        {
            if (m_listClothing[i].bType == 2 && m_listClothing[i].iResID == nResID)
            {
                return m_listClothing[i].stData.stPerEquip;
            }
        }

        return null;
    }

    public void WearingClothingUpdate()
    {
        // Refreshes only the rows currently visible, with no rebind, so wear markers change
        // without losing the scroll position.
        UpdateNodes();
    }

    public void OnBagClothingNodeClick(int nIndex)
    {
        //picked & save
        var tempPreNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(m_nSelectedNodeIndex);
        if(null != tempPreNode)
        {
            tempPreNode.GetComponent<BagNodeUICtrl>().SetSelected(false);
        }
        
        var tempNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(nIndex);
        // An index with no visible row leaves the old selection index unchanged and sends nothing.
        if (null == tempNode) return;

        tempNode.GetComponent<BagNodeUICtrl>().SetSelected(true);
        m_nSelectedNodeIndex = nIndex;

        //send put on req
        var tempClothing = m_listShowClothing[nIndex];
        // Checks run in order: expired time-limited clothing opens the shop's buy flow with the
        // row's icon texture, a VIP-locked item shows an OK message box, and anything else is sent
        // to the shop to put on.
        if(IsClothingOutOfDate(ref tempClothing))
        {
            CGameRoot.GetGameSystem<CShopSys>().BuyOneClothing(0, tempClothing.iResID, tempNode.GetComponent<BagNodeUICtrl>().m_Txt_Icon.mainTexture, true);
        }
        else if(IsClothingVipLock(ref tempClothing))
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "贵族等级不足，无法穿上", null);
        }
        else
        {
            CGameRoot.GetGameSystem<CShopSys>().PutClothing(tempClothing.iResID, tempClothing.wIndex);
        }
    }

    public void OnBagPropNodeClick(int nIndex)
    {
        // Same highlight handling as the clothing click, but selecting a prop only moves the
        // highlight and sends no request.
        var tempPreNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(m_nSelectedNodeIndex);
        if (null != tempPreNode)
        {
            tempPreNode.GetComponent<BagNodeUICtrl>().SetSelected(false);
        }

        var tempNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(nIndex);
        if (null == tempNode) return;

        tempNode.GetComponent<BagNodeUICtrl>().SetSelected(true);
        m_nSelectedNodeIndex = nIndex;
    }

    public void OnBagClothingNodeDel(int nIndex)
    {
        // Sends only the delete request; m_listClothing changes when the server's delete notice
        // reaches OnNetNot_DelClothing.
        csproto.CSMsgReqBody req = new csproto.CSMsgReqBody();

        req.construct(csproto.csprotoMacros.CS_REQ_DELETE_BAG_EQUIP);
        req.stDeleteEquip.stEquip.iResID = m_listShowClothing[nIndex].iResID;
        req.stDeleteEquip.stEquip.wIndex = m_listShowClothing[nIndex].wIndex;
        CGameSystem.NetSys.SendMsg(req, csproto.csprotoMacros.CS_REQ_DELETE_BAG_EQUIP);
    }

    public void OnBagPropsNodeDel(int nIndex)
    {
        // Props are deleted by resource id alone, matching FindInPropsList's keying, so the whole
        // entry goes regardless of its count.
        csproto.CSMsgReqBody req = new csproto.CSMsgReqBody();

        req.construct(csproto.csprotoMacros.CS_REQ_DELETE_BAG_PROP);
        req.stDeleteProp.iResID = m_listShowProps[nIndex].iResID;
        CGameSystem.NetSys.SendMsg(req, csproto.csprotoMacros.CS_REQ_DELETE_BAG_PROP);
    }

    bool OnNetRes_Login(IEvent evt)
    {
        var tempEvt = evt as CNetSysEvent;
        csproto.CSResAccountLogin tempRes = tempEvt.mMsg.stBody.stAccLogin;
        // A nonzero result leaves both bags as they were.
        if (tempRes.dwResult != 0) return false;

        m_listClothing.Clear();
        // Copies only the first wCount entries of the fixed-size arrays; slots beyond the count
        // are ignored.
        for (int i = 0; i < tempRes.stDetail.stAccInfo.stBagEquip.wCount; ++i)
        {
            m_listClothing.Add(tempRes.stDetail.stAccInfo.stBagEquip.astEquip[i]);
        }

        m_listProps.Clear();
        for (int i = 0; i < tempRes.stDetail.stAccInfo.stBagProp.wCount; ++i)
        {
            m_listProps.Add(tempRes.stDetail.stAccInfo.stBagProp.astProp[i]);
        }

        return false;
    }

    bool OnNetNot_ClothingInfo(IEvent evt)
    {
        var tempEvt = evt as CNetSysEvent;
        csproto.CSNotifyBagEquipInfo tempRes = tempEvt.mMsg.stBody.stEquipInfo;
        m_listClothing.Clear();
        for (int i = 0; i < tempRes.wCount; ++i)
        {
            m_listClothing.Add(tempRes.astEquip[i]);
        }

        // The change event fires before the visibility check, so other systems hear about the new
        // list even while the bag is closed.
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagClothingChange));

        // A full rebuild is needed only when the clothing page is showing; the props page does not
        // depend on this data.
        if (false == IsShowing()) return false;

        if (m_ePage == BagShowPage.Clothing)
        {
            ShowClothing();
        }

        return false;
    }

    bool OnNetNot_UpdateOneClothing(IEvent evt)
    {
        var tempEvt = evt as CNetSysEvent;
        csproto.CSNotifyBagEquipUpdate tempRes = tempEvt.mMsg.stBody.stEquipUpdate;
        // Matches on bType, iResID and wIndex together, so the same resource with a different
        // wIndex counts as a new item.
        var tempOne = FindInClothingList(tempRes.stEquip);
        //null, add in
        if(null == tempOne)
        {
            // A new item changes the filtered set, so the page is rebuilt rather than patched in
            // place.
            m_listClothing.Add(tempRes.stEquip);
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagClothingChange));

            if (IsShowing() && m_ePage == BagShowPage.Clothing)
            {
                ShowClothing();
            }
        }
        else //update the old one
        {
            // Only stData is replaced, keeping the object shared with m_listShowClothing.
            // Re-sorting comes next because a new expiry time can move the item under the time
            // sorts.
            tempOne.stData = tempRes.stEquip.stData;
            SortShowClothingList();
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagClothingChange));

            UpdateNodes();
        }
        return false;
    }

    bool OnNetRes_WearClothing(IEvent evt)
    {
        // A wear response changes only wear markers, but the clothing page is rebuilt so every row
        // reflects the shop's temp wear list.
        if(IsShowing() && m_ePage == BagShowPage.Clothing && null != m_MainUICtrl)
        {
            ShowClothing();
        }

        return false;
    }

    bool OnNetNot_DelClothing(IEvent evt)
    {
        var tempEvt = evt as CNetSysEvent;
        csproto.CSEquipBrief tempRes = tempEvt.mMsg.stBody.stEquipDelete.stEquip;
        // Removes at most one entry, the first with matching wIndex and iResID, then stops so the
        // loop never reads past a shifted index.
        for (int i = 0; i < m_listClothing.Count; ++i)
        {
            if (m_listClothing[i].wIndex == tempRes.wIndex && m_listClothing[i].iResID == tempRes.iResID)
            {
                m_listClothing.Remove(m_listClothing[i]);

                if (IsShowing() && m_ePage == BagShowPage.Clothing)
                {
                    ShowClothing();
                }
                
                break;
            }
        }

        // The shop is asked to take the item off whenever the bag page is showing, even if no
        // entry matched above.
        if(IsShowing())
        {
            CGameRoot.GetGameSystem<CShopSys>().PutOffClothing(tempRes.iResID, tempRes.wIndex);
        }

        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagClothingChange));

        return false;
    }

    bool OnNetNot_UpdateOneProps(IEvent evt)
    {
        var tempEvt = evt as CNetSysEvent;
        csproto.CSNotifyBagPropUpdate tempRes = tempEvt.mMsg.stBody.stPropUpdate;
        // Looks up by resource id only. An unknown id is appended, a positive count overwrites the
        // stored one, and a zero count removes the entry.
        var tempOne = FindInPropsList(tempRes.stProp.iResID);
        //null, add in
        if (null == tempOne)
        {
            m_listProps.Add(tempRes.stProp);
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagPropChange));

            if (IsShowing() && m_ePage == BagShowPage.Props)
            {
                ShowProps();
            }
        }
        else if(tempRes.stProp.wCount > 0)//update the old one
        {
            // Rows are patched in place here because the list length and order are unchanged.
            tempOne.wCount = tempRes.stProp.wCount;
            UpdateNodes();
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagPropChange));
        }
        else
        {
            // Removal shortens the show list, so the props page is rebound instead of patched.
            m_listProps.Remove(tempOne);
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.BagPropChange));

            if (IsShowing() && m_ePage == BagShowPage.Props)
            {
                ShowProps();
            }
        }
        return false;
    }

    bool OnNetNot_ClothingExpire(IEvent evt)
    {
        var tempEvt = evt as CNetSysEvent;
        csproto.CSNotifyEquipExpireList tempRes = tempEvt.mMsg.stBody.stEquipExpireList;
        if(tempRes.wExpireCount > 0)
        {
            // Only the first expired entry's name is looked up. With 3 expired items the tip is
            // that name, then the count 3, then the expiry text, and a single item skips the count
            // part.
            var tempClothing = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, tempRes.astExpireList[0].iResID);
            string str = CUtility.TdrBytesToString(tempClothing.szName);
            if(tempRes.wExpireCount > 1)
            {
                str = str + "等" + tempRes.wExpireCount.ToString() + "件物品";
            }
            str += "已过期，请到商城重新购买使用";

            CUtility.ShowTips(str, null);
        }

        if (tempRes.wDeleteCount > 0)
        {
            // Deletions use the same message pattern as expiries, built from DeleteList's first id
            // and wDeleteCount, and both tips can show for one notice.
            var tempClothing = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, tempRes.DeleteList[0]);
            string str = CUtility.TdrBytesToString(tempClothing.szName);
            if (tempRes.wDeleteCount > 1)
            {
                str = str + "等" + tempRes.wDeleteCount.ToString() + "件物品";
            }
            str += "因过期后没及时续期，现已从背包内删除，请到商城重新购买";

            CUtility.ShowTips(str, null);
        }

        return false;
    }

    #region UI callback
    void OnClick_FilterMask(GameObject click)
    {
        // Hides the dropdown of filter buttons; the filter change handler calls it too, so picking
        // a filter always closes the dropdown.
        m_MainUICtrl.m_Spt_FilterChangeFrame.gameObject.SetActive(false);
    }

    void OnBtnClick_ClothingFilter(GameObject click)
    {
        m_MainUICtrl.m_Spt_FilterChangeFrame.gameObject.SetActive(true);
    }

    /// <summary>
    /// Finds which dropdown button sent the click by comparing game objects; a click that matches
    /// no button changes nothing here.
    /// </summary>
    void OnBtnClick_ClothingFilter_Change(GameObject click)
    {
        OnClick_FilterMask(null);

        bool bChange = false;
        for(int i = 0 ; i < (int)FilterClothingIndex.Max ; ++i)
        {
            if(null != m_MainUICtrl.m_EL_ClothingFilter_Change_Btn[i] && m_MainUICtrl.m_EL_ClothingFilter_Change_Btn[i].gameObject == click)
            {
                if(m_eFilter != (FilterClothingIndex)i)
                {
                    bChange = true;
                    SelectClothingFilter((FilterClothingIndex)i);
                }
                break;
            }
        }

        // Coming from the props page forces a rebuild even if the chosen filter equals the current
        // one, since picking any filter also switches to clothing.
        if(m_ePage != BagShowPage.Clothing)
        {
            bChange = true;
        }

        if(bChange)
        {
            ShowClothing();
        }
    }

    void OnBtnClick_PropFilter(GameObject click)
    {
        // Re-clicking while props already show does nothing, which avoids a rebind that would
        // reset the list.
        if(m_ePage == BagShowPage.Props)
        {
            return;
        }

        ShowProps();
    }

    void OnBtnClick_DelNode(GameObject click)
    {
        // Toggles the mode first, then pushes it only onto rows in the visible data range; other
        // rows pick it up from m_bDelNode when the list fills them later.
        ChangeDelBtnStatue(!m_bDelNode);
        int nBeginIndex = m_MainUICtrl.m_InfinitList.GetCurViewFirstDataID();
        // The infinite list reports -1 when it has no view bounds; the range then falls back to 0
        // through the show list's last index.
        if (-1 == nBeginIndex) nBeginIndex = 0;
        int nEndIndex = m_MainUICtrl.m_InfinitList.GetCurViewLastDataID();
        if (-1 == nEndIndex) nEndIndex = m_listShowClothing.Count - 1;

        if (m_ePage == BagShowPage.Clothing)
        {
            for (int i = nBeginIndex; i <= nEndIndex; ++i)
            {
               
                // Default starting clothing never enters delete mode, matching the check in
                // OnClothingNodeShow.
                if (IsDefultClothing(m_listShowClothing[i].iResID))
                    continue;
                var tempNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(i);
                if (null != tempNode)
                {
                    tempNode.GetComponent<BagNodeUICtrl>().SetDel(m_bDelNode);
                }
            }
        }
        else if(m_ePage == BagShowPage.Props)
        {
            for (int i = nBeginIndex; i <= nEndIndex; ++i)
            {
                var tempNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(i);
                if (null != tempNode)
                {
                    tempNode.GetComponent<BagNodeUICtrl>().SetDel(m_bDelNode);
                }
            }
        }
    }

    void OnBtnClick_Sort(GameObject click)
    {
        // Sorting applies only to clothing; on the props page the sort button is hidden and this
        // returns early.
        if (BagShowPage.Clothing != m_ePage) return;

        // Each click steps Default, then Time_Up, then Time_Down, then back to Default, and the
        // page is rebuilt in the new order.
        if (ClothingSortType.Default == m_eSort)
        {
            SetClothingSort(ClothingSortType.Time_Up);
        }
        else if(ClothingSortType.Time_Up == m_eSort)
        {
            SetClothingSort(ClothingSortType.Time_Down);
        }
        else if (ClothingSortType.Time_Down == m_eSort)
        {
            SetClothingSort(ClothingSortType.Default);
        }

        ShowClothing();
    }

    IEnumerator ShowBagCo()
    {
        // Waits one frame after the panel is activated before binding rows.
        yield return null;

        ShowClothing();
        // When the charm guide is showing, its Finger pointer is moved onto the bag's first row
        // once that row exists.
        if (null != CGameRoot.GetGameSystem<GuiderSys>() && null != CGameRoot.GetGameSystem<GuiderSys>().m_curGuiderUI &&
            CGameRoot.GetGameSystem<GuiderSys>().m_bIsShowing[(uint)EGuiderType.ECharmGuider])
        {
            Charm_GuiderUICtrl mctrl = CGameRoot.GetGameSystem<GuiderSys>().m_curGuiderUI.GetComponent<Charm_GuiderUICtrl>();
            if (null != mctrl)
            {
                GameObject g = mctrl.m_dialogPanel[mctrl.m_rewardIndex].transform.FindChild("Finger").gameObject;
                if (null != g)
                {
                    var t = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(0);
                    if (null != t)
                    {
                        g.transform.position = t.position;
                    }
                }
            }
        }
    }
    #endregion

    //show some content
    void ShowClothing()
    {
        // Both show lists are cleared so only the active page's list holds items; rows from the
        // other page cannot index stale data.
        m_listShowClothing.Clear();
        m_listShowProps.Clear();
        for (int i = 0; i < m_listClothing.Count; ++i)
        {
            if (IsFitNowClothingFilter(m_listClothing[i]))
            {
                m_listShowClothing.Add(m_listClothing[i]);
            }
        }

        // Sorting must follow filtering and come before CreateNodes, because row indices are bound
        // to this order.
        SortShowClothingList();

        m_ePage = BagShowPage.Clothing;
        CreateNodes();
        UpdateCapacity();
        m_MainUICtrl.m_EL_Sort.gameObject.SetActive(true);
    }
    void ShowProps()
    {
        // Props are neither filtered nor sorted; the show list keeps server order.
        m_listShowClothing.Clear();
        m_listShowProps.Clear();
        for (int i = 0; i < m_listProps.Count; ++i)
        {
            m_listShowProps.Add(m_listProps[i]);
        }

        m_ePage = BagShowPage.Props;
        CreateNodes();
        UpdateCapacity();
        m_MainUICtrl.m_EL_Sort.gameObject.SetActive(false);
    }
    void OnClothingNodeShow(Transform t, int nDataIndex)
    {
        // Called by the infinite list for each row it fills. Default clothing is forced out of
        // delete mode, and the wear flag comes from the shop's temp wear list.
        BagNodeUICtrl infinitNodeCtrl = t.GetComponent<BagNodeUICtrl>();
        //cloth infor
        ResTable.ResEquip stRecordClothing = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, m_listShowClothing[nDataIndex].iResID);
        infinitNodeCtrl.Show(m_listShowClothing[nDataIndex], ref stRecordClothing, CGameRoot.GetGameSystem<PlayerSys>().self.VIP, IsDefultClothing(m_listShowClothing[nDataIndex].iResID)? false : m_bDelNode, IsClothingWearing(m_listShowClothing[nDataIndex].iResID, m_listShowClothing[nDataIndex].wIndex));

        //load
        LoadNodeIcon(m_listShowClothing[nDataIndex].iResID, nDataIndex, BagShowPage.Clothing);
    }

    void OnPropsNodeShow(Transform t, int nDataIndex)
    {
        BagNodeUICtrl infinitNodeCtrl = t.GetComponent<BagNodeUICtrl>();
        ResTable.ResProp stRecordProp = CGameSystem.RecordSys.GetRecord<ResTable.ResProp>(CRecordMgrSys.cIdxProp, m_listShowProps[nDataIndex].iResID);
        infinitNodeCtrl.Show(m_listShowProps[nDataIndex], ref stRecordProp, m_bDelNode);

        LoadNodeIcon(m_listShowProps[nDataIndex].iResID, nDataIndex, BagShowPage.Props);
    }

    /// <summary>
    /// Rebinds the list with the active page's count and row callback; m_ePage must already be set,
    /// since None binds nothing.
    /// </summary>
    void CreateNodes()
    {
        // Set before binding so the layout option is applied to the rows this bind creates.
        m_MainUICtrl.m_InfinitList.m_bFirstItemBottom = true;
        if (m_ePage == BagShowPage.Clothing)
        {
            m_MainUICtrl.m_InfinitList.BindDataSource(m_listShowClothing.Count, OnClothingNodeShow); 
        }
        else if (m_ePage == BagShowPage.Props)
        {
            m_MainUICtrl.m_InfinitList.BindDataSource(m_listShowProps.Count, OnPropsNodeShow);
        }
    }

    /// <summary>
    /// Refills visible rows in place using the same rules as the row callbacks, for updates that
    /// leave list length and order unchanged.
    /// </summary>
    void UpdateNodes()
    {
        if(!IsShowing())
        {
            return;
        }

        int nBeginIndex = m_MainUICtrl.m_InfinitList.GetCurViewFirstDataID();
        if (-1 == nBeginIndex) { nBeginIndex = 0; }
        int nEndIndex = m_MainUICtrl.m_InfinitList.GetCurViewLastDataID();
        // The end fallback uses the clothing list's count on both pages.
        if (-1 == nEndIndex) { nEndIndex = m_listShowClothing.Count - 1; }

        for (int i = nBeginIndex; i <= nEndIndex; ++i)
        {
            var tempNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(i);
            if (null == tempNode)
            {
                continue;
            }

            if (m_ePage == BagShowPage.Clothing)
            {
                ResTable.ResEquip stRecordClothing = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, m_listShowClothing[i].iResID);
                tempNode.GetComponent<BagNodeUICtrl>().Show(m_listShowClothing[i], ref stRecordClothing, CGameRoot.GetGameSystem<PlayerSys>().self.VIP, IsDefultClothing(m_listShowClothing[i].iResID)? false : m_bDelNode, IsClothingWearing(m_listShowClothing[i].iResID, m_listShowClothing[i].wIndex));
            }
            else if (m_ePage == BagShowPage.Props)
            {
                ResTable.ResProp stRecordProp = CGameSystem.RecordSys.GetRecord<ResTable.ResProp>(CRecordMgrSys.cIdxProp, m_listShowProps[i].iResID);
                tempNode.GetComponent<BagNodeUICtrl>().Show(m_listShowProps[i], ref stRecordProp, m_bDelNode);
            }
            else { return; }

            // The icon is requested again for each refreshed row, keyed on the page and data
            // index, not on the row object.
            LoadNodeIcon(m_ePage == BagShowPage.Props ? m_listShowProps[i].iResID : m_listShowClothing[i].iResID, i, m_ePage);
        }
    }

    /// <summary>
    /// Reorders m_listShowClothing by m_eSort; the master list keeps its own order.
    /// </summary>
    void SortShowClothingList()
    {
        if(ClothingSortType.Default == m_eSort)
        {
            // Default puts the highest wIndex first, e.g. wIndex 3, 7, 5 becomes 7, 5, 3.
            m_listShowClothing.Sort(delegate(csproto.CSEquipItem data1, csproto.CSEquipItem data2)
            {
                if(data1.wIndex > data2.wIndex)
                {
                    return -1;
                }
                else if(data1.wIndex < data2.wIndex)
                {
                    return 1;
                }

                return 0;
            });
        }
        else if (ClothingSortType.Time_Up == m_eSort)
        {
            // Time_Up puts lower bType first. Two bType 1 items go by ascending expiry, and ties
            // on expiry, like other same-type pairs, go by ascending iResID and then wIndex.
            m_listShowClothing.Sort(delegate (csproto.CSEquipItem data1, csproto.CSEquipItem data2) 
            {
                if(ReferenceEquals(data1, data2))
                {
                    return 0;
                }

                if(data1.bType == 1 && data2.bType == 1)
                {
                    if (data1.stData.stDurEquip.dwExpTime > data2.stData.stDurEquip.dwExpTime)
                    {
                        return 1;
                    }
                    else if (data1.stData.stDurEquip.dwExpTime < data2.stData.stDurEquip.dwExpTime)
                    {
                        return -1;
                    }

                    // Ties on expiry time are broken by resource ID, then by wIndex.
                    if (data1.iResID == data2.iResID) return data1.wIndex.CompareTo(data2.wIndex);
                    return data1.iResID > data2.iResID? 1 : -1;
                }
                else if(data1.bType == data2.bType)
                {
                    if (data1.iResID == data2.iResID) return data1.wIndex.CompareTo(data2.wIndex);
                    return data1.iResID > data2.iResID ? 1 : -1;
                }
                else
                {
                    return data1.bType > data2.bType ? 1 : -1;
                }
             });
        }
        else if (ClothingSortType.Time_Down == m_eSort)
        {
            // Time_Down reverses the type order so higher bType comes first. Two bType 1 items go
            // by latest expiry first, then ascending iResID and wIndex, while other same-type
            // pairs go by descending iResID and then wIndex.
            m_listShowClothing.Sort(delegate (csproto.CSEquipItem data1, csproto.CSEquipItem data2)
            {
                if (ReferenceEquals(data1, data2))
                {
                    return 0;
                }

                if (data1.bType == 1 && data2.bType == 1)
                {
                    if (data1.stData.stDurEquip.dwExpTime > data2.stData.stDurEquip.dwExpTime)
                    {
                        return -1;
                    }
                    else if (data1.stData.stDurEquip.dwExpTime < data2.stData.stDurEquip.dwExpTime)
                    {
                        return 1;
                    }

                    if (data1.iResID == data2.iResID) return data1.wIndex.CompareTo(data2.wIndex);
                    return data1.iResID > data2.iResID ? 1 : -1;
                }
                else if (data1.bType == data2.bType)
                {
                    if (data1.iResID == data2.iResID) return data2.wIndex.CompareTo(data1.wIndex);
                    return data1.iResID > data2.iResID ? -1 : 1;
                }
                else
                {
                    return data1.bType > data2.bType ? -1 : 1;
                }
            });
        }
    }

    void LoadNodeIcon(int nResID, int nDataIndex, BagShowPage ePage)
    {
        // Icons are loaded by resource id, e.g. id 1001 gives "item/1001.png", from the Bag icon
        // pool.
        string strIconPath = "item/" + nResID.ToString() + ".png";
        CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Bag, strIconPath, (Texture2D text)=>
        {
            // The load may finish after a page switch or rebind, so a null texture or a changed
            // page drops the result.
            if(null == text || ePage != m_ePage)
            {
                return;
            }
            // The row is looked up again by data index because it may have been recycled or
            // scrolled away while loading.
            var tempNode = m_MainUICtrl.m_InfinitList.FindItemByDataIdx(nDataIndex);
            if(null != tempNode)
            {
                var tempCtrl = tempNode.GetComponent<BagNodeUICtrl>();
                tempCtrl.m_Txt_Icon.mainTexture = text;
                tempCtrl.m_Txt_Icon.SetDirty();
            }
        });
    }

    void ChangeDelBtnStatue(bool bDel)
    {
        // The flag is stored before the button lookup, so delete mode changes even if the delete
        // element has no UIButton.
        m_bDelNode = bDel;
        UIButton button = m_MainUICtrl.m_EL_Del.GetComponent<UIButton>();
        if(null == button)
        {
            return;
        }

        // The pressed sprite reuses the hover sprite, so the button has one pressed look for each
        // mode.
        button.normalSprite = m_bDelNode ? "DelNode_Finish_Btn" : "DelNode_Btn";
        button.hoverSprite = m_bDelNode ? "DelNode_Finish_Btn_Press" : "DelNode_Btn_Press";
        button.pressedSprite = button.hoverSprite;
    }

    void SetClothingSort(ClothingSortType eSort)
    {
        // Stores the sort and changes only the sort icon; the caller must call ShowClothing for
        // the new order to apply.
        m_eSort = eSort;

        switch(eSort)
        {
            case ClothingSortType.Default:
                m_MainUICtrl.m_Spt_Sort.spriteName = "Sort_Default";
                break;
            case ClothingSortType.Time_Up:
                m_MainUICtrl.m_Spt_Sort.spriteName = "Sort_TimeUp";
                break;
            case ClothingSortType.Time_Down:
                m_MainUICtrl.m_Spt_Sort.spriteName = "Sort_TimeDown";
                break;
        }
    }

    void SelectClothingFilter(FilterClothingIndex eIndex)
    {
        m_eFilter = eIndex;
        // The icon name is built from the enum value padded to two digits, e.g. Shoe (9) gives
        // "FilterClothingIcon_09".
        m_MainUICtrl.m_Spt_ClothingFilter_Btn_Icon.spriteName = "FilterClothingIcon_" + ((int)m_eFilter).ToString("D2");

        if(null != m_SelectFilter)
        {
            // Keeps only the first ten characters of the previous button's sprite name, dropping
            // the "_Press" suffix added below when the base name is ten characters long.
            m_SelectFilter.spriteName = m_SelectFilter.spriteName.Remove(10);
        }
        m_SelectFilter = m_MainUICtrl.m_EL_ClothingFilter_Change_Btn[(int)eIndex].GetComponent<UISprite>();
        m_SelectFilter.spriteName += "_Press";
    }

    void UpdateCapacity()
    {
        // Counts the master lists, not the filtered view, so the label shows the full bag size
        // whatever the filter; on page None it is left unchanged.
        if(m_ePage == BagShowPage.Clothing)
        {
            m_MainUICtrl.m_Lab_Capacity.text = m_listClothing.Count.ToString() + " / " + ClothingBagMaxSize.ToString();
        }
        else if(m_ePage == BagShowPage.Props)
        {
            m_MainUICtrl.m_Lab_Capacity.text = m_listProps.Count.ToString() + " / " + PropBagMaxSize.ToString();
        }
    }

    bool IsShowing()
    {
        // Visibility is decided by game state and the shop's current page, not by whether the
        // panel object is active.
        if (CGameRoot.CurState == EStateType.Shop && CGameRoot.GetGameSystem<CShopSys>().CurPage == PageType.Bag)
        {
            return true;
        }

        return false;
    }

    bool IsFitNowClothingFilter(csproto.CSEquipItem stClothing)
    {
        // All matches everything, the first three filters test bType and expiry, and the rest test
        // the equip record's first and second type numbers.
        if (stClothing == null) return false;

        if(m_eFilter == FilterClothingIndex.All)
        {
            return true;
        }

        if(m_eFilter == FilterClothingIndex.TimeLimit)
        {
            if(1 == stClothing.bType)
            {
                return true;
            }
        }
        else if(m_eFilter == FilterClothingIndex.Forever)
        {
            if (2 == stClothing.bType)
            {
                return true;
            }
        }
        else if(m_eFilter == FilterClothingIndex.OutOfTime)
        {
            if(1 == stClothing.bType)
            {
                // Out-of-time applies only to bType 1. The server expiry is converted to local
                // time, and an item whose expiry equals now already counts as expired.
                var tempTime = CUtility.ServerTimeToLocalTime(stClothing.stData.stDurEquip.dwExpTime);
                if(tempTime <= GameTime.Now)
                {
                    return true;
                }
            }
        }
        else
        {
            ResTable.ResEquip record = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, stClothing.iResID);
            if (m_eFilter == FilterClothingIndex.Cloth)
            {
                if (1 == record.iFirstType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Hair)
            {
                if (1 == record.iFirstType && 2 == record.iSecondType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Facial)
            {
                if (1 == record.iFirstType && 3 == record.iSecondType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Top)
            {
                if (1 == record.iFirstType && 4 == record.iSecondType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Bottom)
            {
                if (1 == record.iFirstType && 6 == record.iSecondType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Shoe)
            {
                if (1 == record.iFirstType && 8 == record.iSecondType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Accessories)
            {
                if (2 == record.iFirstType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Mask)
            {
                if (2 == record.iFirstType && 12 == record.iSecondType)
                {
                    return true;
                }
            }
            else if (m_eFilter == FilterClothingIndex.Other)
            {
                if (2 == record.iFirstType)
                {
                    if (5 == record.iSecondType || 9 == record.iSecondType)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public bool IsDefultClothing(int nResID)
    {
        // Compares against the player's initial equip list; these items are never put in delete
        // mode.
        List<int> dataList = CGameRoot.GetGameSystem<PlayerSys>().self.mInitEquipList;
        for(int i = 0; i < dataList.Count; i ++)
        {
            if(nResID == dataList[i])
            {
                return true;
            }
        }
        return false;
    }

    bool IsClothingOutOfDate(ref csproto.CSEquipItem stClothing)
    {
        // Only bType 1 can expire, using the same converted-time test as the OutOfTime filter;
        // every other type returns false.
        if(stClothing.bType == 1)
        {
            var tempTime = CUtility.ServerTimeToLocalTime(stClothing.stData.stDurEquip.dwExpTime);
            if (tempTime <= GameTime.Now)
            {
                return true;
            }
        }

        return false;
    }

    bool IsClothingVipLock(ref csproto.CSEquipItem stClothing)
    {
        // Locked only when the item's VIP level is between 1 and 12 and above the player's. Level
        // 5 against player 3 is locked, and level 0 never locks.
        ResTable.ResEquip record = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, stClothing.iResID);
        if((ulong)record.iVipLevel > CGameRoot.GetGameSystem<PlayerSys>().self.VIP && record.iVipLevel >= 1 && record.iVipLevel <= 12)
        {
            return true;
        }
        return false;
    }

    

    /// <summary>
    /// Identity is the triple of bType, iResID and wIndex; the first match is returned, otherwise
    /// null.
    /// </summary>
    csproto.CSEquipItem FindInClothingList(csproto.CSEquipItem equipItem)
    {
        for (int i = 0; i < m_listClothing.Count; ++i)
        {
            if (m_listClothing[i].bType == equipItem.bType && m_listClothing[i].iResID == equipItem.iResID && m_listClothing[i].wIndex == equipItem.wIndex)//in
            {
                return m_listClothing[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first prop with this resource id, or null when there is none.
    /// </summary>
    csproto.CSPropItem FindInPropsList(int nID)
    {
        for (int i = 0; i < m_listProps.Count; ++i)
        {
            if (m_listProps[i].iResID == nID)//in
            {
                return m_listProps[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Checks the shop's temp wear list, so an item counts as worn once it is put on in the shop,
    /// matched by resource id and wIndex.
    /// </summary>
    bool IsClothingWearing(int nResID, uint uIndex)//temp clothing
    {
        List<csproto.CSEquipBrief> tempWearingList = Shop.TempWearClothingList;
        foreach (csproto.CSEquipBrief stClothing in tempWearingList)//wear list
        {
            if (stClothing.iResID == nResID && stClothing.wIndex == uIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fetches the shop system on each access; nothing is cached.
    /// </summary>
    CShopSys Shop
    {
        get
        {
            return CGameRoot.GetGameSystem<CShopSys>();
        }
    }

    /// <summary>
    /// None marks a closed or not yet bound panel; Clothing and Props pick the data source and row
    /// callback.
    /// </summary>
    enum BagShowPage
    {
        None = 0,
        Clothing = 1,
        Props = 2,
    }

    /// <summary>
    /// The order the sort button steps through in OnBtnClick_Sort.
    /// </summary>
    enum ClothingSortType
    {
        Default = 0,
        Time_Up = 1,
        Time_Down = 2,
    }

    /// <summary>
    /// Values index m_EL_ClothingFilter_Change_Btn and build the filter icon name; Max bounds the
    /// button loops.
    /// </summary>
    enum FilterClothingIndex
    {
        All = 0,
        TimeLimit = 1,
        Forever = 2,
        OutOfTime = 3,
        Cloth = 4,
        Hair = 5,
        Facial = 6,
        Top = 7,
        Bottom = 8,
        Shoe = 9,
        Accessories = 10,
        Mask = 11,
        Wing = 12,
        Handheld = 13,
        Badge = 14,
        Other = 15,
        Max = 16,
    }
}
