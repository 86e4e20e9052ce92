/*
 * Runs the newbie guides. Each EGuiderType maps to a prefab, and TriggerGuider instantiates it as
 * the single current guide UI, which EndGuider destroys. A successful login response sets the
 * m_bIsEnable slots from the server's list of unawarded panels, and the CanShow properties combine
 * those slots. When a guide is finished or skipped, NetRequest_GetGuiderReward tells the server.
 * The response either opens a reward panel whose close starts EndGetReward, or goes straight to
 * BackToEntrance. Both exits clear the slot, end the guide, restore any recorded state and, for
 * some slots, raise SongSelectGuideDone.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using csproto;

using GResReq = ResTable.EResNewbieType;

public class GuiderSys : CGameSystem
{
    Dictionary<EGuiderType, string> mUIPrefabPathDict;

    /// <summary>
    /// Indexed by the integer type numbers the server sends, which are used directly as array
    /// positions rather than EGuiderType values.
    /// </summary>
    public bool[] m_bIsEnable = new bool[7];
    public bool[] m_bIsShowing = new bool[7];

    EGuiderType m_curGuiderType = EGuiderType.EGuiderNone;
    public GameObject m_curGuiderUI = null;

    /// <summary>
    /// A state to return to when a guide ends; BackToEntrance and ReturnToEntrance switch to it and
    /// then reset it to None.
    /// </summary>
    public EStateType m_switchStateRecorder = EStateType.None;

    public bool m_isShowSkip = false;
    /// <summary>
    /// Remembers whether the last reward request was a skip, so the response reads the Ignore award
    /// columns instead of the Enter ones.
    /// </summary>
    private bool m_isRewardSkip = false;

    /// <summary>
    /// Set to the awarded item id when the reward's item type is 7, and reset to 0 in Init.
    /// </summary>
    public int m_CharmGuiderAvatarID = 0;

    public bool IsCharmGuiderCanShow
    {
        // True when slot 4 is enabled while slots 2 and 6 are already cleared.
        get { return !m_bIsEnable[2] && !m_bIsEnable[6] && m_bIsEnable[4]; }
    }


    public bool IsSoundProcessGuiderCanShow
    {
        get
        {
            return false;
        }
    }

    public bool IsRoomHallGuiderCanShow
    {
        get { return !m_bIsEnable[5] && m_bIsEnable[6]; }
    }

    public bool IsFirstGuiderEnd
    {
        // True once slots 2, 4, 5 and 6 are all cleared, either by the login list or by
        // BackToEntrance.
        get { return !m_bIsEnable[5] && !m_bIsEnable[6] && !m_bIsEnable[2] && !m_bIsEnable[4]; }
    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
			{
				new SEventData((int)ESysEvent.RhythmTrackEnd, OnRhythmTrackEnd),
				new SEventData((int)ESysEvent.SoundGamingEnd, OnSoundGamingEnd),
				new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, NetResponse_AccountLogin),
				new SEventData(csproto.csprotoMacros.CS_RES_NEWBIE_TEACH_CHOOSE, NetResponse_GetGuiderReward),
			};
    }

    void Init()
    {
        // Only these seven types have prefabs, and TriggerGuider ignores any other type.
        mUIPrefabPathDict = new Dictionary<EGuiderType, string>();
        mUIPrefabPathDict[EGuiderType.ERoleCreateGuider] = "UI/Guider/Welcome_Guider";
        mUIPrefabPathDict[EGuiderType.EMainPageGuider] = "UI/Guider/MainPage_GuiderUICtrl";
        mUIPrefabPathDict[EGuiderType.ESoundGamingGuider] = "UI/Guider/SoundGaming_GuiderUICtrl";
        mUIPrefabPathDict[EGuiderType.ERhythmGuider] = "UI/Guider/Rhymth_GuiderUICtrl";
        mUIPrefabPathDict[EGuiderType.ECharmGuider] = "UI/Guider/Charm_GuiderUICtrl";
        mUIPrefabPathDict[EGuiderType.ESoundGamingProcessGuider] = "UI/Guider/SoundGamingProcess_GuiderUICtrl";
        mUIPrefabPathDict[EGuiderType.ERoomHallGuider] = "UI/Guider/RoomHall_GuiderUICtrl";

        m_CharmGuiderAvatarID = 0;
    }

    public override void SysInitial()
    {
        base.SysInitial();
        Init();
    }

    virtual public bool SysEnter()
    {
        return false;
    }

    /// <summary>
    /// Leaving the system tears down whatever guide is current.
    /// </summary>
    public override void SysLeave()
    {
        EndGuider();
    }

    /// <summary>
    /// Triggering the type that is already current does nothing. Any existing guide UI is destroyed
    /// before the new prefab loads, so at most one exists. If the prefab fails to load, the old UI
    /// is already gone and m_curGuiderType keeps its previous value.
    /// </summary>
    public void TriggerGuider(EGuiderType eType)
    {
        if (m_curGuiderType == eType)
        {
            return;
        }

        if (mUIPrefabPathDict.ContainsKey(eType))
        {
            if (m_curGuiderUI != null)
            {
                m_curGuiderUI.SetActive(false);
                GameObject.DestroyObject(m_curGuiderUI);
                m_curGuiderUI = null;
            }

            GameObject curUIPrefab = Resources.Load(mUIPrefabPathDict[eType]) as GameObject;
            if (curUIPrefab != null)
            {
                m_curGuiderUI = Object.Instantiate(curUIPrefab) as GameObject;
                m_curGuiderType = eType;
            }

			// Guides other than the welcome and main-page ones are kept across scene loads, so
			// they survive the state switch to GuiderScene made by OnRhythmTrackEnd and
			// OnSoundGamingEnd. They are removed only by EndGuider or by the next TriggerGuider.
			if(m_curGuiderType == EGuiderType.ERhythmGuider
				|| m_curGuiderType == EGuiderType.ESoundGamingGuider
				|| m_curGuiderType == EGuiderType.ECharmGuider
			    || m_curGuiderType == EGuiderType.ESoundGamingProcessGuider
                || m_curGuiderType == EGuiderType.ERoomHallGuider)
            {
                DontDestroyOnLoad(m_curGuiderUI);
            }
        }
    }

    public void EndGuider()
    {
        m_curGuiderType = EGuiderType.EGuiderNone;
        if (m_curGuiderUI != null)
        {
            m_curGuiderUI.SetActive(false);
            GameObject.DestroyObject(m_curGuiderUI);
            m_curGuiderUI = null;
        }
    }

    public bool OnRhythmTrackEnd(IEvent evt)
    {
        // Reacts only while the rhythm guide is current and its UI carries the rhythm controller:
        // it switches to GuiderScene and reactivates the guide object.
        if (m_curGuiderType == EGuiderType.ERhythmGuider && null != m_curGuiderUI)
        {
            RythmGuiderUICtrl ctrl = m_curGuiderUI.GetComponent<RythmGuiderUICtrl>();
            if (ctrl != null)
            {
                CGameRoot.SwitchToState(EStateType.GuiderScene);
                ctrl.gameObject.SetActive(true);
            }
        }
        return false;
    }

    public bool OnSoundGamingEnd(IEvent evt)
    {
        if (m_curGuiderType == EGuiderType.ESoundGamingGuider && null != m_curGuiderUI)
        {
            SoundGamingGuiderUICtrl ctrl = m_curGuiderUI.GetComponent<SoundGamingGuiderUICtrl>();
            if (ctrl != null)
            {
                CGameRoot.SwitchToState(EStateType.GuiderScene);
                ctrl.gameObject.SetActive(true);
            }
        }
        return false;
    }

    /// <summary>
    /// The slot is cleared before the state switch, so any CanShow property read after the switch
    /// already sees the guide as done. Slots 2, 4 and 5 also raise SongSelectGuideDone.
    /// </summary>
    public void BackToEntrance(int nGuiderType)
    {
        m_bIsEnable[nGuiderType] = false;
        m_bIsShowing[nGuiderType] = false;
        EndGuider();
        if (m_switchStateRecorder != EStateType.None)
        {
            CGameRoot.SwitchToState(m_switchStateRecorder);
            m_switchStateRecorder = EStateType.None;
        }

		if(nGuiderType == 5
            || nGuiderType == 2
		    || nGuiderType == 4)
		{
			CGameRoot.GetGameSystem<CEventMgr>().TriggerEvent(new CGameEvent((int)ESysEvent.SongSelectGuideDone));
		}
    }

    /// <summary>
    /// Accepts the reward panel's callback arguments, then does the same steps as BackToEntrance
    /// for nGuiderType.
    /// </summary>
    public void ReturnToEntrance(EMsgBoxBtnType btnType, bool hideByCode, int nGuiderType)
    {
        m_bIsEnable[nGuiderType] = false;
        m_bIsShowing[nGuiderType] = false;
        EndGuider();
        if (m_switchStateRecorder != EStateType.None)
        {
            CGameRoot.SwitchToState(m_switchStateRecorder);
            m_switchStateRecorder = EStateType.None;
        }

		if(nGuiderType == 5
            || nGuiderType == 2
			|| nGuiderType == 4)
		{
			CGameRoot.GetGameSystem<CEventMgr>().TriggerEvent(new CGameEvent((int)ESysEvent.SongSelectGuideDone));
		}
    }

    /// <summary>
    /// Every slot is cleared first, whatever the result, so a failed login leaves no guide enabled.
    /// On success the first bRemainUnawardNewbiePanelCnt entries of szRemainUnawardNewbiePanels are
    /// enabled. For example, a count of 2 with panels 4 and 6 enables both; IsCharmGuiderCanShow is
    /// then false and IsRoomHallGuiderCanShow is true until slot 6 is cleared.
    /// </summary>
    bool NetResponse_AccountLogin(IEvent evt)
    {
        CNetSysEvent netSysEvt = evt as CNetSysEvent;
        if (null != netSysEvt)
        {
            for (int i = 0; i < m_bIsEnable.Length; i++)
            {
                m_bIsEnable[i] = false;
            }

            CSResAccountLogin accountLogin = netSysEvt.mMsg.stBody.stAccLogin;
            if (accountLogin.dwResult == 0)
            {
                for (int i = 0; i < accountLogin.stDetail.stAccInfo.bRemainUnawardNewbiePanelCnt; ++i)
                {
                    int type = accountLogin.stDetail.stAccInfo.szRemainUnawardNewbiePanels[i];
                    m_bIsEnable[type] = true;
                    Debug.Log("OnNetResponse_AccountLogin guider enable:" + type);
                }
            }
            else
            {
                Debug.LogError("OnNetResponse_AccountLogin error:" + accountLogin.dwResult);
            }
        }

        return false;
    }

    //---------------------------------------------------------------------------
    public void NetRequest_GetGuiderReward(GResReq type, bool isSkip)
    {
        m_isRewardSkip = isSkip;
        CSMsgReqBody reqMsgBody = new CSMsgReqBody();
        reqMsgBody.construct(csproto.csprotoMacros.CS_REQ_NEWBIE_TEACH_CHOOSE);
        reqMsgBody.stNewbieTeachChoose.bType = (byte)type;
        reqMsgBody.stNewbieTeachChoose.bIsIgnore = (byte)(isSkip ? 1 : 0);
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(reqMsgBody, csproto.csprotoMacros.CS_REQ_NEWBIE_TEACH_CHOOSE);

        Debug.Log("NetRequest_GetGuiderReward");
    }

    /// <summary>
    /// Types 5 and 6 skip the reward panel and go straight back to the entrance. Otherwise, a zero
    /// result with a guide UI on screen opens that guide's reward panel. A zero result with no UI,
    /// or a nonzero result, returns to the entrance instead.
    /// </summary>
    bool NetResponse_GetGuiderReward(IEvent evt)
	{
        CNetSysEvent netSysEvt = evt as CNetSysEvent;
        if (null != netSysEvt)
        {
            Debug.Log("NetResponse_FollowBtn");
            int result = netSysEvt.mMsg.stBody.stNewbieTeachChooseRes.iResult;
            int type = netSysEvt.mMsg.stBody.stNewbieTeachChooseRes.bType;

            if (type == 5 || type == 6)
            {
                if (type >= 0 && type < m_bIsEnable.Length)
                {
                    BackToEntrance(type);
                }
                
                return false;
            }

            if (result == 0)
            {
                if (m_curGuiderUI != null)
                {
                    CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
                    RecordTable<ResTable.ResNewbie> newbieTable = recordMgrSys.LoadTable<ResTable.ResNewbie>(20);
                    ResTable.ResNewbie newbieRecord = null;
                    // The reward record is matched against the current guide's enum value, not the
                    // type number in the response. When no record matches, no panel opens and the
                    // slot stays set.
                    for (int i = 0; i < newbieTable.Count; i++)
                    {
                        if (newbieTable.GetRecord(i).iID == (int)m_curGuiderType)
                        {
                            newbieRecord = newbieTable.GetRecord(i);
                            break;
                        }
                    }

                    if (newbieRecord != null)
                    {
                        string prefabPath = "UI/Guider/GuiderReward";
                        GameObject curUIInstance = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
                        GuiderRewardUICtrl ctrl = null;

                        if (curUIInstance != null)
                        {
                            ctrl = curUIInstance.GetComponent<GuiderRewardUICtrl>();
                        }

                        if (ctrl != null)
                        {
							ctrl.m_nType = type;
                            // Closing the panel runs EndGetReward as a coroutine on this system,
                            // so leaving the guide waits for that coroutine.
                            ctrl.m_finishGuiderReward = (btnType, hideByCode, nGuiderType) =>
                            {
                                StartCoroutine(EndGetReward(btnType, hideByCode, nGuiderType));
                            };

                            int itemId = 0;
                            int itemNum = 0;
                            int itemType = 0;
                            // There are four item-id columns, split by skip or enter and by the
                            // player's sex; the count and item type depend only on skip or enter.
                            if (m_isRewardSkip)
                            {
                                itemNum = newbieRecord.iIgnore_AwardNum;
                                itemType = newbieRecord.iIgnore_AwardType;
                                if (CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male)
                                {
                                    itemId = newbieRecord.iIgnore_MaleAwardID;
                                }
                                else
                                {
                                    itemId = newbieRecord.iIgnore_FemaleAwardID;
                                }
                            }
                            else
                            {
                                itemNum = newbieRecord.iEnter_AwardNum;
                                itemType = newbieRecord.iEnter_AwardType;
                                if (CGameRoot.GetGameSystem<PlayerSys>().self.sex == CommonEnum.Sex.Male)
                                {
                                    itemId = newbieRecord.iEnter_MaleAwardID;
                                }
                                else
                                {
                                    itemId = newbieRecord.iEnter_FemaleAwardID;
                                }
                            }

                            // Only item types 1, 3 and 7 fill in the panel, and any other type
                            // leaves the prefab's labels as they are.
                            if (itemType == 1)
                            {
                                ctrl.m_labelName.text = "金币";
                                ctrl.m_labelNum.text = "X" + itemNum;
                            }
                            else if (itemType == 3)
                            {
                                ctrl.m_labelName.text = "钻石";
                                ctrl.m_labelNum.text = "X" + itemNum;
                                Texture2D diamondTex = (Texture2D)Resources.Load("UI/LoginBonus/diamond", typeof(Texture2D));
                                ctrl.m_texIcon.mainTexture = diamondTex;
                            }
                            else if (itemType == 7)
                            {
                                // For type 7 the name comes from the equip record with this id,
                                // and stays empty when there is none. The icon loads
                                // asynchronously, and the callback checks that the panel and its
                                // texture widget still exist before assigning the icon.
                                m_CharmGuiderAvatarID = itemId;
                                string name = string.Empty;
                                ResTable.ResEquip avatarRecord = recordMgrSys.LoadTable<ResTable.ResEquip>(4).FindRecord(itemId);
                                if (avatarRecord != null)
                                {
                                    name = CUtility.TdrBytesToString(avatarRecord.szName);
                                }
                                ctrl.m_labelNum.text = "X" + itemNum;
                                ctrl.m_labelName.text = name;
                                Debug.Log("LoadIcon " + string.Format("item/{0}.png", itemId));
                                CGameSystem.ResourceSys.LoadIcon(EIconPoolType.MainPage, string.Format("item/{0}.png", itemId), (icon) =>
                                {
                                    if (icon != null && ctrl != null && ctrl.m_texIcon != null && ctrl.m_texIcon.gameObject != null)
                                    {
                                        ctrl.m_texIcon.mainTexture = icon;
                                        ctrl.m_texIcon.gameObject.SetActive(false);
                                        ctrl.m_texIcon.gameObject.SetActive(true);
                                    }
                                });
                            }
                        }
                    }
                }
                else
                {
                    BackToEntrance(type);
                }
            }
            else
            {
                if (type >= 0 && type < m_bIsEnable.Length)
                {
                    BackToEntrance(type);
                }
            }
        }
		return false;
	}

    /// <summary>
    /// Waits for CUtility.ShowLevelUpCo to complete before ReturnToEntrance clears the slot and
    /// destroys the guide UI.
    /// </summary>
    IEnumerator EndGetReward(EMsgBoxBtnType btnType, bool hideByCode, int nGuiderType)
    {
        Debug.LogError("EndGetReward");
        yield return StartCoroutine(CUtility.ShowLevelUpCo());
        ReturnToEntrance(btnType, hideByCode, nGuiderType);
    }
}
