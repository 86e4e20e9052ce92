/*
 * Lists who sent one particular luxury gift. Start reads the static gift id, name and texture,
 * asks NewPersonalInfoSys for that gift's sender list and adds one SingleLuxuryElement row per
 * sender to the grid. The inner return goes back to the luxury list, and the outer return leaves
 * through onReturn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SingleLuxuryCtrl : CBaseUICtrl
{
    public UIEventListener m_internalReturnEL;
    public UIButton m_exteriorReturn;
    public UILabel m_luxuryName;
    /// <summary>
    /// These are static so a caller can set them before this page exists. They are read once in
    /// Start and initScrollView, so later changes do not reach an instance that has already
    /// started.
    /// </summary>
    public static uint s_giftID;
    public static Texture s_luxuryTex;
    public static string s_luxuryName = string.Empty;

    public GameObject m_luxuryGrid;
    public UIScrollView m_lxuuryScrollView;
    public GameObject m_luxuryGridPrefab;
    public GameObject m_noLuxuryTips;

    void Start()
    {
        m_internalReturnEL.onClick = internalReturnClick;
        EventDelegate.Set(m_exteriorReturn.onClick, exteriorReturnClick);
        m_luxuryName.text = SingleLuxuryCtrl.s_luxuryName;
        initScrollView();
    }

    void Update()
    {

    }

    void initScrollView()
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        // A missing system or a null sender list leaves the grid empty and the no-gift tip
        // untouched.
        if (sys == null)
        {
            return;
        }
        List<csproto.CSGiftListInfo> senderList = sys.getGiftSenderList(s_giftID);
        if (senderList == null)
        {
            return;
        }

        CPlayerInfoSys player = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (player == null)
        {
            return;
        }

        bool isSelf = player.IsSelf();
        // The tip shows only when the list is empty.
        if (senderList.Count == 0) {
            m_noLuxuryTips.active = true;
        }
        else {
            m_noLuxuryTips.active = false;
        }
        foreach (csproto.CSGiftListInfo info in senderList)
        {
            GameObject go = NGUITools.AddChild(m_luxuryGrid, m_luxuryGridPrefab);
            SingleLuxuryElement element = go.GetComponent<SingleLuxuryElement>();
            if ((bool)element)
            {
                // The row's name and head are filled from the giver's PlayerSys record.
                PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo
                    , CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(info.ullGiverGID)
                     , element.m_sendGiftPlayerName, element.m_sendGiftPlayerHeadIcon, element.m_head_small.GetComponent<HeadCtrl>());
                // The count gets a unit suffix, so a dwGiftNum of 3 becomes "3个".
                element.m_giftCount.text = info.dwGiftNum.ToString() + "个";
                element.m_luxuryName.text = s_luxuryName;
                element.m_myLabel.active = isSelf;
                element.m_otherLabel.active = !isSelf;
                element.setPlayerID(info.ullGiverGID);
                if (s_luxuryTex != null)
                {
                    element.m_luxuryIcon.mainTexture = s_luxuryTex;
                }
                // dwTime is converted from server to local time and shown as a date only, so two
                // gifts on the same day show the same text.
                DateTime dataTime = CUtility.ServerTimeToLocalTime(info.dwTime);
                element.m_time.text = dataTime.ToString("yyyy-MM-dd");
            }
        }
        // Reposition runs once, after every row has been added, so the grid lays out all rows
        // together.
        m_luxuryGrid.GetComponent<UIGrid>().Reposition();
    }

    void internalReturnClick(GameObject go)
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (sys != null)
        {
            sys.interalShowPage(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_LUXURY, false);
        }
    }

    void exteriorReturnClick()
    {
        NewPersonalInfoSys sys = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
        if (sys != null)
        {
            sys.onReturn();
        }
    }
}
