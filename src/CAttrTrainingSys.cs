/*
 * Runs the attribute training screen: it fetches the course list, lets the player pick and learn a
 * course, and lists every owned attribute with its progress and task buttons. Course state lives
 * in mCourseData, replaced whole by each server reply, while attribute values are read from and
 * merged into CAttrInfoSys. UpdateUI draws courses, then the clamped selection, then counters,
 * then the attribute list; it is driven by SysEnterCo, by TaskUpdate and AttrInfoUpdate events
 * while the system is enabled, and by the refresh and learn coroutines. Rank-up events queued by
 * CAttrInfoSys open a reused popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CAttrTrainingSys : CGameSystem
{
    private const string cUIPrefabPath = "UI/Attrbute/AttrTraining";
    private const string cRankUpPrefab = "UI/Attrbute/AttrLevelUp";
    /// <summary>
    /// Sprite names indexed by attribute resource ID; index 0 is empty, and an ID outside 0 to 9 is
    /// out of range for this array.
    /// </summary>
    public static readonly string[] cIconName = new string[]
    {
        string.Empty,
        "Charm",
        "Vocals",
        "Choreography",
        "Enthusiasm",
        "Skill",
        "Wealth",
        "Temperament",
        "Prestige",
        "Smart",
    };

    /// <summary>
    /// Non-null from SysEnterCo to SysLeave; UpdateUI returns early while it is null.
    /// </summary>
    private CAttrTrainUICtrl mUICtrl;
    /// <summary>
    /// Current course snapshot from the server; cleared on a role-change login.
    /// </summary>
    private csproto.CSResCourseData mCourseData;
    /// <summary>
    /// Index of the selected course slot, clamped or set to -1 by UpdateSelectCource.
    /// </summary>
    private int mLastCourseIdx = 0;

    public override SEventData[] GetEventMap()
    {
        return new SEventData[]
            {
                new SEventData((int)ESysEvent.TaskUpdate, UpdateUIEvt),
                new SEventData((int)ESysEvent.AttrInfoUpdate, UpdateUIEvt),
                new SEventData((int)ESysEvent.AttrRankUp, OnAttrRankUp),
                new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnLogin),
            };
    }

    /// <summary>
    /// On a role change the previous role's course data is dropped.
    /// </summary>
    public bool OnLogin(IEvent evt)
    {
        CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
        if (loginSys.CurLoginMsgType == ELoginMsgType.RoleChange)
        {
            this.mCourseData = null;
        }

        return false;
    }

    /// <summary>
    /// Shared by task and attribute updates; skipped while the system is not enabled.
    /// </summary>
    private bool UpdateUIEvt(IEvent evt)
    {
        if (this.SysEnabled)
        {
            this.UpdateUI();
        }

        return false;
    }

    public override bool SysEnter()
    {
        return true;
    }

    /// <summary>
    /// Requests course info and polls each frame for the send callback. With no reply the coroutine
    /// stops before storing data or creating the panel.
    /// </summary>
    public override IEnumerator SysEnterCo()
    {
        csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_COURSE_INFO);
        msg.stReqCourseData.bReserve = 0;
        CNetSysEvent netEvt = null;
        bool sendFinish = false;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_COURSE_INFO, msg, csproto.csprotoMacros.CS_RES_COURSE_INFO, delegate (bool success, CNetSysEvent netEvt1)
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

        this.mCourseData = netEvt.mMsg.stBody.stResCourseData;
        this.mUICtrl = GameObject.Instantiate(Resources.Load(cUIPrefabPath) as GameObject).GetComponent<CAttrTrainUICtrl>();

        // One frame passes between instantiating the panel and the first UpdateUI.
        yield return null;
        this.UpdateUI();
    }

    public override void SysLeave()
    {
        if (this.mUICtrl != null)
        {
            this.mUICtrl.ReleaseTexture();
            GameObject.Destroy(this.mUICtrl.gameObject);
            this.mUICtrl = null;
        }
    }

    private void UpdateUI()
    {
        if (this.mUICtrl == null)
        {
            return;
        }

        UpdateCources();
        this.UpdateSelectCource();
        this.mUICtrl.SetInfo(this.mCourseData.wHaveLearn, this.mCourseData.wMaxLearn, this.mCourseData.dwRefreshCost, this.mCourseData.dwAddLearnCost);
        UpdateAttrList();
    }

    private void UpdateAttrList()
    {
        // Fold state is keyed by attribute ID and captured before the items are cleared, so
        // rebuilt rows keep it even when the sort moves them.
        Dictionary<int, bool> itemFold = new Dictionary<int, bool>();
        for (int i = 0; i < this.mUICtrl.Items.Count; i++)
        {
            CAttrTrainItemCtrl item = this.mUICtrl.Items[i];
            if (!itemFold.ContainsKey(item.mAttrID))
            {
                itemFold.Add(item.mAttrID, item.Fold);
            }
        }

        this.mUICtrl.ClearAttrItems();

        CAttrInfoSys attrInfoSys = CGameRoot.GetGameSystem<CAttrInfoSys>();
        List<CAttrInfo> attrInfos = attrInfoSys.AttrDatas;
        // Sorting a copy leaves the order of the list owned by CAttrInfoSys unchanged.
        List<CAttrInfo> showAttrInfos = new List<CAttrInfo>(attrInfos);
        // Rows with a rank-up task come first (1), then a level task (2), then the rest (3); ties
        // sort by bAttrResID ascending. Example: attribute 4 with a level task against attribute 2
        // with none gives 2 - 3 = -1, so 4 is listed first.
        showAttrInfos.Sort(
            delegate (CAttrInfo a, CAttrInfo b)
            {
                int valueA = a.ShowRankUpdateTask() ? 1 : (a.ShowLevelUpdateTask() ? 2 : 3);
                int valueB = b.ShowRankUpdateTask() ? 1 : (b.ShowLevelUpdateTask() ? 2 : 3);
                if (valueA == valueB)
                {
                    valueA = a.SvrData.bAttrResID;
                    valueB = b.SvrData.bAttrResID;
                }
                return valueA - valueB;
            });

        for (int i = 0; i < showAttrInfos.Count; i++)
        {
            CAttrTrainItemCtrl item = this.mUICtrl.AddAttrItem();
            CAttrInfo attrInfo = showAttrInfos[i];
            item.mIcon.spriteName = cIconName[attrInfo.SvrData.bAttrResID];
            item.mName.text = attrInfo.Name;
            item.mLabelLv.text = string.Format("LV{0}", attrInfo.SvrData.bAttrLevel);
            item.mProg.value = attrInfo.GetUpgradeProg();
            item.mProgText.text = attrInfo.GetUpgradeProgText();
            item.mLabelDetail.text = attrInfo.GetDescStr();
            item.SetRank(attrInfo.Rank, attrInfo.MaxRank);
            item.mAttrID = attrInfo.SvrData.bAttrResID;

            // The rank check goes first because any attribute that shows a rank task also shows a
            // level task.
            if (attrInfo.ShowRankUpdateTask())
            {
                item.mBtnUpgrade.gameObject.SetActive(true);
                item.mBtnUpgrade.GetComponentInChildren<UILabel>().text = "进阶任务";
                item.mLevelUpNotify.SetActive(true);
            }
            else if (attrInfo.ShowLevelUpdateTask())
            {
                item.mBtnUpgrade.gameObject.SetActive(true);
                item.mBtnUpgrade.GetComponentInChildren<UILabel>().text = "升级任务";
                item.mLevelUpNotify.SetActive(true);
            }
            else
            {
                item.mLevelUpNotify.SetActive(false);
                item.mBtnUpgrade.gameObject.SetActive(false);
            }


            if (itemFold.ContainsKey(attrInfo.SvrData.bAttrResID))
            {
                item.Fold = itemFold[attrInfo.SvrData.bAttrResID];
            }
        }

        // Invoke finds the method by name after 0.1 seconds, so renaming GridReposition stops the
        // delayed relayout; the null check there covers the panel being destroyed in between.
        this.Invoke("GridReposition", 0.1f);
    }

    private void GridReposition()
    {
        if (this.mUICtrl != null)
        {
            this.mUICtrl.Reposition();
        }
    }

    /// <summary>
    /// Shows one slot per course up to bCourseNum and hides the rest; learned courses are marked
    /// and cannot be selected.
    /// </summary>
    private void UpdateCources()
    {
        for (int i = 0; i < this.mUICtrl.mClassItems.Length; i++)
        {
            if (i < this.mCourseData.bCourseNum)
            {
                this.mUICtrl.mClassItems[i].gameObject.SetActive(true);
                csproto.CSCourseData data = this.mCourseData.astCourseList[i];
                if (data.bIsLearn != 0)
                {
                    this.mUICtrl.mClassItems[i].mCanSelect = false;
                    this.mUICtrl.mClassItems[i].mLearned.SetActive(true);
                }
                else
                {
                    this.mUICtrl.mClassItems[i].mCanSelect = true;
                    this.mUICtrl.mClassItems[i].mLearned.SetActive(false);
                }
                this.mUICtrl.mClassItems[i].SetData(data);
            }
            else
            {
                this.mUICtrl.mClassItems[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Course at mLastCourseIdx after validation, or null; LearnCourseCo stops immediately while it
    /// is null.
    /// </summary>
    private csproto.CSCourseData mSelectCourse;
    /// <summary>
    /// Stores the index first; UpdateSelectCource may then clamp or reject it.
    /// </summary>
    public void SelectCource(int idx)
    {
        this.mLastCourseIdx = idx;
        this.UpdateSelectCource();
    }

    private void UpdateSelectCource()
    {
        // Clamps to both the slot count and the course count. Example: 3 slots, 2 courses and a
        // stored index 2 give min(2, min(1, 2)) = 1; with no courses the result is -1.
        this.mLastCourseIdx = UnityEngine.Mathf.Min(this.mUICtrl.mClassItems.Length - 1, UnityEngine.Mathf.Min(this.mCourseData.bCourseNum - 1, this.mLastCourseIdx));
        if (this.mLastCourseIdx < 0 || this.mLastCourseIdx >= this.mCourseData.astCourseList.Length)
        {
            this.mLastCourseIdx = -1;
        }

        // An already learned course cannot stay selected.
        if (this.mLastCourseIdx != -1 && this.mCourseData.astCourseList[mLastCourseIdx].bIsLearn != 0)
        {
            this.mLastCourseIdx = -1;
        }

        this.mSelectCourse = null;
        if (this.mLastCourseIdx >= 0)
        {
            this.mUICtrl.SelectCource(this.mUICtrl.mClassItems[mLastCourseIdx], false);
            this.mSelectCourse = this.mCourseData.astCourseList[mLastCourseIdx];
        }
        else
        {
            this.mUICtrl.SelectCource(null, false);
        }

        this.mUICtrl.SetSelectCourse(this.mSelectCourse);
    }

    /// <summary>
    /// Looks up the attribute by ID and asks the task system to load its LimitTaskId; an unknown ID
    /// does nothing.
    /// </summary>
    public void ClickItemUpgrade(int attrId)
    {
        CAttrInfoSys attrInfoSys = CGameRoot.GetGameSystem<CAttrInfoSys>();
        CAttrInfo attrInfo = attrInfoSys.AttrDatas.Find(
            delegate (CAttrInfo info)
            {
                if (info.SvrData.bAttrResID == attrId)
                {
                    return true;
                }

                return false;
            });

        if (attrInfo == null)
        {
            return;
        }

        CTaskSys taskSys = CGameRoot.GetGameSystem<CTaskSys>();
        taskSys.LoadTask(attrInfo.LimitTaskId);
    }

    public void RefreshCourse()
    {
        this.StartCoroutine(this.RefreshCourseCo());
    }

    /// <summary>
    /// Checks diamonds locally against dwRefreshCost before asking the server; a true
    /// RemindNetResult stops without changing the data, otherwise the returned course set replaces
    /// mCourseData and the whole UI is redrawn.
    /// </summary>
    private IEnumerator RefreshCourseCo()
    {
        if (!BuyTokenSys.CheckEnoughDiamond((int)this.mCourseData.dwRefreshCost))
        {
            yield break;
        }

        csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
        msg.construct(csproto.csprotoMacros.CS_REQ_REFRESH_COURSE);
        msg.stReqRefreshCourse.bReserve = 0;
        CNetSysEvent netEvt = null;
        bool sendFinish = false;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_REFRESH_COURSE, msg, csproto.csprotoMacros.CS_RES_REFRESH_COURSE, delegate (bool success, CNetSysEvent netEvt1)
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

        if (CGameSystem.RemindNetResult(netEvt.mMsg.stBody.stResRefreshCourse.iResult))
        {
            yield break;
        }

        this.mCourseData = netEvt.mMsg.stBody.stResRefreshCourse.stNewCourse;
        this.UpdateUI();
    }

    public void LearnCourse()
    {
        this.StartCoroutine(this.LearnCourseCo());
    }
    private IEnumerator LearnCourseCo()
    {
        if (this.mSelectCourse == null)
        {
            yield break;
        }

        // Once wHaveLearn reaches wMaxLearn the player is offered an extra learn for
        // dwAddLearnCost diamonds; the coroutine waits for a button, stops on no, and on success
        // only wMaxLearn is updated before learning continues.
        if (this.mCourseData.wHaveLearn >= this.mCourseData.wMaxLearn)
        {
            bool select = false;
            bool selectYes = false;
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", string.Format("你今天的学习次数已经用完，是否用{0}钻购买1次？", this.mCourseData.dwAddLearnCost), "是", "否",
                delegate (EMsgBoxBtnType btnType, bool hideByCode)
                {
                    select = true;
                    selectYes = btnType == EMsgBoxBtnType.Yes ? true : false;
                });

            while (!select)
            {
                yield return null;
            }

            if (!selectYes)
            {
                yield break;
            }

            if (!BuyTokenSys.CheckEnoughDiamond((int)this.mCourseData.dwAddLearnCost))
            {
                yield break;
            }

            csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
            msg.construct(csproto.csprotoMacros.CS_REQ_ADD_LEARN_TIME);
            msg.stReqAddLearnTimes.bReserve = 0;
            CNetSysEvent netEvt = null;
            bool sendFinish = false;
            CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_ADD_LEARN_TIME, msg, csproto.csprotoMacros.CS_RES_ADD_LEARN_TIME, delegate (bool success, CNetSysEvent netEvt1)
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

            if (CGameSystem.RemindNetResult(netEvt.mMsg.stBody.stResAddLearnTimes.iResult))
            {
                yield break;
            }

            this.mCourseData.wMaxLearn = (ushort)netEvt.mMsg.stBody.stResAddLearnTimes.iMaxTime;
        }

        // Gold for the course is checked after any extra-learn purchase, so a failed gold check
        // leaves the raised wMaxLearn in place.
        if (!BuyTokenSys.CheckEnoughGold((int)this.mSelectCourse.dwLearnCost))
        {
            yield break;
        }

        {
            csproto.CSMsgReqBody msg = new csproto.CSMsgReqBody();
            msg.construct(csproto.csprotoMacros.CS_REQ_LEARN_COURSE);
            // The course is identified by mLastCourseIdx, the slot that mSelectCourse was taken
            // from.
            msg.stReqLearCourse.bCourseIndex = (byte)this.mLastCourseIdx;

            CNetSysEvent netEvt = null;
            {
                bool sendFinish = false;
                CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_LEARN_COURSE, msg, csproto.csprotoMacros.CS_RES_LEARN_COURSE, delegate (bool success, CNetSysEvent netEvt1)
                    {
                        sendFinish = true;
                        netEvt = netEvt1;
                    });
                while (sendFinish == false)
                {
                    yield return null;
                }
            }

            if (netEvt == null)
            {
                yield break;
            }

            if (CGameSystem.RemindNetResult(netEvt.mMsg.stBody.stResLearCourse.iResult))
            {
                yield break;
            }

            if (this.mUICtrl != null)
            {
                this.mUICtrl.ShowTrainEffect(this.mLastCourseIdx);
                // The wait lasts the sum of the three effect times, so new attribute values appear
                // only after the effect finishes.
                yield return new WaitForSeconds(mUICtrl.mTrainEffectTime1 + mUICtrl.mTrainEffectTime2 + mUICtrl.mTrainEffectTime3);
            }

            CAttrInfoSys attrInfoSys = CGameRoot.GetGameSystem<CAttrInfoSys>();
            // UpdateAttrChg raises no event, so the attribute list is rebuilt directly below
            // rather than through AttrInfoUpdate.
            attrInfoSys.UpdateAttrChg(netEvt.mMsg.stBody.stResLearCourse.stAttrChg);
            this.mCourseData = netEvt.mMsg.stBody.stResLearCourse.stCourseChg;
        }

        // The panel can be closed during the waits above, and SysLeave then nulls mUICtrl.
        if (this.mUICtrl != null)
        {
            UpdateCources();
            UpdateAttrList();
            this.mUICtrl.SetInfo(this.mCourseData.wHaveLearn, this.mCourseData.wMaxLearn, this.mCourseData.dwRefreshCost, this.mCourseData.dwAddLearnCost);
            this.mUICtrl.CourceLearned();
        }
    }

    private CAttrLevelUpUICtrl mLevelUpCtrl;
    /// <summary>
    /// Creates the popup on first use and reuses it afterwards; the type sprite is named L followed
    /// by the attribute ID.
    /// </summary>
    public void ShowAttrRankUp(int attrId, int rank)
    {
        if (this.mLevelUpCtrl == null)
        {
            GameObject ui = GameObject.Instantiate(Resources.Load(cRankUpPrefab)) as GameObject;
            this.mLevelUpCtrl = ui.GetComponent<CAttrLevelUpUICtrl>();
        }

        this.mLevelUpCtrl.gameObject.SetActive(true);
        this.mLevelUpCtrl.mType.spriteName = string.Format("L{0}", attrId);
        this.mLevelUpCtrl.SetRank(rank);
    }

    /// <summary>
    /// Hides the popup rather than destroying it, so the next rank-up reuses it.
    /// </summary>
    public void OnRankUpClick()
    {
        if (this.mLevelUpCtrl != null)
        {
            this.mLevelUpCtrl.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Param1 and Param2 are the attribute resource ID and new rank queued by CAttrInfoSys.
    /// </summary>
    public bool OnAttrRankUp(IEvent evt)
    {
        byte attrId = (byte)evt.GetParam1();
        int rank = (int)evt.GetParam2();
        this.ShowAttrRankUp(attrId, rank);
        return true;
    }
}
