/*
 * Lists luxury gifts from the gift table in a grid. Start reads the table into m_luxuryList,
 * creates one LuxuryElementCtrl per entry, and records each in m_luxuryGridMap by gift ID. It also
 * starts an icon load for each entry. Later calls use that map to fill counts and last-sender head
 * icons by gift ID. The two return controls either go back to the personal info page or leave
 * through NewPersonalInfoSys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;

public class LuxuryPageCtrl : CBaseUICtrl
{
    private struct luxuryInfo
    {
        public uint id;
        public string name;
    }

    public UIScrollView         m_scrollView;
    public GameObject           m_grid;
    public GameObject           m_luxuryGridPrefab;
    public UIEventListener      m_internalReturnEL;
    public UIButton             m_exteriorReturn;


    private Dictionary<uint, LuxuryElementCtrl>  m_luxuryGridMap = new Dictionary<uint, LuxuryElementCtrl>();
    private List<luxuryInfo>    m_luxuryList = new List<luxuryInfo>();
	void Start () 
    {
        m_internalReturnEL.onClick      = internalReturnClick;
        EventDelegate.Set(m_exteriorReturn.onClick, exteriorReturnClick);

        // The list must be loaded before the grid is built, because updateScrollView only walks
        // m_luxuryList.
        loadLuxuryFormTable();
        updateScrollView();

        // Six cells share the width, with 10 taken off each. For example, if GetAjustWidth returns
        // 960, cells are 150 wide and the anchor offset is 75, half a cell.
        int CellWidth = (int)UIRoot.GetAjustWidth() / 6 - 10;

        UIGrid gridComp = m_grid.GetComponent<UIGrid>();
        if(gridComp)
        {
            gridComp.cellWidth = CellWidth;
        }

        UIAnchor anchorComp = m_grid.GetComponent<UIAnchor>();
        if(anchorComp)
        {
            anchorComp.pixelOffset.x = CellWidth/2;
        }

    }

    private void internalReturnClick(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if(null != sys)
        {
            sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_PERSONALINFO, false);
        }
    }

    private void exteriorReturnClick()
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if(null != sys)
            sys.onReturn();
    }

    // Update is called once per frame
    void Update () 
    {
	
	}

    private void loadLuxuryFormTable()
    {
        CRecordMgrSys recordMgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if(null == recordMgr)
            return;

        // Both collections are cleared so that a reload starts empty.
        m_luxuryList.Clear();
        m_luxuryGridMap.Clear();

        RecordTable<ResTable.ResGift> resGiftTable = recordMgr.LoadTable<ResTable.ResGift>(CRecordMgrSys.cIdxGift);
        for(int i = 0; i < resGiftTable.Count;++i)
        {
            ResTable.ResGift gift = resGiftTable.GetRecord(i);
            // Only gifts with both iIsLuxury and iIsOnline nonzero are listed, in table order.
            if(gift.iIsLuxury == 0)
                continue;
            if(gift.iIsOnline == 0)
                continue;

            luxuryInfo info;
            info.id     = (uint)gift.iGiftID;
            info.name   = CUtility.TdrBytesToString(gift.szName);

            m_luxuryList.Add(info);
        }

    }

    private void updateScrollView()
    {
        foreach(var info in m_luxuryList)
        {
            GameObject luxuryGo = NGUITools.AddChild(m_grid,m_luxuryGridPrefab);
            LuxuryElementCtrl luxuryCtrl = luxuryGo.GetComponent<LuxuryElementCtrl>();
            if(luxuryCtrl)
            {
                luxuryCtrl.m_luxuryName.text = info.name;

                //设置礼物的ID
                luxuryCtrl.setGiftID(info.id);              

                // Gift IDs must be unique, because Dictionary.Add throws on a repeated key.
                m_luxuryGridMap.Add(info.id,luxuryCtrl);

                // Each icon loads in its own coroutine on this page, so loads stop if the page's
                // object is deactivated or destroyed.
                StartCoroutine(loadLuxuryIcon(info.id));
            }

        }

        m_grid.GetComponent<UIGrid>().Reposition();

    }

    IEnumerator loadLuxuryIcon(uint itemID)
    {
        CLoadReq loadReq = CLoadReq.ForInternal(ELoadType.Icon, string.Format("gift/{0}.png",itemID));

        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        resourceSys.AddLoadRequest(loadReq);

        // Polls once per frame until the request either finishes or reports an error. The icon is
        // assigned and the request released in both cases.
        while (!loadReq.IsDone && !loadReq.HaveError)
            yield return null;

        // The cell is looked up again through the map by gift ID after the wait, rather than held
        // across it.
        if(m_luxuryGridMap.ContainsKey(itemID))
        {
            LuxuryElementCtrl lec = m_luxuryGridMap[itemID];
            if(lec !=null)
            lec.m_luxuryIcon.mainTexture = loadReq.mObject as Texture;
            
        }
        loadReq.Release();
    }

    public void setLuxuryCount(uint giftID,uint count)
    {
        // Counts for gift IDs that are not in the grid are ignored.
        if(m_luxuryGridMap.ContainsKey(giftID))
        {
            LuxuryElementCtrl lec = m_luxuryGridMap[giftID];
            if(lec !=null)
                lec.m_luxuryCount.text = count.ToString();

        }
    }

    public void updateSenderHeadIcon()
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if(null == sys)
            return;
        foreach(var item in m_luxuryGridMap)
        {
            ulong lastSenderID = sys.getLastLuxurySenderID(item.Key);
            // A sender ID of 0 is skipped, and that cell's head icon is left as it was.
            if(0 == lastSenderID)
                continue; ;

            LuxuryElementCtrl lec = item.Value;
            if(null == lec)
                return;

            Player chartData = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(lastSenderID);
            lec.m_head_small.active = true;
            PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, chartData, null, lec.m_headIcon);
        }
    
    }
}
