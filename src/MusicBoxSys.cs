/*
 * Runs a lottery screen: it loads the lottery, award, shop-item and daily-limit tables, builds
 * tabs, shows each tab's prize pool, cost, luck bar and remaining draws, and sends draw and buy
 * requests to the server. SysEnter creates the UI prefab and starts every loader as a coroutine at
 * once. Later steps poll shared maps and flags instead of being called in order. A draw goes from
 * lottery() through an optional item purchase to sendLotteryRequest. NetResponse_Lottery then
 * drives showAward, whose effect stages are advanced by timers or mouse clicks in SysUpdate, while
 * daily counts and luck values are refreshed from server replies.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using csproto;

public class MusicBoxSys : CGameSystem
{
    /// <summary>
    /// Path passed to Resources.Load in SysEnter, so it is relative to a Resources folder.
    /// </summary>
    const string musicBoxPerfabPath = "UI/MusicBox/MusicBoxUIPrefab";
    /// <summary>
    /// Mouse button index checked in SysUpdate; 0 is the primary button in Unity's Input API.
    /// </summary>
    private const int m_mouseKey = 0;
    /// <summary>
    /// Instance created in SysEnter and destroyed in SysLeave. Several coroutines spin on it being
    /// non-null before touching the UI.
    /// </summary>
    private GameObject m_perfabInstance = null;
    
    private CLoadReqList mLoadReqList = null;
    /// <summary>
    /// One entry per distinct tab name. It holds the fields of the first table row seen for that
    /// name, plus every draw-count variant of the tab gathered from later rows.
    /// </summary>
    public class LotteryTabInfo
    {
        public int lotteryID;
        public byte type;
        public byte limitType;
        public byte Character;
        public int costType;
        public int maxLuckValue;
        public string tabName;
        public DateTime m_beginTime;
        public DateTime m_endTIme;

        public List<int> awardList = new List<int>();
        /// <summary>
        /// Maps a draw count (the buttons ask for 1 and 10) to the row's lottery ID, item cost and
        /// first-double-luck flag. lottery() looks the requested count up here to learn what to
        /// spend and which ID to send.
        /// </summary>
        public Dictionary<int/*lotteryCount*/, LotteryIDCostProps> costCountMap = new Dictionary<int, LotteryIDCostProps>();
        /// <summary>
        /// Draws made today for this tab's limit type. It is reset and re-summed from each
        /// daily-lottery reply, and compared against the daily limit.
        /// </summary>
        public int tabLotteryCount; 
    }

    public struct LotteryIDCostProps
    {
        public int lotteryID;
        public int costPropsCount;
        public byte haveFirstDoubleLuck;
    }

    /// <summary>
    /// Last known luck value for one limit type, plus the gain since the previous update, which
    /// drives the "+N" popup.
    /// </summary>
    private class LuckChangeInfo
    {
        public int addValue;
        public int value;
    }

    /// <summary>
    /// Award rows keyed by award ID; when an ID repeats, the first row wins. initAwardList waits
    /// until this is non-empty.
    /// </summary>
    private Dictionary<int, ResTable.ResLotteryAward> m_lotteryAwardMap = new Dictionary<int, ResTable.ResLotteryAward>();
    private Dictionary<string/*tab name*/, LotteryTabInfo> m_lotteryTabMap = new Dictionary<string, LotteryTabInfo>();
    /// <summary>
    /// Shop rows keyed by item ID, but looked up with a tab's costType, so a tab's cost item must
    /// appear here for cost or icon logic to run.
    /// </summary>
    public Dictionary<int, ResTable.ResMartProps> m_lotteryPropsMap = new Dictionary<int, ResTable.ResMartProps>();
    /// <summary>
    /// Seeded with zeroes for every limit type found in the lottery table, then overwritten by
    /// login and notify messages.
    /// </summary>
    private Dictionary<int/*limit type*/, LuckChangeInfo> m_luckValueMap = new Dictionary<int, LuckChangeInfo>();
    /// <summary>
    /// Set only at the end of loadLotteryTable. initTabList polls it before building tabs.
    /// </summary>
    private bool m_lotteryTableLoadFinish = false;

    /// <summary>
    /// Maps a limit type to the first tab name seen with it, so daily-count entries can be routed
    /// back to a tab.
    /// </summary>
    private Dictionary<int/*limit type*/, string/*tabName*/> m_limitTypeTabNameMap = new Dictionary<int, string>();
    /// <summary>
    /// Key into m_lotteryTabMap. Most UI and request code returns early or waits while this names
    /// no loaded tab.
    /// </summary>
    public string m_currentTabName = string.Empty;
    /// <summary>
    /// Lottery row ID picked in lottery() from the draw count. It is sent by sendLotteryRequest,
    /// including the send made after a purchase succeeds.
    /// </summary>
    private int m_currentLotteryID = -1;
    public bool m_showAwardState = false;
    public MusicBoxCtrl m_musicBoxCtrl = null;
    /// <summary>
    /// Draw count of the latest lottery() call, reused when the award tweens play.
    /// </summary>
    public int m_lotteryCount = 0;
    /// <summary>
    /// Luck notifications that arrived while the award UI was busy; delayLuckUpdate replays them
    /// and then empties the list.
    /// </summary>
    private List<CSNotifySingleLuckValue> m_cacheLuckUpdate = new List<CSNotifySingleLuckValue>();
    /// <summary>
    /// Daily-limit rows keyed by limit type; a missing row or a limit of 0 means no daily cap.
    /// </summary>
    private Dictionary<int/*lotteryLimitType*/, ResTable.ResDailyLotteryLimit> m_lotteryLimitMap = new Dictionary<int, ResTable.ResDailyLotteryLimit>();

    public struct AwardInfo
    {
        public byte level;
        public byte unit;
        public int type;
        public int count;
        public string spriteName;
        public string name;
        public UITexture icon;
    }

    /// <summary>
    /// Registers two network handlers: single-luck-value pushes and the account login reply. The
    /// login reply seeds luck values for every lottery type.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[2]{
			new SEventData(csprotoMacros.CS_NOTIFY_SINGLE_LUCKVALUE, OnNetResponse_LUCK),
			new SEventData(csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnNetResponse_BagAccountLogin)
		};
    }

    /// <summary>
    /// Always records the new luck value. It refreshes the luck UI right away only while the
    /// control is in the item-list stage; otherwise it queues the message so a mid-animation update
    /// is not shown.
    /// </summary>
    private bool OnNetResponse_LUCK(IEvent evt)
    {
        if(evt == null)
        {
            return false;
        }

        // The cast result is used without a null check, so any non-null event reaching here must
        // be a CNetSysEvent.
        CNetSysEvent netEvent = evt as CNetSysEvent;
        if(netEvent.mMsg.stBody.stSingleLuckValue == null)
        {
            return false;
        }

        updateLuckValueMap(netEvent.mMsg.stBody.stSingleLuckValue);
        if(null == m_musicBoxCtrl)
        {
            return false;
        }
        if(m_musicBoxCtrl.getAwardStage() != MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST)
        {
            m_cacheLuckUpdate.Add(netEvent.mMsg.stBody.stSingleLuckValue);
            return false;
        }
        StartCoroutine(updateLuckValueUI());
        return false;
    }

    /// <summary>
    /// Zeroes both fields of every tracked limit type but keeps the keys, so later lookups still
    /// find entries.
    /// </summary>
    private void clearLuckValue()
    {
        foreach(KeyValuePair<int, LuckChangeInfo> luckValuePair in m_luckValueMap)
        {
            luckValuePair.Value.addValue = 0;
            luckValuePair.Value.value = 0;
        }
    }

    /// <summary>
    /// Stores the pushed value and the gain over the stored one. For example, stored 30 and pushed
    /// 45 give addValue 15 and value 45. An unseen type starts with a gain of 0, so no "+N" popup
    /// shows for it.
    /// </summary>
    private void updateLuckValueMap(CSNotifySingleLuckValue luckUpdate)
    {
        int value = (int)luckUpdate.iLuckValue;
        int key = (int)luckUpdate.wLotteryType;
        if(m_luckValueMap.ContainsKey(key))
        {
            LuckChangeInfo changeInfo = m_luckValueMap[key];
            changeInfo.addValue = value - changeInfo.value;
            changeInfo.value = value;
        }
        else
        {
            LuckChangeInfo changeInfo = new LuckChangeInfo();
            changeInfo.value = value;
            changeInfo.addValue = 0;
            m_luckValueMap.Add(key, changeInfo);
        }
    }

    /// <summary>
    /// Does nothing when the queue is empty. Otherwise it waits half a second, then starts one
    /// luck-UI refresh per queued message. Each refresh reads the current map rather than the
    /// queued message, and the queue is then cleared.
    /// </summary>
    public IEnumerator delayLuckUpdate()
    {
        if(m_cacheLuckUpdate.Count == 0)
        {
            yield break;
        }

        yield return new WaitForSeconds(0.5f);
        foreach(CSNotifySingleLuckValue item in m_cacheLuckUpdate)
        {
            StartCoroutine(updateLuckValueUI());
        }
        m_cacheLuckUpdate.Clear();
    }

    /// <summary>
    /// Only a zero dwResult is treated as a successful login; the luck list nested in the account
    /// info is then merged into m_luckValueMap.
    /// </summary>
    private bool OnNetResponse_BagAccountLogin(IEvent evt)
    {
        if (evt == null)
        {
            return false;
        }

        CNetSysEvent netEvt = evt as CNetSysEvent;

        if (netEvt.mMsg.stBody.stAccLogin.dwResult != 0)
        {
            return false;
        }

        CSAccLuckValue luckValue = netEvt.mMsg.stBody.stAccLogin.stDetail.stAccInfo.stAccLuckValue;
        updateLuckValueMap(luckValue);
        return false;
    }

    /// <summary>
    /// Walks the first wLuckValueCount entries of the login list and writes each value under its
    /// lottery type, adding entries for types not yet seen.
    /// </summary>
    private void updateLuckValueMap(CSAccLuckValue luckValue)
    {
        for (int i = 0; i < luckValue.wLuckValueCount; ++i)
        {
            CSLuckValue item = luckValue.astLuckValueList[i];
            if (m_luckValueMap.ContainsKey(item.wLotteryType))
            {
                LuckChangeInfo changeInfo = m_luckValueMap[item.wLotteryType];
                changeInfo.value = item.iLuckValue;
                changeInfo.addValue = item.iLuckValue - changeInfo.value;
            }
            else
            {
                LuckChangeInfo changeInfo = new LuckChangeInfo();
                changeInfo.value = item.iLuckValue;
                changeInfo.addValue = 0;
                m_luckValueMap.Add(item.wLotteryType, changeInfo);
            }
        }
    }

    /// <summary>
    /// Loads and instantiates the prefab and grabs its MusicBoxCtrl. initSys runs only when both
    /// succeed, so a missing prefab or component leaves every loader unstarted.
    /// </summary>
    public override bool SysEnter()
    {
        #region init perfab
        GameObject perfab = Resources.Load(musicBoxPerfabPath) as GameObject;
        m_perfabInstance = Instantiate(perfab) as GameObject;
        if(m_perfabInstance == null)
        {
            return false;
        }
        m_musicBoxCtrl = m_perfabInstance.GetComponent<MusicBoxCtrl>();
        if(m_musicBoxCtrl == null)
        {
            return false;
        }
        #endregion perfab

        initSys();
        return false;
    }

    public override IEnumerator SysEnterCo()
    {
        yield return 0;
    }

    /// <summary>
    /// Clears the load flag before starting the loaders, so initTabList cannot run on data left
    /// from a previous entry. All six coroutines start in the same frame and coordinate only by
    /// polling maps and flags.
    /// </summary>
    private void initSys()
    {
        m_lotteryTableLoadFinish = false;
        StartCoroutine(loadLotteryTable());
        StartCoroutine(loadLotteryLimitTable());
        StartCoroutine(loadLotteryAward());
        StartCoroutine(initTabList());
        StartCoroutine(loadMarkPropsTable());     
        StartCoroutine(initAwardList());
    }

    #region exit game system
    /// <summary>
    /// Destroys the UI prefab, then stops the bomb and stay effects through the cached controller
    /// reference.
    /// </summary>
    public override void SysLeave()
    {
        #region destroy game perfab
        if (m_perfabInstance != null)
        {
            DestroyObject(m_perfabInstance);
        }
        #endregion destroy game perfab
        m_musicBoxCtrl.stopBombEffect();
        m_musicBoxCtrl.stopStayEffect();
    }
    #endregion exit game system

    #region load table
    /// <summary>
    /// Retries LoadTable once per frame until it returns a table, then rebuilds the shop map from
    /// scratch.
    /// </summary>
    IEnumerator loadMarkPropsTable()
    {
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordMgrSys == null)
        {
            yield break;
        }

        RecordTable<ResTable.ResMartProps> table = null;

        while (table == null)
        {
            table = recordMgrSys.LoadTable<ResTable.ResMartProps>(CRecordMgrSys.cIdxMartProps);
            // This yield also runs after a successful load, so the map is filled one frame after
            // the table arrives.
            yield return null;
        }

        m_lotteryPropsMap.Clear();
        for (int i = 0; i < table.Count; ++i)
        {
            ResTable.ResMartProps mark = table.GetRecord(i);
            m_lotteryPropsMap.Add(mark.iItemID, mark);
        }
    }

    /// <summary>
    /// Unpacks the packed 64-bit date-time used by the tables into year, month, day, hour, minute
    /// and second. The DateTime constructor throws on out-of-range fields such as month 0, which is
    /// why callers convert only when the stamp is nonzero.
    /// </summary>
    private DateTime tdrDateToDateTime(UInt64 time)
    {
        tsf4g_tdr_csharp.TdrDateTime tdrTime = new tsf4g_tdr_csharp.TdrDateTime(time);
        DateTime dt = new DateTime(tdrTime.tdrDate.nYear, tdrTime.tdrDate.bMon, tdrTime.tdrDate.bDay, tdrTime.tdrTime.nHour, tdrTime.tdrTime.bMin, tdrTime.tdrTime.bSec);
        return dt;

    }

    /// <summary>
    /// Keeps the first tab name seen for each limit type; later rows with the same type do not
    /// replace it.
    /// </summary>
    private void updateLimitTypeTabNameMap(string tabName, int lotteryLimitType)
    {
        if(!m_limitTypeTabNameMap.ContainsKey(lotteryLimitType))
        {
            m_limitTypeTabNameMap.Add(lotteryLimitType, tabName);
        }
    }

    /// <summary>
    /// Like the other loaders, it polls LoadTable each frame until it succeeds, then rebuilds the
    /// limit map keyed by bLimitType.
    /// </summary>
    IEnumerator loadLotteryLimitTable()
    {
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordMgrSys == null)
        {
            yield break;
        }

        RecordTable<ResTable.ResDailyLotteryLimit> table = null;

        while (table == null)
        {
            table = recordMgrSys.LoadTable<ResTable.ResDailyLotteryLimit>(CRecordMgrSys.cIdxLotteryCountLimit);
            if (table == null)
            {
                yield return null;
            }
        }

        m_lotteryLimitMap.Clear();
        for (int i = 0; i < table.Count; ++i)
        {
            ResTable.ResDailyLotteryLimit data = table.GetRecord(i);
            m_lotteryLimitMap.Add(data.bLimitType, data);
        }
    }

    /// <summary>
    /// Groups lottery rows by tab name. The first row for a name creates the tab with its shared
    /// fields, award list and one cost entry. Later rows with that name only add cost entries for
    /// draw counts not yet present. The done flag is set when the pass ends.
    /// </summary>
    IEnumerator loadLotteryTable()
    {
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if(recordMgrSys == null)
        {
            yield break;
        }

        RecordTable<ResTable.ResLotteryInfo> table = null;

        while (table == null)
        {
            table = recordMgrSys.LoadTable<ResTable.ResLotteryInfo>(CRecordMgrSys.cIdxLotteryTable);
            if (table == null)
            {
                yield return null;
            }
        }

        m_lotteryTabMap.Clear();
        m_limitTypeTabNameMap.Clear();
        for (int i = 0; i < table.Count; ++i)
        {
            ResTable.ResLotteryInfo info = table.GetRecord(i);

            string tabName = CUtility.TdrBytesToString(info.szTabName);
            updateLimitTypeTabNameMap(tabName, (int)info.bLimitType);

            // Gives each limit type a zeroed luck entry, so updateLuckValueUI can find one before
            // any server value arrives.
            if(m_luckValueMap.ContainsKey(info.bLimitType) == false)
            {
                LuckChangeInfo lci = new LuckChangeInfo();
                lci.addValue = 0;
                lci.value = 0;
                m_luckValueMap.Add(info.bLimitType, lci);
            }

            if (m_lotteryTabMap.ContainsKey(tabName) == false)
            {
                LotteryTabInfo tabInfo = new LotteryTabInfo();
                tabInfo.lotteryID = info.iID;
                tabInfo.limitType = info.bLimitType;
                tabInfo.type = info.bType;
                tabInfo.costType = info.iCosumeID;
                tabInfo.Character = info.bCharacter;
                tabInfo.maxLuckValue = info.iMaxLuckValue;
                tabInfo.tabName = CUtility.TdrBytesToString(info.szTabName);
                // Begin and end times are converted only when both are nonzero. Otherwise the
                // fields keep DateTime's default value.
                if(info.tBegainTime != 0 && info.tEndTime != 0)
                {
                    tabInfo.m_beginTime = tdrDateToDateTime(info.tBegainTime);

                    tabInfo.m_endTIme = tdrDateToDateTime(info.tEndTime);

                    tabInfo.m_beginTime = tdrDateToDateTime(info.tBegainTime);
                    tabInfo.m_endTIme = tdrDateToDateTime(info.tEndTime);
                }
                LotteryIDCostProps lcp = new LotteryIDCostProps();
                lcp.lotteryID = info.iID;
                lcp.costPropsCount = info.iCosumeCount;
                lcp.haveFirstDoubleLuck = info.bHaveFirstDoubleLuckValue;

                tabInfo.costCountMap.Add(info.iLotteryCount, lcp);
                tabInfo.tabLotteryCount = 0;

                // Copies the first bAwardCount award IDs of this row; only the first row of a tab
                // supplies the prize pool.
                for (byte j = 0; j < info.bAwardCount; ++j)
                {
                    tabInfo.awardList.Add(info.astAwardList[j].iAwardID);
                }

                m_lotteryTabMap.Add(tabName, tabInfo);
            }
            else
            {
                LotteryTabInfo tabInfo = m_lotteryTabMap[tabName];
                LotteryIDCostProps lcp = new LotteryIDCostProps();
                lcp.lotteryID = info.iID;
                lcp.costPropsCount = info.iCosumeCount;
                lcp.haveFirstDoubleLuck = info.bHaveFirstDoubleLuckValue;
                // When two rows share a tab name and draw count, the first one kept wins.
                if (tabInfo.costCountMap.ContainsKey(info.iLotteryCount) == false)
                {
                    tabInfo.costCountMap.Add(info.iLotteryCount, lcp);
                }
            }
        }
        m_lotteryTableLoadFinish = true;
    }

    /// <summary>
    /// Waits for the lottery table and the prefab, then adds one tab per entry, skipping
    /// time-limited tabs that are outside their begin/end window. The first entry enumerated
    /// becomes the current tab whether or not it was shown. The second argument to insertNewTab is
    /// true when the entry is the map's last one.
    /// </summary>
    IEnumerator initTabList()
    {
        while(m_lotteryTableLoadFinish == false)
        {
            yield return null;
        }
        if(m_perfabInstance == null)
        {
            yield break;
        }

        MusicBoxCtrl uiCtrl = m_perfabInstance.GetComponent<MusicBoxCtrl>();
        if(uiCtrl == null)
        {
            yield break;
        }

        int count = 0;
        foreach (KeyValuePair<string, LotteryTabInfo> tab in m_lotteryTabMap)
        {
            if(tab.Value.Character == (byte)ResTable.EResLotteryCharacter.RES_LOTTERY_CHARACTER_TIME_LIMIT)
            {
                if(tab.Value.m_beginTime > GameTime.Now || GameTime.Now > tab.Value.m_endTIme)
                {
                    if (count == 0)
                    {
                        m_currentTabName = tab.Value.tabName;
                    }
                    count++;
                    continue;
                }
            }

            if (count == 0)
            {
                m_currentTabName = tab.Value.tabName;
            }
            uiCtrl.insertNewTab(tab.Value, (count + 1) == m_lotteryTabMap.Count);
            ++count;
        }
        // Starts the control's tab scroll-view refresh after all tabs are inserted.
        StartCoroutine(m_musicBoxCtrl.updateTabScrollViewCO());
    }

    /// <summary>
    /// Sets the two draw buttons to counts 1 and 10 and redraws them. These counts are the keys
    /// lottery() later uses in costCountMap.
    /// </summary>
    private void updateLotteryBotton()
    {
        LotteryButtonCtrl buttonOneCtrl = m_musicBoxCtrl.m_buttonOne.GetComponent<LotteryButtonCtrl>();
        if (buttonOneCtrl)
        {
            buttonOneCtrl.setLotteryCount(1);
            buttonOneCtrl.updateUI();
        }

        LotteryButtonCtrl buttonTenCtrl = m_musicBoxCtrl.m_buttonTen.GetComponent<LotteryButtonCtrl>();
        if (buttonTenCtrl)
        {
            buttonTenCtrl.setLotteryCount(10);
            buttonTenCtrl.updateUI();
        }
    }

    /// <summary>
    /// Waits for the prefab and for the tab's cost item to appear in the shop map, then reads how
    /// many of that item the bag holds. By default it shows the gold/diamond icon, the count and
    /// the diamond tip. Money types 1 and 9 hide those widgets; type 3 shows the card sprite, the
    /// count, the auto-buy tip and a one-card price. The price comes from getCostMoney, which reads
    /// the current tab rather than tabInfo. Any other money type keeps the defaults.
    /// </summary>
    IEnumerator updatePropsIcon(LotteryTabInfo tabInfo)
    {
        while (m_perfabInstance == null)
        {
            yield return null;
        }
        MusicBoxCtrl uiCtrl = m_perfabInstance.GetComponent<MusicBoxCtrl>();
        if (uiCtrl == null)
        {
            yield break;
        }
        while (m_lotteryPropsMap.ContainsKey(tabInfo.costType) == false)
        {
            yield return null;
        }

        CBagSys bagSys = CGameRoot.GetGameSystem<CBagSys>();
        int propsCount = 0;
        if (bagSys != null)
        {
            propsCount = (int)bagSys.PropCount(tabInfo.costType);
        }

        uiCtrl.m_leftBottomPropsIcon_xing.active = false;
        uiCtrl.m_leftBottomPropsIcon_goldandDia.active = true;
        uiCtrl.m_propsCount.active = true;
        uiCtrl.m_diamondPropsTips.active = true;

        ResTable.ResMartProps props = m_lotteryPropsMap[tabInfo.costType];
        if (props.iMoneyType == 1)
        {
            uiCtrl.m_leftBottomPropsIcon_xing.active = false;
            uiCtrl.m_leftBottomPropsIcon_goldandDia.active = false;
            uiCtrl.m_propsCount.active = false;
            uiCtrl.m_buyTokenTips.active = false;
            uiCtrl.m_diamondPropsTips.active = false;
        }
        else if (props.iMoneyType == 3)
        {
            uiCtrl.m_leftBottomPropsIcon_goldandDia.spriteName = "Card02";
            uiCtrl.m_propsCount.text = "星运卡[FFC900]x" + propsCount.ToString() + "[-]";
            uiCtrl.m_buyTokenTips.active = true;
            uiCtrl.m_buyTokenTips.text = "星运卡不足时将自动购买并开启";
            uiCtrl.m_diamondPropsTips.text = "星运卡=" + getCostMoney(1).ToString() + "钻石";
        }
        else if(props.iMoneyType == 9)
        {
            uiCtrl.m_leftBottomPropsIcon_xing.active = false;
            uiCtrl.m_leftBottomPropsIcon_goldandDia.active = false;
            uiCtrl.m_propsCount.active = false;
            uiCtrl.m_buyTokenTips.active = false;
            uiCtrl.m_diamondPropsTips.active = false;
        }
    }

    /// <summary>
    /// Hides the luck bar when the current tab has no luck entry or a maximum of 0 or less.
    /// Otherwise it first shows a "+N" popup for 1.5 seconds when a gain is pending, then zeroes
    /// the gain so it shows only once.
    /// </summary>
    IEnumerator updateLuckValueUI()
    {
        if (m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            yield break;
        }
        LotteryTabInfo tabInfo = m_lotteryTabMap[m_currentTabName];
        if(m_luckValueMap.ContainsKey(tabInfo.limitType) && tabInfo.maxLuckValue > 0)
        {
            LuckChangeInfo changeINfo = m_luckValueMap[tabInfo.limitType];
            if(changeINfo.addValue > 0)
            {
                m_musicBoxCtrl.m_addLuckValueLabel.text = "+" + changeINfo.addValue.ToString();
                m_musicBoxCtrl.m_addLuckValueGO.active = true;

                yield return new WaitForSeconds(1.5f);
                // The control or popup may be gone after the wait, for example if the screen was
                // left, so the coroutine stops instead of touching destroyed objects.
                if(null == m_musicBoxCtrl || m_musicBoxCtrl.m_addLuckValueGO == null)
                {
                    yield break;
                }
                m_musicBoxCtrl.m_addLuckValueGO.active = false;
                changeINfo.addValue = 0;
            }
            float luckValue = m_luckValueMap[tabInfo.limitType].value;

            m_musicBoxCtrl.m_luckValueUI.active = true;
            // Float division keeps the fraction, and the slider is capped at 1. For example, luck
            // 120 with a maximum of 100 gives a slider of 1, the label "100/100" and the full-luck
            // tip and effect.
            float sliderValue = luckValue / tabInfo.maxLuckValue;
            if(sliderValue > 1)
            {
                sliderValue = 1;
            }
            m_musicBoxCtrl.m_luckValueSlider.sliderValue = sliderValue;

            int iLuckValue = luckValue <= tabInfo.maxLuckValue ? (int)luckValue : tabInfo.maxLuckValue;
            m_musicBoxCtrl.m_luckValuePer.text = iLuckValue.ToString() + "/" + tabInfo.maxLuckValue.ToString();
            if(luckValue >= tabInfo.maxLuckValue)
            {
                m_musicBoxCtrl.m_luckValueTips.text = "幸运值已满，下次开启必得大奖哦！";
                m_musicBoxCtrl.m_maxLuckValueEffect.active = true;
            }
            else
            {
                m_musicBoxCtrl.m_luckValueTips.text = "当前开启能增加幸运值，且满时必得稀有物品哦！";
                m_musicBoxCtrl.m_maxLuckValueEffect.active = false;
            }
        }
        else
        {
            m_musicBoxCtrl.m_luckValueUI.active = false;
        }
    }

    /// <summary>
    /// Sends the daily-count request only when the current tab is loaded; the reply handler also
    /// needs the current tab.
    /// </summary>
    private void sendLotteryCountRequest()
    {
        if(m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            return;
        }
        NetRequest_LotteryCount();
    }

    /// <summary>
    /// Returns null for unknown IDs; callers log and skip those entries.
    /// </summary>
    private ResTable.ResLotteryAward getAward(int awardID)
    {
        if(m_lotteryAwardMap.ContainsKey(awardID) == false)
        {
            return null;
        }

        return m_lotteryAwardMap[awardID];
    }

    /// <summary>
    /// Rebuilds the prize view for m_currentTabName. It waits for the prefab, the tab and the award
    /// table, then refreshes the daily counts, cost icon, buttons, limit label and luck bar. Awards
    /// are inserted in reverse list order, and each item's name is its list index. Unknown awards,
    /// failed inserts and items without AwardItemCtrl are skipped, not fatal.
    /// </summary>
    public IEnumerator initAwardList()
    {
        while (m_perfabInstance == null)
        {
            yield return null;
        }
        while (m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            yield return null;
        }
        LotteryTabInfo tabInfo = m_lotteryTabMap[m_currentTabName];

        while (m_lotteryAwardMap.Count == 0)
        {
            yield return null;
        }

        sendLotteryCountRequest();
        m_musicBoxCtrl.clearAwardScrollView();

        StartCoroutine(updatePropsIcon(tabInfo));

        updateLotteryBotton();

        updateLimitInfo();

        StartCoroutine(updateLuckValueUI());

        if (tabInfo.awardList.Count <= 0)
        {
            yield break;
        }
        for (int i = tabInfo.awardList.Count - 1; i >= 0; --i)
        {
            int awardID = tabInfo.awardList[i];
            ResTable.ResLotteryAward award = getAward(awardID);
            if (award == null)
            {
                Debug.Log("[initAwardList] award == null");
                continue;
            }
            GameObject uiGo = m_musicBoxCtrl.insertNewAwardItem();
            if (uiGo == null)
            {
                continue;
            }
            uiGo.name = i.ToString();
            AwardItemCtrl itemCtrl = uiGo.GetComponent<AwardItemCtrl>();
            if (itemCtrl == null)
            {
                continue;
            }

            updateAwardItemUI(itemCtrl, award);
        }
        m_musicBoxCtrl.updateScrollView();
    }

    /// <summary>
    /// Turns the sprite on with the letter matching an S, A, B or C equipment level; any other
    /// grade hides it.
    /// </summary>
    private static void setGrade(UISprite go, int grade)
    {
        go.active = true;
        switch (grade)
        {
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_S:
                go.spriteName = "s";
                break;
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_A:
                go.spriteName = "a";
                break;
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_B:
                go.spriteName = "b";
                break;
            case (int)ResTable.EResEquipLevel.RES_EQUIP_LEVEL_C:
                go.spriteName = "c";
                break;
            default:
                go.active = false;
                break;
        }
    }

    /// <summary>
    /// Styles one prize slot. Level 2 gets the "Precious" badge with a red frame, level 3 gets
    /// "Rare" with a purple frame and effect, and other levels show no badge. The content is then
    /// filled by award type. Avatar, gift and common items pick the male or female item ID from the
    /// player's sex. Nothing happens when PlayerSys is missing.
    /// </summary>
    private void updateAwardItemUI(AwardItemCtrl itemCtrl, ResTable.ResLotteryAward award)
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (playerSys == null)
        {
            return;
        }
        itemCtrl.m_bgSprite.spriteName = "frame_red";
        if (award.bAwardLevel == 2)
        {
            itemCtrl.m_levelSprite.active = true;
            itemCtrl.m_levelSprite.spriteName = "Precious";
            itemCtrl.m_effect.active = false;
            itemCtrl.m_shineSprite.spriteName = "shine_red";
        }
        else if (award.bAwardLevel == 3)
        {
            itemCtrl.m_levelSprite.active = true;
            itemCtrl.m_levelSprite.spriteName = "Rare";
            itemCtrl.m_effect.active = true;
            itemCtrl.m_bgSprite.spriteName = "frame_purple";
            itemCtrl.m_shineSprite.spriteName = "shine_purple";
        }
        else
        {
            itemCtrl.m_levelSprite.active = false;
            itemCtrl.m_effect.active = false;
        }

        // The sprite, texture and grade widgets are hidden first so a reused slot keeps nothing
        // from its previous award; the type-specific update below turns on what it needs.
        itemCtrl.setAwardUnit(award.bAwardUnit, award.iAwardNum);
        itemCtrl.m_awardSprite.active = false;
        itemCtrl.m_awardTex.active = false;
        itemCtrl.m_gradeLevel.active = false;

        if (award.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_LOVE_POINT)
        {
            itemCtrl.updateLovePointAward();
        }
        else if (award.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)
        {
            itemCtrl.updateGoldAward();
        }
        else if (award.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)
        {
            itemCtrl.updateDiamondAward();
        }
        else if (award.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_AVATAR)
        {
            CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            if (recordSys != null)
            {
                int itmeID = 0;
                if (playerSys.self.sex == CommonEnum.Sex.Male)
                {
                    itmeID = award.iMaleAwardID;
                }
                else if (playerSys.self.sex == CommonEnum.Sex.Female)
                {
                    itmeID = award.iFemaleAwardID;
                }

                // A player whose sex is neither male nor female leaves the ID at 0, and the slot
                // then gets no avatar.
                if (itmeID == 0)
                {
                    Debug.Log("[initAwardList] itmeID == 0");
                    return;
                }
                itemCtrl.updateEquipAward(itmeID);
            }
        }
        else if (award.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GIFT || (award.iAwardType == (int)ResTable.EResItemType.RES_ITEM_TYPE_COMMON_ITEM))
        {
            CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            if (recordSys == null)
            {
                return;
            }
            // Unlike the avatar branch, an ID of 0 is still passed on here.
            int tableID = 0;
            if (playerSys.self.sex == CommonEnum.Sex.Male)
            {
                tableID = award.iMaleAwardID;
            }
            else if (playerSys.self.sex == CommonEnum.Sex.Female)
            {
                tableID = award.iFemaleAwardID;
            }
            itemCtrl.updateGiftAndItem(tableID, award.iAwardType);
        }
    }

    /// <summary>
    /// Polls for the award table each frame, then rebuilds the award map, keeping the first row for
    /// each ID.
    /// </summary>
    IEnumerator loadLotteryAward()
    {
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordMgrSys == null)
        {
            yield break;
        }

        RecordTable<ResTable.ResLotteryAward> table = null;

        while (table == null)
        {
            table = recordMgrSys.LoadTable<ResTable.ResLotteryAward>(CRecordMgrSys.cIdxLotteryAward);
            yield return null;
        }

        m_lotteryAwardMap.Clear();
        for (int i = 0; i < table.Count; ++i)
        {
            ResTable.ResLotteryAward dd = table.GetRecord(i);
            if (m_lotteryAwardMap.ContainsKey(dd.iID) == false)
            {
                m_lotteryAwardMap.Add(dd.iID, dd);
            }
        }
    }
    #endregion load table

    /// <summary>
    /// Price in money for a number of the current tab's cost items. It is the unit price times the
    /// count, scaled by iDiscount percent while GameTime.Now is inside the discount window, using
    /// integer division. For example, unit 20 for 10 items is 200, and an 80 discount gives 160. It
    /// returns 0 when the tab or shop row is missing.
    /// </summary>
    public int getCostMoney(int lotteryCount)
    {
        int costMoney = 0;
        LotteryTabInfo tabInfo = getCurrentTabInfo();
        if (tabInfo == null)
        {
            return costMoney;
        }
        if (m_lotteryPropsMap.ContainsKey(tabInfo.costType) == false)
        {
            return costMoney;
        }

        ResTable.ResMartProps propsInfo = m_lotteryPropsMap[tabInfo.costType];
        costMoney = (int)(propsInfo.iMoneyCount * lotteryCount);
        if(propsInfo.tDiscountBegin != 0 && propsInfo.tDiscountEnd != 0)
        {
            DateTime beginTime = tdrDateToDateTime(propsInfo.tDiscountBegin);
            DateTime endTime = tdrDateToDateTime(propsInfo.tDiscountEnd);

            if(GameTime.Now >= beginTime && GameTime.Now <= endTime)
            {
                costMoney = (costMoney * (int)propsInfo.iDiscount) / 100;
            }
        }
        return costMoney;
    }

    /// <summary>
    /// Returns true when the tab's limit type has no daily-limit row or a limit of 0. Otherwise the
    /// remaining draws must cover the request. For example, limit 20 with 15 used allows a 5-draw
    /// but not a 10-draw.
    /// </summary>
    private bool checkLotteryCountLimit(int lotteryCount)
    {
        if (m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            Debug.Log("[MusicBoxSys] m_lotteryTabMap.ContainsKey(m_currentTabName) == false");
            return false;
        }
        LotteryTabInfo tabInfo = m_lotteryTabMap[m_currentTabName];

        int limitCount = 0;
        if (m_lotteryLimitMap.ContainsKey(tabInfo.limitType))
        {
            limitCount = m_lotteryLimitMap[tabInfo.limitType].iLimitLotteryCount;
        }

        if(limitCount == 0)
        {
            return true;
        }

        int remainCount = limitCount - tabInfo.tabLotteryCount;
        return remainCount >= lotteryCount;
    }

    /// <summary>
    /// Handles a draw button press. It checks the tab and the daily limit, finds the cost entry for
    /// the draw count, and compares owned items with the required count. With enough items it sends
    /// the draw at once. With too few it prices the shortfall and either offers to top up money or
    /// buys the missing items; the draw is sent once that purchase succeeds.
    /// </summary>
    public void lottery(int lotteryCount)
    {
        // Stored before any check, so the award tweens use this count even if this call returns
        // early.
        m_lotteryCount = lotteryCount;
        m_showAwardState = false;
        if (m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            Debug.Log("[MusicBoxSys] m_lotteryTabMap.ContainsKey(m_currentTabName) == false");
            return;
        }

        if (checkLotteryCountLimit(lotteryCount) == false)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "本日剩余开启次数不足，请明天再来吧！", null);
            return;
        }

        LotteryTabInfo tabInfo = m_lotteryTabMap[m_currentTabName];
        if (tabInfo.costCountMap.ContainsKey(lotteryCount) == false)
        {
            Debug.Log("[MusicBoxSys] tabInfo.costCountMap.ContainsKey(lotteryCount) == false");
            return;
        }
        int costPropsCount = tabInfo.costCountMap[lotteryCount].costPropsCount;

        if (m_lotteryPropsMap.ContainsKey(tabInfo.costType) == false)
        {
            Debug.Log("[MusicBoxSys] m_lotteryPropsMap.ContainsKey(tabInfo.costType) == false");
            return;
        }

        ResTable.ResMartProps propsInfo = m_lotteryPropsMap[tabInfo.costType];
        int havePropsCount = 0;

        #region get havePropsCount
        CBagSys bagSys = CGameRoot.GetGameSystem<CBagSys>();
        if (bagSys != null)
        {
            havePropsCount = (int)bagSys.PropCount(tabInfo.costType);
        }
        #endregion get havePropsCount

        if (tabInfo.costCountMap.ContainsKey(lotteryCount) == false)
        {
            Debug.Log("[MusicBoxSys] tabInfo.costCountMap.ContainsKey(lotteryCount) == false");
            return;
        }
        // Must be set before either path, because the purchase reply calls sendLotteryRequest,
        // which sends this ID.
        m_currentLotteryID = tabInfo.costCountMap[lotteryCount].lotteryID;

        if (havePropsCount < costPropsCount)
        {
            PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
            if (playerSys != null)
            {
                int haveToken = 0;
                // Money type 9 is compared against lovePoint; any other type leaves haveToken at
                // 0, so any positive shortfall goes to the top-up prompt.
                if (propsInfo.iMoneyType == (byte)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)
                {
                    haveToken = (int)playerSys.self.gold;
                }
                else if (propsInfo.iMoneyType == (byte)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)
                {
                    haveToken = (int)playerSys.self.diamond;
                }
                else if (propsInfo.iMoneyType == 9)
                {
                    haveToken = (int)playerSys.self.lovePoint;
                }
                // Only the shortfall is priced, with the same discount rule as getCostMoney. For
                // example, needing 10 items while owning 4 at unit price 20 costs 120, or 96 under
                // an 80 discount.
                int needMoney = (costPropsCount - havePropsCount) * (int)propsInfo.iMoneyCount;
                if(propsInfo.tDiscountBegin != 0 && propsInfo.tDiscountEnd != 0)
                {
                    DateTime beginTime = tdrDateToDateTime(propsInfo.tDiscountBegin);
                    DateTime endTime = tdrDateToDateTime(propsInfo.tDiscountEnd);

                    if(GameTime.Now >= beginTime && GameTime.Now <= endTime)
                    {
                        needMoney = (needMoney * (int)propsInfo.iDiscount) / 100;
                    }
                }

                if (needMoney > haveToken)
                {
                    popBuyGoldOrDiamondMessageBox(propsInfo.iMoneyType);
                }
                else
                {
                    popBuyPropsMessageBox((int)propsInfo.iMoneyType, (int)propsInfo.iSaleID, havePropsCount, costPropsCount - havePropsCount);
                }
            }
        }
        else
        {
            // Clears any "bought N cards" tip from a previous purchase, since this draw spends
            // owned items only.
            m_musicBoxCtrl.m_buyPropTips.text = string.Empty;
            sendLotteryRequest();
        }
    }

    #region NetRequest_BuyLotteryProps
    /// <summary>
    /// Sends a shop purchase through the reconnect system's guaranteed send, naming the reply
    /// message and the callback that will handle it.
    /// </summary>
    public void NetRequest_BuyLotteryProps(int propsID, int count)
    {
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_MART_BUY_PROPS);
        reqBody.stMartBuyProps.iMartSaleID = propsID;
        reqBody.stMartBuyProps.iPropsCount = count;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_MART_BUY_PROPS
                                      , reqBody
                                      , csprotoMacros.CS_RES_MART_BUY_PROPS
                                      , NetResponse_BuyLotteryProps);
    }

    /// <summary>
    /// Ignores replies that arrive after the game state has moved away from MusicBox. A false
    /// return from RemindNetResult is treated as success and leads straight to the draw request.
    /// Any other result puts the control back in the item-list stage so the screen becomes usable
    /// again.
    /// </summary>
    public void NetResponse_BuyLotteryProps(bool seccuss, CNetSysEvent netEvt)
    {
        if(CGameRoot.CurState != EStateType.MusicBox)
        {
            return;
        }

        if(seccuss == false)
        {
            Debug.Log("[MusicBoxSys] NetResponse_BuyLotteryProps return false");
            return;
        }

        int nResult = netEvt.mMsg.stBody.stMartBuyProps.iResult;
        if (!CGameSystem.RemindNetResult(nResult))
        {
            sendLotteryRequest();
        }
        else
        {
            m_musicBoxCtrl.m_awardStage = MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST;
        }
    }
    #endregion NetRequest_BuyLotteryProps
    #region NetRequest_Lottery
    /// <summary>
    /// Moves the control to the prepare stage before sending, so luck pushes arriving meanwhile are
    /// queued rather than animated.
    /// </summary>
    private void sendLotteryRequest()
    {
        m_musicBoxCtrl.m_awardStage = MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_PREPARE_LOTTERY;
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_LOTTERY);
        reqBody.stLottery.iLotteryResID = m_currentLotteryID;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_LOTTERY
                                      , reqBody
                                      , csprotoMacros.CS_RES_LOTTERY
                                      , NetResponse_Lottery);
    }

    /// <summary>
    /// On a successful result it copies the first bAwardCount award IDs, starts the award show,
    /// refreshes the cost icon for the new bag count and asks for fresh daily counts. A failed
    /// result puts the control back in the item-list stage.
    /// </summary>
    public void NetResponse_Lottery(bool seccuss, CNetSysEvent netEvt)
    {
        if (seccuss == false)
        {
            Debug.Log("[MusicBoxSys] NetResponse_Lottery return false");
            return;
        }

        if(netEvt.mMsg.stBody.stLottery == null)
        {
            return;
        }

        int nResult = netEvt.mMsg.stBody.stLottery.iResult;
        if (!CGameSystem.RemindNetResult(nResult))
        {
            List<int> awardIDList = new List<int>();
            for (int i = 0; i < netEvt.mMsg.stBody.stLottery.bAwardCount; ++i)
            {
                awardIDList.Add(netEvt.mMsg.stBody.stLottery.AwardList[i]);
            }
            StartCoroutine(showAward(awardIDList));

            if (m_lotteryTabMap.ContainsKey(m_currentTabName))
            {
                StartCoroutine(updatePropsIcon(m_lotteryTabMap[m_currentTabName]));
            }

            NetRequest_LotteryCount();

        }
        else
        {
            m_musicBoxCtrl.m_awardStage = MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST;
        }
    }

    #endregion NetRequest_Lottery

    /// <summary>
    /// Zeroes every tab's daily count before a reply re-sums them, so counts do not add up across
    /// replies.
    /// </summary>
    void clearLotteryLimitCount()
    {
        foreach(KeyValuePair<string/*tabName*/, LotteryTabInfo> tabInfo in m_lotteryTabMap)
        {
            tabInfo.Value.tabLotteryCount = 0;
        }
    }

    /// <summary>
    /// Asks the server for today's per-lottery draw counts. NetResponse_LotteryCount rebuilds tab
    /// counts and first-draw badges from the reply.
    /// </summary>
    public void NetRequest_LotteryCount()
    {
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_GET_DAILYLOTTERY);
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_GET_DAILYLOTTERY
                                      , reqBody
                                      , csprotoMacros.CS_RES_GET_DAILYLOTTERY
                                      , NetResponse_LotteryCount);
    }

    /// <summary>
    /// Adds one server entry's count to the tab registered for its limit type. Several entries with
    /// the same limit type add up on that tab. Unknown types are logged and dropped.
    /// </summary>
    void updayeTabLotteryLimitCount(CSDailyLottery lotteryCount)
    {
        if(m_limitTypeTabNameMap.ContainsKey(lotteryCount.wLotteryLimitType) == false)
        {
            Debug.Log("[updayeTabLotteryLimitCount] m_limitTypeTabNameMap.ContainsKey(lotteryCount.wLotteryLimitType) == false");
            return;
        }
        string tabName = m_limitTypeTabNameMap[lotteryCount.wLotteryLimitType];

        if(m_lotteryTabMap.ContainsKey(tabName) == false)
        {
            Debug.Log("[updayeTabLotteryLimitCount]m_lotteryTabMap.ContainsKey(tabName) == false");
            return;
        }

        LotteryTabInfo tabInfo = m_lotteryTabMap[tabName];
        tabInfo.tabLotteryCount += lotteryCount.iLotteryCount;
    }

    /// <summary>
    /// Sets the first-double-luck badge and button effect for each draw count from the row flag
    /// alone. Count 1 drives the single-draw widgets and any other count drives the ten-draw
    /// widgets.
    /// </summary>
    private void setDoubleEfectDefalut(LotteryTabInfo lotteryInfo)
    {
        foreach (KeyValuePair<int/*lotteryCount*/, LotteryIDCostProps> pair in lotteryInfo.costCountMap)
        {
            if (pair.Value.haveFirstDoubleLuck != 0)
            {
                if(pair.Key == 1)
                {
                    m_musicBoxCtrl.m_oneLotteryLuckSprite.active = true;
                    m_musicBoxCtrl.m_buttonOneEff.active = true;
                }
                else
                {
                    m_musicBoxCtrl.m_tenLotteryLuckSprite.active = true;
                    m_musicBoxCtrl.m_buttonTenEff.active = true;
                }
                
            }
            else
            {
                if (pair.Key == 1)
                {
                    m_musicBoxCtrl.m_oneLotteryLuckSprite.active = false;
                    m_musicBoxCtrl.m_buttonOneEff.active = false;
                }
                else
                {
                    m_musicBoxCtrl.m_tenLotteryLuckSprite.active = false;
                    m_musicBoxCtrl.m_buttonTenEff.active = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds all tab counts from the reply and resets the badges to their row flags. For each
    /// entry whose lottery ID matches one of the current tab's cost entries, the badge stays on
    /// only when the draw count is 0 and the flag is set; otherwise it is turned off. Finally the
    /// limit label is redrawn.
    /// </summary>
    public void NetResponse_LotteryCount(bool seccuss, CNetSysEvent netEvt)
    {
        if(seccuss == false)
        {
            Debug.Log("[MusicBoxSys] NetResponse_LotteryCount return false");
            return;
        }

        if(netEvt.mMsg.stBody.stGetDailyLottery == null)
        {
            return;
        }
        if(m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            return;
        }
        clearLotteryLimitCount();
        LotteryTabInfo tabInfo = m_lotteryTabMap[m_currentTabName];

        int count = netEvt.mMsg.stBody.stGetDailyLottery.bCount;
        setDoubleEfectDefalut(tabInfo);
        for (int i = 0; i < count; ++i)
        {
            CSDailyLottery lotteryCount = netEvt.mMsg.stBody.stGetDailyLottery.astDailyLotteryList[i];
            updayeTabLotteryLimitCount(lotteryCount);
            foreach (KeyValuePair<int/*lotteryCount*/, LotteryIDCostProps> pair in tabInfo.costCountMap)
            {
                if (pair.Value.lotteryID == lotteryCount.iLotteryResID)
                {
                    if (lotteryCount.iLotteryCount == 0 && pair.Value.haveFirstDoubleLuck != 0)
                    {
                        if (pair.Key == 1)
                        {
                            m_musicBoxCtrl.m_oneLotteryLuckSprite.active = true;
                            m_musicBoxCtrl.m_buttonOneEff.active = true;
                        }
                        else
                        {
                            m_musicBoxCtrl.m_tenLotteryLuckSprite.active = true;
                            m_musicBoxCtrl.m_buttonTenEff.active = true;
                        }
                        continue;
                    }

                    if (pair.Key == 1)
                    {
                        m_musicBoxCtrl.m_oneLotteryLuckSprite.active = false;
                        m_musicBoxCtrl.m_buttonOneEff.active = false;
                    }
                    else
                    {
                        m_musicBoxCtrl.m_tenLotteryLuckSprite.active = false;
                        m_musicBoxCtrl.m_buttonTenEff.active = false;
                    }
                }
            }
        }

        updateLimitInfo();
    }

    /// <summary>
    /// Hand-off flags between the effect coroutines and SysUpdate. The stay flag is set only by a
    /// click; the effect flag is set by a click or at the end of the bomb timer.
    /// </summary>
    private bool m_preEffectFinish = false;
    private bool m_preStayEffectFinish = false;
    /// <summary>
    /// Shows the award panel and plays the stay effect, then waits for a click before switching to
    /// the bomb effect.
    /// </summary>
    IEnumerator playPreStayEffect()
    {
        m_musicBoxCtrl.m_awardShowPanel.active = true;
        m_musicBoxCtrl.playStayEffect();

        m_musicBoxCtrl.setAwardStage(MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_PLAY_STAY_EFFECT);
        while (m_preStayEffectFinish == false)
        {
            yield return null;
        }
        m_musicBoxCtrl.stopStayEffect();
        StartCoroutine(playPreBombEffect());

    }

    /// <summary>
    /// Plays the bomb effect and then marks the lead-in finished after two seconds; a click in
    /// SysUpdate can finish it sooner.
    /// </summary>
    IEnumerator playPreBombEffect()
    {
        m_musicBoxCtrl.playBombEffect();
        m_musicBoxCtrl.setAwardStage(MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_PLAY_BOMB_EFFECT);
        yield return new WaitForSeconds(2.0f);
        m_preEffectFinish = true;
    }

    /// <summary>
    /// Requests fresh counts, resets both flags and runs the stay-then-bomb lead-in, waiting until
    /// the effect flag is set. It then fills the one-award or ten-award layout; a list of any other
    /// size fills neither layout. The award tween then plays for m_lotteryCount.
    /// </summary>
    IEnumerator showAward(List<int> awardIDList)
    {
        if (m_perfabInstance == null)
        {
            yield break;
        }
        #region init lottery count
        sendLotteryCountRequest();
        #endregion init lottery count
        m_preEffectFinish = false;
        m_preStayEffectFinish = false;
        m_showAwardState = true;

        StartCoroutine(playPreStayEffect());
        while (m_preEffectFinish == false)
        {
            yield return null;
        }
        m_musicBoxCtrl.stopBombEffect();
        m_musicBoxCtrl.stopStayEffect();

        #region UI
        if (awardIDList.Count == 1)
        {
            m_musicBoxCtrl.m_awardOneGO.active = true;
            updateAwardItem(0, awardIDList, m_musicBoxCtrl,m_musicBoxCtrl.m_awardOneGO);
        }
        else if (awardIDList.Count == 10)
        {
            m_musicBoxCtrl.m_awardTenGO.active = true;
            for (int i = 0; i < awardIDList.Count; ++i)
            {
                updateAwardItem(i, awardIDList, m_musicBoxCtrl, m_musicBoxCtrl.m_awardTenGO);
            }
        }
        m_musicBoxCtrl.playAwardTween(0, m_lotteryCount, true);
        #endregion UI
    }

    /// <summary>
    /// Fills the slot named "Award" plus the one-based index, so index 0 goes to "Award1" and index
    /// 9 to "Award10". An unknown award or a missing slot is logged and skipped.
    /// </summary>
    private void updateAwardItem(int awardIndex, List<int> awardIDList, MusicBoxCtrl uiCtrl, GameObject awardListUI)
    {
        int curAwardID = awardIDList[awardIndex];
        ResTable.ResLotteryAward award = getAward(curAwardID);
        if (award == null)
        {
            Debug.Log("[updateAwardItem]award == null");
            return;
        }
        AwardItemCtrl itemCtrl = PrefabHelper.Find<AwardItemCtrl>(awardListUI, "Award" + (awardIndex + 1).ToString());
        if(itemCtrl == null)
        {
            Debug.Log("[updateAwardItem] itemCtrl == null");
            return;
        }
        updateAwardItemUI(itemCtrl, award);
    }

    /// <summary>
    /// Money type remembered for the top-up box callback, which receives only the button pressed.
    /// </summary>
    private int m_buTokenType = 0;

    /// <summary>
    /// Type 9 shows its own box with no callback. Types 1 and 3 show a box whose confirm button
    /// opens the matching top-up screen. Any other type uses the placeholder text, and its callback
    /// then matches no top-up branch.
    /// </summary>
    private void popBuyGoldOrDiamondMessageBox(int moneyType)
    {
        string moneyDes = "未知";
        m_buTokenType = moneyType;
        if (moneyType == 1)
        {
            moneyDes = "金币";
        }
        else if (moneyType == 3)
        {
            moneyDes = "钻石";
        }
        else if (moneyType == 9)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "爱心积分不足", "确定", "取消", null);
            return;
        }
        CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "你的" + moneyDes + "不足，是否购买?", "前往购买", "取消", popGoldAndDiamondBuyUI);
    }

    public LotteryTabInfo getCurrentTabInfo()
    {
        if (m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            return null;
        }
        return m_lotteryTabMap[m_currentTabName];
    }

    /// <summary>
    /// Returns the shop row for the tab's cost item, or null when the tab or row is missing.
    /// </summary>
    private ResTable.ResMartProps getCurrentMartPropsInfo(LotteryTabInfo tabInfo)
    {
        if (tabInfo == null)
        {
            return null;
        }
        if (m_lotteryPropsMap.ContainsKey(tabInfo.costType) == false)
        {
            return null;
        }
        return m_lotteryPropsMap[tabInfo.costType];
    }

    /// <summary>
    /// Builds the "spent X, bought N" line, where X is the count times the undiscounted unit price.
    /// For example, 3 items at 20 gives 60. The line is cleared for types 1 and 9, so only type 3
    /// keeps it.
    /// </summary>
    private void setBuyPropsTips(int moneyType, int buyPropsCount, int propsRate)
    {
        string propsDes = "未知";
        string moneyDes = "未知";
        if (moneyType == 1)
        {
            propsDes = "灵运卡!";
            moneyDes = "金币";
        }
        else if (moneyType == 3)
        {
            propsDes = "星运卡!";
            moneyDes = "钻石";
        }
        m_musicBoxCtrl.m_buyPropTips.text = "已使用" + (buyPropsCount * propsRate).ToString() + moneyDes + "购买了" + buyPropsCount.ToString() + "张" + propsDes;
        if (moneyType == 1 || moneyType == 9)
        {
            m_musicBoxCtrl.m_buyPropTips.text = string.Empty; 
        }
    }

    int m_buyPropsID = 0;
    int m_buyPropsCount = 0;
    /// <summary>
    /// Stores the sale ID and count for sendBuyPropsMessage, writes the purchase tip and sends the
    /// purchase at once. The tip uses the row's undiscounted price.
    /// </summary>
    private void popBuyPropsMessageBox(int moneyType, int saleID, int havePropsCount, int buyPropsCount)
    {
        m_buyPropsID = saleID;
        m_buyPropsCount = buyPropsCount;

        LotteryTabInfo tabInfo = getCurrentTabInfo();
        if (tabInfo == null)
        {
            return;
        }
        ResTable.ResMartProps propsInfo = getCurrentMartPropsInfo(tabInfo);
        setBuyPropsTips(moneyType, buyPropsCount, (int)propsInfo.iMoneyCount);
        sendBuyPropsMessage();
    }

    public void sendBuyPropsMessage()
    {
        NetRequest_BuyLotteryProps(m_buyPropsID, m_buyPropsCount);
    }

    /// <summary>
    /// Acts only on the Yes button and opens the gold or diamond top-up screen according to the
    /// type stored by popBuyGoldOrDiamondMessageBox.
    /// </summary>
    private void popGoldAndDiamondBuyUI(EMsgBoxBtnType btnType, bool hideByCode)
    {
        if (btnType != EMsgBoxBtnType.Yes)
        {
            return;
        }
        BuyTokenSys buySys = CGameRoot.GetGameSystem<BuyTokenSys>();
        if (buySys == null)
        {
            return;
        }
        if (m_buTokenType == 1)
        {
            buySys.Show(ETokenType.BuyGold);
        }
        else if (m_buTokenType == 3)
        {
            buySys.Show(ETokenType.BuyDiamond);
        }
        else if (m_buTokenType == 9)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "爱心积分不足", "确定", "取消", null);
        }
    }


    /// <summary>
    /// A primary click advances the award sequence by stage. During the award display it plays the
    /// closing tween. During the bomb effect it stops the effect and ends the lead-in early. During
    /// the stay effect it releases playPreStayEffect into the bomb stage.
    /// </summary>
    public override void SysUpdate()
    {
        if (Input.GetMouseButtonDown(m_mouseKey))
        {
            if (m_musicBoxCtrl.getAwardStage() == MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_SHOW_AWARD)
            {
                MusicBoxCtrl ctrl = m_perfabInstance.GetComponent<MusicBoxCtrl>();
                if(ctrl)
                {
                    ctrl.playFinishShowAwardTween(m_lotteryCount);
                }
            }
            else if (m_musicBoxCtrl.getAwardStage() == MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_PLAY_BOMB_EFFECT)
            {
                m_musicBoxCtrl.stopBombEffect();
                m_preEffectFinish = true;
            }
            else if(m_musicBoxCtrl.getAwardStage() == MusicBoxCtrl.SHOW_AWARD_STAGE.SAS_PLAY_STAY_EFFECT)
            {
                m_preStayEffectFinish = true;
            }
        }
    }

    /// <summary>
    /// Clears the award-show state and hides the award panel and both layouts, so the next draw
    /// starts from a hidden panel.
    /// </summary>
    public void realShowAwardFinish()
    {
        m_showAwardState = false;
        if (m_perfabInstance == null)
        {
            return;
        }
        MusicBoxCtrl ctrl = m_perfabInstance.GetComponent<MusicBoxCtrl>();
        if(ctrl)
        {
            ctrl.m_awardShowPanel.active = false;
            ctrl.m_awardTenGO.active = false;
            ctrl.m_awardOneGO.active = false;
        }
    }

    /// <summary>
    /// A time-limited tab shows the remaining days and hours until its end time. For example, 2
    /// days and 5 hours left gives "2天5小时". Other tabs with a daily limit show the limit minus
    /// today's draws, floored at 0. Tabs with neither hide the limit widget.
    /// </summary>
    private void updateLimitInfo()
    {
        if (m_lotteryTabMap.ContainsKey(m_currentTabName) == false)
        {
            return;
        }
        
        LotteryTabInfo tabInfo = m_lotteryTabMap[m_currentTabName];
        int limitCount = 0;
        if (m_lotteryLimitMap.ContainsKey(tabInfo.limitType))
        {
            limitCount = m_lotteryLimitMap[tabInfo.limitType].iLimitLotteryCount;
        }
        if(tabInfo.Character == (byte)ResTable.EResLotteryCharacter.RES_LOTTERY_CHARACTER_TIME_LIMIT)
        {
            m_musicBoxCtrl.m_limitDes.text = "剩余时间";
            m_musicBoxCtrl.m_limitTimeUI.active = true;
            TimeSpan ts = tabInfo.m_endTIme - GameTime.Now;
            m_musicBoxCtrl.m_limitValueLabel.text = ts.Days.ToString() + "天" + ts.Hours.ToString() + "小时";
        }
        else if(limitCount != 0)
        {
                
            m_musicBoxCtrl.m_limitDes.text = "今日剩余次数";
            m_musicBoxCtrl.m_limitTimeUI.active = true;
            int remainCount = limitCount - tabInfo.tabLotteryCount;
            if (remainCount < 0)
            {
                Debug.Log("[updateLimitInfo]remainCount < 0");
                remainCount = 0;
            }
            m_musicBoxCtrl.m_limitValueLabel.text = remainCount.ToString();
        }
        else
        {
            m_musicBoxCtrl.m_limitTimeUI.active = false;
        }
    }

    /// <summary>
    /// Switches the current tab on the MusicBoxSys instance registered with CGameRoot and rebuilds
    /// its prize view with initAwardList.
    /// </summary>
    public void ShowTabByName(string tabName)
    {
        MusicBoxSys musicboxSys = CGameRoot.GetGameSystem<MusicBoxSys>();
        if (musicboxSys == null)
        {
            return;
        }
        musicboxSys.m_currentTabName = tabName;
        StartCoroutine(musicboxSys.initAwardList());
     }
}
