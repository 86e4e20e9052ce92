/*
 * Shows a player's personal info page for the player id passed to LoadPrefab. It instantiates a UI
 * prefab, fills it from the cached Player, and sends home page and gift rank requests whose
 * responses update the cached data and the page. mLastId, set first in LoadPrefab, picks the
 * player for initPersonalInfo and updatePersonalInfoPage. CPlayerInfoSys.CurPlayer supplies level,
 * experience and introduction. LeavePrefab removes the page and shows the waiting room UI again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using csproto;

public class CPersonalInfoSys : CGameSystem
{
    const string cUIPerfabPath = "UI/WaitingRoom/PersonalInfo";

	public override SEventData[] GetEventMap()
	{
		return new SEventData[0];
	}

    public PersonInfoCommonCtrl mUICtrl = null;
    public GameObject m_prefabIntance;
    /// <summary>
    /// Per-level records loaded from the record table each time the page opens.
    /// </summary>
    private List<ResTable.ResLevelExp> m_levelExpList = new List<ResTable.ResLevelExp>();
    private List<csproto.CSGiftValueRankData> m_fansList = new  List<csproto.CSGiftValueRankData>();

    #region arev
    public void LoadPrefab(ulong uid)
    {
        mLastId = uid;
        // m_prefabIntance holds the loaded prefab asset; the live page is the instantiated copy
        // behind mUICtrl.
        m_prefabIntance = Resources.Load(cUIPerfabPath) as GameObject;
        GameObject UIInstance = GameObject.Instantiate(m_prefabIntance) as GameObject;
        mUICtrl = UIInstance.GetComponent<PersonInfoCommonCtrl>();
        // Passing true also finds HeadCtrl components on inactive children, so every head on the
        // page has m_bJumpToInfo cleared.
        HeadCtrl[] headCtrlList = UIInstance.GetComponentsInChildren<HeadCtrl>(true);
        for(int i =0; i< headCtrlList.Length;i++)
        {
            if(headCtrlList[i] != null)
            {
                headCtrlList[i].m_bJumpToInfo = false;
            }
        }
        // initPersonalInfo runs before loadLevelExpRes, so its first experience update sees the
        // list as it stood from an earlier opening. On the first opening the list is empty,
        // getExperience returns 0, and the slider is left unchanged.
        initPersonalInfo();
        loadLevelExpRes();
        EventDelegate.Add(mUICtrl.m_Return.onClick, ReturnOnClick);
        NetRequest_Person(uid);
    }

    /// <summary>
    /// Undoes LoadPrefab: shows the waiting room UI, detaches the return handler, removes the
    /// avatar, and destroys the page.
    /// </summary>
    public void LeavePrefab()
    {
        CRoomWaitingSys scene = CGameRoot.GetGameSystem<CRoomWaitingSys>();
        scene.SetUIActive(true);
        EventDelegate.Remove(mUICtrl.m_Return.onClick, ReturnOnClick);

		CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
		if (playerInfoSys)
		{
			playerInfoSys.destoryAvatar();
		}

        if(mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            GameObject.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // Asks Unity to free assets that nothing references any more after the page is destroyed.
        Resources.UnloadUnusedAssets();
    }

    public void ReturnOnClick()
    {
        LeavePrefab();
    }
    #endregion
    #region 请求网络
    public void NetRequest_Person(UInt64 uId)
    {
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_HOME_PAGE);
        reqBody.stHomepage.ullPlayerGID = uId;
        // Sent as a guaranteed message; NetResponse_Person receives the matching home page
        // response.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_HOME_PAGE, reqBody, 
            csprotoMacros.CS_RES_HOME_PAGE, NetResponse_Person);
    }

    /// <summary>
    /// On failure nothing changes. On success the fields go into the cached Player for the returned
    /// id, if that player is cached, and then the page is refreshed for mLastId.
    /// </summary>
    private void NetResponse_Person(bool seccuss, CNetSysEvent netEvt)
    {
        if (!seccuss)
        {
            return;
        }
        CSMsgResponse resMsg = netEvt.mMsg;
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(resMsg.stBody.stHomepage.ullPlayerGID);
        if (player != null)
        {
            player.charm = (TssSdtInt)(int)resMsg.stBody.stHomepage.dwCharmValue;
            player.dwFollowersNum = resMsg.stBody.stHomepage.dwFollowersNum;
            player.dwFollowingNum = resMsg.stBody.stHomepage.dwFollowingNum;
            player.dwWealthLevel = resMsg.stBody.stHomepage.dwWealthLevel;
            player.dwSingerLevel = resMsg.stBody.stHomepage.dwSingerLevel;
            player.VIP = resMsg.stBody.stHomepage.wVipLevel; 
            player.wCurrWeekFloorID = resMsg.stBody.stHomepage.wCurrWeekFloorID;
            player.wLeadingSongNumLimit = resMsg.stBody.stHomepage.wLeadingSongNumLimit;
            player.wUploadSongNumLimit = resMsg.stBody.stHomepage.wUploadSongNumLimit;
            player.curExp = (TssSdtInt)resMsg.stBody.stHomepage.iCurExp;
            player.selfIntroduction = CUtility.TdrBytesToString(resMsg.stBody.stHomepage.szSelfIntroduction);

            player.SelfSongList.Clear();
            // Only the first wUploadSongNum entries count, and any with a zero song id are
            // skipped.
            for (int i = 0; i < resMsg.stBody.stHomepage.wUploadSongNum; i++)
            {
                if (resMsg.stBody.stHomepage.astUploadSongList[i].ullSongGID != 0)
                {
                    player.SelfSongList.Add(resMsg.stBody.stHomepage.astUploadSongList[i]);
                }
            }
        }
        updatePersonalInfoPage();
    }

    /// <summary>
    /// Both the player for mLastId and the UI must exist. Follower and VIP data come from that
    /// player; experience and introduction come from CPlayerInfoSys.CurPlayer.
    /// </summary>
    private void updatePersonalInfoPage()
    {
        Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(mLastId);
        if(player == null)
        {
            return;
        }
        if(mUICtrl == null)
        {
            return;
        }
        mUICtrl.m_fansLabel.text = player.dwFollowersNum.ToString();
        mUICtrl.m_attentionNumberLabel.text = player.dwFollowingNum.ToString();
        
        HeadCtrl vipHeadCtrl = mUICtrl.m_vipHead.GetComponent<HeadCtrl>();
        if (vipHeadCtrl)
        {
            vipHeadCtrl.SetVipLevel((int)player.VIP);
        }

        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        if (playerInfoSys == null || playerInfoSys.CurPlayer == null)
        {
            return;
        }

        updateExperience((int)playerInfoSys.CurPlayer.level, (int)playerInfoSys.CurPlayer.curExp);

        UIInput mUIInput = mUICtrl.m_uiInput.GetComponent<UIInput>();
        if (mUIInput)
        {
            mUIInput.value = playerInfoSys.CurPlayer.selfIntroduction;
        }
    }

    /// <summary>
    /// Fills the slider as exp over the cumulative requirement. Example: exp 150 with maxExp 300
    /// gives 0.5. When exp is 0 or less, the slider is hidden through alpha 0.
    /// </summary>
    private void updateExperience(int level,int exp)
    {
        int maxExp = getExperience(level);
        if (exp > maxExp )
        {
            Debug.Log("exp > maxExp");
            return;
        }
        if (maxExp == 0)
        {
            Debug.Log("maxExp == 0");
            return;
        }
        if (mUICtrl)
        {
            if (exp > 0)
            {
                mUICtrl.m_exprienceSlider.value = (float)exp / maxExp;
                mUICtrl.m_exprienceSlider.alpha = 1.0f;
            }
            else
            {
                mUICtrl.m_exprienceSlider.alpha = 0;
            }
        }
    }

    /// <summary>
    /// Sums iExp for indices 0 through level inclusive, and returns 0 when level is below 1 or not
    /// below the list count. Example: iExp values 0, 100, 200 and level 2 give 300.
    /// </summary>
    private int getExperience(int level)
    {
        if (level >= m_levelExpList.Count)
        {
            return 0;
        }
        if (level < 1)
        {
            Debug.Log("level < 1,level = " + level);
            return 0;
        }
        int sum = 0;
        for (int i = 0; i <= level; i++)
        {
            sum = sum + m_levelExpList[i].iExp;
        }
        return sum;
    }

    private void loadLevelExpRes()
    {
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();

        if (recordMgrSys == null)
        {
            return;
        }
        // Clearing first stops repeated openings from adding the table twice.
        m_levelExpList.Clear();
        RecordTable<ResTable.ResLevelExp> table = null;
        table = recordMgrSys.LoadTable<ResTable.ResLevelExp>(CRecordMgrSys.cIdxLevelUpExp);
        for (int i = 0; i < table.Count; i++)
        {
            ResTable.ResLevelExp levelExp = table.GetRecord(i);
            m_levelExpList.Add(levelExp);
        }
    }

    private bool bJustLocal = false;

    private ulong mLastId;
    public void initPersonalInfo()
    {
        CPlayerInfoSys playerInfoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        // CurPlayer is replaced with the cached player for mLastId. If that player is not cached,
        // the level, name, head and gift rank are never set.
        playerInfoSys.CurPlayer = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(mLastId);
        if (playerInfoSys == null || playerInfoSys.CurPlayer == null)
        {
            return;
        }

        // set level
        mUICtrl.m_levelLabel.text = "LV" + playerInfoSys.CurPlayer.level.ToString();

        updatePersonalInfoPage();

        NetRequest_GiftRank(playerInfoSys.CurPlayer.id);

        // A texture already on the player is used directly; otherwise the head icon loads
        // asynchronously.
        if (playerInfoSys.CurPlayer.profile != null)
        {
            mUICtrl.m_headIcon.mainTexture = playerInfoSys.CurPlayer.profile;
        }
        else
        {
            updateHeadIcon(playerInfoSys.CurPlayer);
        }

        // The name is wrapped in NGUI colour markup, with the colour chosen by VIP level.
        mUICtrl.m_nameLabel.text = "[" + PlayerPlatformInfo.GetVIPTextColor((int)playerInfoSys.CurPlayer.VIP) + "]"
            + playerInfoSys.CurPlayer.name + "[-]";
        
    }
    #endregion

    public void NetRequest_GiftRank(UInt64 uId)
    {
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_GIFT_VALUE_RANK);
        reqBody.stGiftValueRank.ullPlayerGID = uId;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_GIFT_VALUE_RANK, reqBody, csprotoMacros.CS_RES_GIFT_VALUE_RANK, NetResponse_GiftRank);
    }

    private void NetResponse_GiftRank(bool seccuss, CNetSysEvent netEvt)
    {
        if (!seccuss)
        {
            return;
        }
        CSMsgResponse resMsg = netEvt.mMsg;
        CSResGiftValueRank giftValueRank = resMsg.stBody.stGiftValueRank;
        List<CSGiftValueRankData> rankList = new List<CSGiftValueRankData>();
        // Copies only the dwPlayerNum entries the response declares.
        for(int i=0;i<(long)giftValueRank.dwPlayerNum;i++)
        {
            rankList.Add(giftValueRank.astGiftValueRankData[i]);
        }
        // The comparator is right minus left, so larger gift values sort first.
        rankList.Sort((left, right) => { return (int)(right.dwGiftValue - left.dwGiftValue); });
        int maxRank = 4;
        // Keeps at most four, one for each head slot. Example: 6 entries show 4, and 2 entries
        // fill slots 0 and 1 while slots 2 and 3 are left as they were.
        int rankCount = rankList.Count > maxRank ? maxRank : rankList.Count;
        m_fansList.Clear();
        for (int i = 0; i < rankCount; i++)
        {
            CSGiftValueRankData fansRank = rankList[i];
            m_fansList.Add(fansRank);
        }
        for (int i = 0; i < rankCount; i++)
        {
            CSGiftValueRankData fansRank = rankList[i];
            updatePersonalInfoFansHead(fansRank.ullPlayerGID, i);
        }
    }
    #region reapir

    private void updateHeadIcon(Player player)
    {
        if (player == null)
        {
            return;
        }

        CGameRoot.GetGameSystem<CResourceSys>()
            .LoadHeadIcon(EIconPoolType.PlayerInfo, player.id, player.url, (Texture2D icon) =>
            {
                // The page may close before the icon arrives, so the UI is checked again inside
                // the callback.
                if (mUICtrl != null && mUICtrl.m_headIcon != null)
                {
                    mUICtrl.m_headIcon.mainTexture = icon;
                    mUICtrl.m_headIcon.SetDirty();
                }
            });
    }

    private void updatePersonalInfoFansHead(UInt64 fansID, int index)
    {
        if (mUICtrl == null)
        {
            return;
        }
        // Slots 0 to 2 get Gold, Silver and Bronze sprites, slot 3 uses a label instead, and any
        // other index does nothing.
        switch (index)
        {
            case 0:
                mUICtrl.m_fansHeadTex1.active = true;
                mUICtrl.m_fansRankSprite1.active = true;
                mUICtrl.m_fansRankSprite1.spriteName = "Gold";
                mUICtrl.m_head_small_1.active = true;
                PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex1, PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_1));
                break;
            case 1:
                mUICtrl.m_fansHeadTex2.active = true;
                mUICtrl.m_fansRankSprite2.active = true;
                mUICtrl.m_fansRankSprite2.spriteName = "Silver";
                mUICtrl.m_head_small_2.active = true;
                PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex2, PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_2));
                break;
            case 2:
                mUICtrl.m_fansHeadTex3.active = true;
                mUICtrl.m_fansRankSprite3.active = true;
                mUICtrl.m_fansRankSprite3.spriteName = "Bronze";
                mUICtrl.m_head_small_3.active = true;
                PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex3, PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_3));
                ;
                break;
            case 3:
                mUICtrl.m_fansHeadTex4.active = true;
                mUICtrl.m_fansRankLabel4.active = true;
                mUICtrl.m_head_small_4.active = true;
                PlayerPlatformInfo.Instance.Set(EIconPoolType.PlayerInfo, CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(fansID), null, mUICtrl.m_fansHeadTex4, PrefabHelper.Find<HeadCtrl>(mUICtrl.m_head_small_4));
                break;
        }
    }
    #endregion
}
