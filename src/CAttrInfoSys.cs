/*
 * Holds the player's skill attributes as received from the server and draws them into an attribute
 * info panel. CAttrInfo wraps one server record: assigning SvrData looks up its ResSkillAttrDesc
 * row and derives rank, next-rank level, limit task and display name, so that setter must run
 * before the other members are read. CAttrInfoSys rebuilds its CAttrInfo list from each full
 * attribute message, queues a rank-up event for any attribute whose rank rose, and refreshes the
 * panel only while it exists. UpdateAttrChg instead merges partial changes into the same list,
 * which other systems read through AttrDatas and GetAttrInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CAttrInfo
{
    public CAttrInfo()
    {

    }

    /// <summary>
    /// Raw server record; null until SvrData is assigned, and the progress and rank-check methods
    /// return their empty results while it is.
    /// </summary>
    private csproto.CSAttrData mSvrData;
    /// <summary>
    /// Number of stages whose level threshold the current level has passed, from 0 up to bStageNum.
    /// </summary>
    private int mRank;
    /// <summary>
    /// Level reached by the next rank-up, or -1 once the last stage is passed; set in the SvrData
    /// setter.
    /// </summary>
    private int mNextRankLvl;
    private string mName;
    /// <summary>
    /// Design-table row matched by bAttrResID; if none is found, rank, next rank level, limit task
    /// and name keep their earlier values.
    /// </summary>
    private ResTable.ResSkillAttrDesc mResData;
    /// <summary>
    /// Task that gates progress at the current level, or -1 when the level has no limit entry.
    /// </summary>
    private int mLimitTaskId = -1;

    public int Rank
    {
        get
        {
            return this.mRank;
        }
    }

    public int LimitTaskId
    {
        get
        {
            return this.mLimitTaskId;
        }
    }

    public string Name
    {
        get
        {
            return this.mName;
        }
    }

    public csproto.CSAttrData SvrData
    {
        get
        {
            return this.mSvrData;
        }
        set
        {
            this.mSvrData = value;
            CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            this.mResData = recordMgrSys.GetRecord<ResTable.ResSkillAttrDesc>(CRecordMgrSys.cIdxSkillAttr, mSvrData.bAttrResID);

            if (this.mResData != null)
            {
                // Rank counts leading stages whose threshold is strictly below the level, stopping
                // at the first that is not. With stages {10, 20, 30}: level 10 gives rank 0, level
                // 15 gives rank 1, level 31 gives rank 3.
                this.mRank = 0;
                for (int i = 0; i < this.mResData.bStageNum; i++)
                {
                    if (this.mSvrData.bAttrLevel > this.mResData.szStageList[i])
                    {
                        this.mRank = i + 1;
                    }
                    else
                    {
                        break;
                    }
                }

                // The next rank level is one past the threshold of the current rank's stage,
                // or -1 when no such stage exists. Example: with stages {10, 20, 30} and
                // rank 0 it is 11.
                if (this.mRank >= 0 && this.mRank < this.mResData.bStageNum)
                {
                    this.mNextRankLvl = this.mResData.szStageList[this.mRank] + 1;
                }
                else
                {
                    // Reached when rank equals bStageNum, e.g. level 31 with stages {10, 20, 30}.
                    this.mNextRankLvl = -1;
                }

                // Reset before the scan so a level without a limit entry reports -1; the loop has
                // no break, so if several entries share the level the last one wins.
                this.mLimitTaskId = -1;
                for (int i = 0; i < this.mResData.bLimitLevelNum; i++)
                {
                    if (this.mSvrData.bAttrLevel == this.mResData.astLimitLevelList[i].iLevel)
                    {
                        this.mLimitTaskId = this.mResData.astLimitLevelList[i].iTaskID;
                    }
                }

                this.mName = CUtility.TdrBytesToString(this.mResData.szName);
            }
        }
    }

    /// <summary>
    /// Fraction of experience toward the next level: ullAttrExp divided by iNeedExp of the level-up
    /// row for this attribute and level, e.g. 150 of 300 gives 0.5. Returns 0 when there is no
    /// server data or no row.
    /// </summary>
    public float GetUpgradeProg()
    {
        if (mSvrData == null)
        {
            return 0f;
        }

        ResTable.ResSkillAttrLevelUp resLvl = CGameSystem.RecordSys.GetRecord<ResTable.ResSkillAttrLevelUp>(CRecordMgrSys.cIdxSkillAttrLevelUp, CAttrInfo.GetLevelUpTableId(mSvrData.bAttrResID, mSvrData.bAttrLevel));
        if (resLvl == null)
        {
            return 0f;
        }
        return (float)mSvrData.ullAttrExp / (float)resLvl.iNeedExp;
    }

    /// <summary>
    /// Same lookup as GetUpgradeProg, formatted as current/needed, e.g. "150/300"; empty when
    /// either lookup fails.
    /// </summary>
    public string GetUpgradeProgText()
    {
        if (mSvrData == null)
        {
            return string.Empty;
        }

        ResTable.ResSkillAttrLevelUp resLvl = CGameSystem.RecordSys.GetRecord<ResTable.ResSkillAttrLevelUp>(CRecordMgrSys.cIdxSkillAttrLevelUp, CAttrInfo.GetLevelUpTableId(mSvrData.bAttrResID, mSvrData.bAttrLevel));
        if (resLvl == null)
        {
            return string.Empty;
        }
        return string.Format("{0}/{1}", mSvrData.ullAttrExp, resLvl.iNeedExp);
    }

    /// <summary>
    /// Fills the two placeholders of the description template with linear effect values: level
    /// times fEffectAdd plus iEffectBase for the first two effect entries. Example: level 5, add
    /// 1.5, base 10 gives 17.5. Needs SvrData assigned, a matching resource row and at least two
    /// effect entries.
    /// </summary>
    public string GetDescStr()
    {
        float add1 = mSvrData.bAttrLevel * this.mResData.astEffectList[0].fEffectAdd + this.mResData.astEffectList[0].iEffectBase;
        float add2 = mSvrData.bAttrLevel * this.mResData.astEffectList[1].fEffectAdd + this.mResData.astEffectList[1].iEffectBase;

        // For resource IDs 5 and 9 only the first value is floored, so 17.5 would show as 17.
        if (mSvrData.bAttrResID == 5 || mSvrData.bAttrResID == 9)
        {
            add1 = Mathf.FloorToInt(add1);
        }
        return string.Format(CUtility.TdrBytesToString(this.mResData.szDesc), add1, add2);
    }

    /// <summary>
    /// True when the experience for the current level is full and the next level is exactly the
    /// next rank's level. With stages {10, 20, 30} and level 10, rank is 0 and mNextRankLvl is 11,
    /// so it can rank up once experience reaches iNeedExp; at level 12 it cannot.
    /// </summary>
    public bool CanUpRank()
    {
        if (mSvrData == null)
        {
            return false;
        }
        ResTable.ResSkillAttrLevelUp resLvl = CGameSystem.RecordSys.GetRecord<ResTable.ResSkillAttrLevelUp>(CRecordMgrSys.cIdxSkillAttrLevelUp, CAttrInfo.GetLevelUpTableId(mSvrData.bAttrResID, mSvrData.bAttrLevel));
        if (resLvl == null)
        {
            return false;
        }

        return mSvrData.ullAttrExp >= (ulong)resLvl.iNeedExp
            && mSvrData.bAttrLevel + 1 == this.mNextRankLvl;
    }

    /// <summary>
    /// Key into the level-up table: attrId * 10000 + level, so attribute 3 at level 25 maps to
    /// 30025. Keys stay distinct only while level is below 10000.
    /// </summary>
    public static int GetLevelUpTableId(int attrId, int level)
    {
        return attrId * 10000 + level;
    }

    /// <summary>
    /// Same value as mNextRankLvl but as a byte, with 0 instead of -1 when every stage is passed.
    /// </summary>
    public byte GetUpRankLevel()
    {
        if (this.mRank >= 0 && this.mRank < this.mResData.bStageNum)
        {
            return (byte)(this.mResData.szStageList[this.mRank] + 1);
        }

        return 0;
    }

    /// <summary>
    /// True when the current level carries a limit task that the task system knows and the level
    /// equals the current stage threshold, so the next level is a rank-up. Because it also requires
    /// ShowLevelUpdateTask, any attribute passing this also passes that.
    /// </summary>
    public bool ShowRankUpdateTask()
    {
        byte level = this.GetUpRankLevel();
        if (level == 0)
        {
            return false;
        }
        return ShowLevelUpdateTask()
            && level == this.mSvrData.bAttrLevel + 1;
    }

    /// <summary>
    /// True when a limit task is set for the current level and CTaskSys returns a skill-attribute
    /// task for it.
    /// </summary>
    public bool ShowLevelUpdateTask()
    {
        if (this.mLimitTaskId == -1)
        {
            return false;
        }

        CTaskSys taskSys = CGameRoot.GetGameSystem<CTaskSys>();
        return taskSys.GetSkillAttrTask(this.mLimitTaskId) != null;
    }

    /// <summary>
    /// Stage count from the resource row, or 0 before any row is found.
    /// </summary>
    public int MaxRank
    {
        get
        {
            if (this.mResData == null)
            {
                return 0;
            }
            return this.mResData.bStageNum;
        }
    }
}

public class CAttrInfoSys : CGameSystem
{
    /// <summary>
    /// Loaded with Resources.Load in SysEnterCo once the attribute reply arrives.
    /// </summary>
    private const string cUIPrefabPath = "UI/Attrbute/AttrInfo";

    /// <summary>
    /// Panel controller; non-null only between a completed SysEnterCo and SysLeave, and the network
    /// handlers test it before calling UpdateUI, which dereferences it without a check.
    /// </summary>
    private CAttrInfoUICtrl mUICtrl;
    private List<CAttrInfo> mAttrDatas = new List<CAttrInfo>();

    /// <summary>
    /// Totals shown at the bottom of the panel; replaced by each full attribute message.
    /// </summary>
    private ulong mPopularity;
    private ulong mWealth;
    private uint mCharm;

    public List<CAttrInfo> AttrDatas
    {
        get
        {
            return this.mAttrDatas;
        }
    }

    /// <summary>
    /// Both messages carry a CSResSkillAttrData and are processed identically; only where that
    /// payload sits in the message body differs.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
            {
                new SEventData(csproto.csprotoMacros.CS_RES_SKILL_ATTR_DATA, OnResSkillAttrData),
                new SEventData(csproto.csprotoMacros.CS_NOTIFY_ATTR_ADVANCED, OnNotifyAttrAdvanced),
            };
    }

    public bool OnNotifyAttrAdvanced(IEvent evt)
    {
        CNetSysEvent netEvt = evt as CNetSysEvent;
        // The previous list is copied before clearing so each new entry can be compared with its
        // old rank by bAttrResID. Attributes with no old entry raise no rank-up event, and the
        // comparison is strictly greater, so an equal or lower rank is silent.
        List<CAttrInfo> oldAttrDatas = new List<CAttrInfo>(this.mAttrDatas);
        this.mAttrDatas.Clear();

        csproto.CSResSkillAttrData stResSkillAttrData = netEvt.mMsg.stBody.stNotifyAttrAdvanced.stNewAttrInfo;
        for (int i = 0; i < stResSkillAttrData.bAttrNum; i++)
        {
            CAttrInfo attrInfo = new CAttrInfo();
            // Assigning SvrData derives the rank used in the comparison below.
            attrInfo.SvrData = stResSkillAttrData.astAttrList[i];

            this.mAttrDatas.Add(attrInfo);

            for (int j = 0; j < oldAttrDatas.Count; j++)
            {
                if (oldAttrDatas[j].SvrData.bAttrResID == attrInfo.SvrData.bAttrResID)
                {
                    bool isRankChanged = oldAttrDatas[j].Rank < attrInfo.Rank;
                    if (isRankChanged)
                    {
                        // The rank-up event is queued rather than triggered, so the popup runs
                        // after this update, while AttrInfoUpdate below fires immediately.
                        CGameSystem.EventMgr.QueueEvent(new CGameEvent((int)ESysEvent.AttrRankUp, attrInfo.SvrData.bAttrResID, attrInfo.Rank));
                    }
                    // The first old entry with the same bAttrResID decides; later duplicates are
                    // not examined.
                    break;
                }
            }
        }

        this.mPopularity = stResSkillAttrData.ullPopularity;
        this.mWealth = stResSkillAttrData.ullWealth;
        this.mCharm = stResSkillAttrData.dwCharm;

        if (this.mUICtrl != null)
        {
            this.UpdateUI();
        }

        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.AttrInfoUpdate));
        return false;
    }

    /// <summary>
    /// Full attribute snapshot; its message ID is also the response awaited in SysEnterCo. Handled
    /// exactly like OnNotifyAttrAdvanced.
    /// </summary>
    private bool OnResSkillAttrData(IEvent evt)
    {
        CNetSysEvent netEvt = evt as CNetSysEvent;
        List<CAttrInfo> oldAttrDatas = new List<CAttrInfo>(this.mAttrDatas);
        this.mAttrDatas.Clear();

        csproto.CSResSkillAttrData stResSkillAttrData = netEvt.mMsg.stBody.stResSkillAttrData;
        for (int i = 0; i < stResSkillAttrData.bAttrNum; i++)
        {
            CAttrInfo attrInfo = new CAttrInfo();
            attrInfo.SvrData = stResSkillAttrData.astAttrList[i];

            this.mAttrDatas.Add(attrInfo);

            for (int j = 0; j < oldAttrDatas.Count; j++)
            {
                if (oldAttrDatas[j].SvrData.bAttrResID == attrInfo.SvrData.bAttrResID)
                {
                    bool isRankChanged = oldAttrDatas[j].Rank < attrInfo.Rank;
                    if (isRankChanged)
                    {
                        CGameSystem.EventMgr.QueueEvent(new CGameEvent((int)ESysEvent.AttrRankUp, attrInfo.SvrData.bAttrResID, attrInfo.Rank));
                    }
                    break;
                }
            }
        }

        this.mPopularity = stResSkillAttrData.ullPopularity;
        this.mWealth = stResSkillAttrData.ullWealth;
        this.mCharm = stResSkillAttrData.dwCharm;

        if (this.mUICtrl != null)
        {
            this.UpdateUI();
        }

        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.AttrInfoUpdate));
        return false;
    }

    public override bool SysEnter()
    {
        return true;
    }

    /// <summary>
    /// Requests the attribute data and polls once per frame until the send callback runs. If the
    /// callback delivers no event the coroutine ends without creating the panel, so mUICtrl stays
    /// null.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
        csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_SKILL_ATTR_DATA);
        msg.stReqSkillAttrData.bSkillID = 0;
        CNetSysEvent netEvt = null;
        bool sendFinish = false;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_SKILL_ATTR_DATA, msg, csproto.csprotoMacros.CS_RES_SKILL_ATTR_DATA, delegate (bool success, CNetSysEvent netEvt1)
            {
                sendFinish = true;
                netEvt = netEvt1;
            });
        while (sendFinish == false)
        {
            yield return null;
        }

        if (netEvt == null)
        {
            yield break;
        }

        // The prefab is created only after the reply, and UpdateUI then draws from whatever
        // mAttrDatas holds at that point.
        this.mUICtrl = GameObject.Instantiate(Resources.Load(cUIPrefabPath) as GameObject).GetComponent<CAttrInfoUICtrl>();
        this.UpdateUI();
    }

    /// <summary>
    /// Releases the panel's texture before destroying its object, then clears mUICtrl so later
    /// handlers skip UpdateUI.
    /// </summary>
    public override void SysLeave()
    {
        if (this.mUICtrl != null)
        {
            this.mUICtrl.ReleaseTexture();
            GameObject.Destroy(this.mUICtrl.gameObject);
            this.mUICtrl = null;
        }
    }

    /// <summary>
    /// Merges a partial change: each listed attribute replaces the SvrData of the entry with the
    /// same bAttrResID, or is appended if none exists. Unlike the full handlers it leaves unlisted
    /// entries alone, raises no events and does not redraw, so callers refresh any view themselves.
    /// </summary>
    public void UpdateAttrChg(csproto.CSResSkillAttrData attrChg)
    {
        for (int i = 0; i < attrChg.bAttrNum; i++)
        {
            CAttrInfo attrData = null;
            for (int j = 0; j < this.mAttrDatas.Count; j++)
            {
                if (this.mAttrDatas[j].SvrData.bAttrResID == attrChg.astAttrList[i].bAttrResID)
                {
                    attrData = this.mAttrDatas[j];
                    break;
                }
            }

            if (attrData == null)
            {
                attrData = new CAttrInfo();
                attrData.SvrData = attrChg.astAttrList[i];
                this.mAttrDatas.Add(attrData);
            }
            else
            {
                attrData.SvrData = attrChg.astAttrList[i];
            }
        }
    }

    /// <summary>
    /// Rebuilds every row: first one per owned attribute in list order, then one per resource-table
    /// attribute the player does not own yet.
    /// </summary>
    private void UpdateUI()
    {
        this.mUICtrl.ClearItems();
        for (int i = 0; i < this.mAttrDatas.Count; i++)
        {
            CAttrInfo attrInfo = this.mAttrDatas[i];

            CAttrInfoItemCtrl item = this.mUICtrl.AddItem();
            item.mName.text = attrInfo.Name;
            item.mLevel.text = string.Format("LV{0}", attrInfo.SvrData.bAttrLevel);
            // cIconName is indexed by bAttrResID, so IDs must lie within that array.
            item.mIcon.spriteName = CAttrTrainingSys.cIconName[attrInfo.SvrData.bAttrResID];
            item.SetRank(attrInfo.Rank, attrInfo.MaxRank);
        }

        RecordTable<ResTable.ResSkillAttrDesc> resTable = CGameSystem.RecordSys.LoadTable<ResTable.ResSkillAttrDesc>(CRecordMgrSys.cIdxSkillAttr);
        for (int i = 0, count = resTable.Count; i < count; i++)
        {
            ResTable.ResSkillAttrDesc attrResData = resTable.GetRecord(i);
            bool unlock = false;
            for (int j = 0; j < this.mAttrDatas.Count; j++)
            {
                if (this.mAttrDatas[j].SvrData.bAttrResID == attrResData.iAttrID)
                {
                    unlock = true;
                    break;
                }
            }
            // Locked attributes get an icon name with a 0 suffix, no level, rank 0 of 0 and their
            // unlock condition text.
            if (unlock == false)
            {
                CAttrInfoItemCtrl item = this.mUICtrl.AddItem();
                item.mName.text = CUtility.TdrBytesToString(attrResData.szName);
                item.mLevel.text = string.Empty;
                item.SetRank(0, 0);
                item.mIcon.spriteName = string.Format("{0}0", CAttrTrainingSys.cIconName[attrResData.iAttrID]);
                item.mCondi.text = CUtility.TdrBytesToString(attrResData.szUnLockCondiTxt);
            }
        }

        // Reposition lays out the freshly added items before the totals are written.
        this.mUICtrl.mItemGrid.Reposition();
        this.mUICtrl.mLabelRenQi.text = mPopularity.ToString();
        this.mUICtrl.mLabelCaiFu.text = mWealth.ToString();
        this.mUICtrl.mLabelMeiLi.text = mCharm.ToString();
    }

    /// <summary>
    /// Linear search by bAttrResID; null when the attribute is not owned.
    /// </summary>
    public CAttrInfo GetAttrInfo(int attrId)
    {
        for (int i = 0; i < this.mAttrDatas.Count; i++)
        {
            if (this.mAttrDatas[i].SvrData.bAttrResID == attrId)
            {
                return this.mAttrDatas[i];
            }
        }

        return null;
    }
}
