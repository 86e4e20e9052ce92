/*
 * Drives the task panel. It asks the server for one task's state, patches that entry into a cached
 * copy of the whole task data, builds the panel prefab and fills it from the task table record
 * plus the server's progress data. Buttons on the panel send draw-award, instant-finish and
 * refresh requests. Each reply replaces the cached data, redraws the panel or shows the awards,
 * and raises TaskUpdate for other systems. mLastID, mAstAward and mAwardCount are written when a
 * panel is filled and read later by the button handlers. The panel is also hidden during level-up,
 * and local game events are filtered against current task targets before being reported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CTaskSys : CGameSystem
{
	/// <summary>
	/// Resources path of the panel prefab, loaded by both SysEnter and OnGetOneTaskData.
	/// </summary>
	public const string cUIPerfabPath = "UI/Task2/Task2";

	// 任务服务器数据
	public csproto.CSTaskData mTaskData = null;

	// UI控制器
	TaskUICtrl mUICtrl = null;
	/// <summary>
	/// Root instance of the latest panel prefab; a new one is assigned each time a panel is built.
	/// </summary>
	GameObject mTaskObj = null;

	// 当前接的每日任务
	public int mCurrentGetTask;

	int m_nVipLevel = 0;
	/// <summary>
	/// Goto target copied from the shown task's record in SetCommonData; 0 means no destination and
	/// hides the Go button.
	/// </summary>
	int m_nGotoLoc = 0;
	/// <summary>
	/// Id of the task shown in the panel; every panel button request targets it.
	/// </summary>
	int mLastID = 0;
	/// <summary>
	/// Award list and count of the shown task, saved by SetCommonData and read after a draw by
	/// OnDrawTaskAward and ShowAward.
	/// </summary>
	ResTable.ResTaskAwardOne[] mAstAward = null;
	int mAwardCount = 0;
	/// <summary>
	/// Diamond cost of instant finish for the shown task, checked by TaskOver before sending.
	/// </summary>
	int mDiaNumber = 0;
	/// <summary>
	/// Panel visibility recorded when level-up starts, so it can be restored when level-up ends.
	/// </summary>
	bool mCacleTaskActivite = false;

	/// <summary>
	/// Set before a draw request; OnGetTaskData and OnDrawTaskAward rebuild the main page task
	/// nodes only when it is true.
	/// </summary>
	bool mOverRefresh = false;

	CLoadReqList mLoadReqList = null;

	bool mStrangerFlag = true;

    /// <summary>
    /// Binds server replies and system events to handlers. The single-task, draw, instant-finish
    /// and refresh replies are not listed here because their send methods pass callbacks to
    /// SendGuaranteedMsg instead.
    /// </summary>
    public override SEventData[] GetEventMap()
    {
        return new SEventData[]{ 
			new SEventData(csproto.csprotoMacros.CS_RES_GET_TASK_DATA,OnGetTaskData),
			new SEventData(csproto.csprotoMacros.CS_RES_OPEN_NEW_TASK,OnResOpenNewTask),
			new SEventData(csproto.csprotoMacros.CS_RES_GET_STRANGER_INFO, OnNetResponse_GetStrangerInfo),
			new SEventData((int)ESysEvent.EnterLevelUp,OnEnterLevelUp),
			new SEventData((int)ESysEvent.LeaveLevelUp,OnLeaveLevelUp)
			};
    }

    /// <summary>
    /// Hides the panel for the level-up sequence and remembers whether it was visible; with no
    /// panel the stored flag stays false.
    /// </summary>
    bool OnEnterLevelUp(IEvent evt)
    {
		mCacleTaskActivite = false;
		if (mTaskObj != null)
		{
			mCacleTaskActivite = mTaskObj.activeSelf;
			mTaskObj.SetActive(false);
		}

		return false;
    }

	/// <summary>
	/// Restores the visibility saved by OnEnterLevelUp; if that never ran, the flag is false and
	/// the panel stays hidden.
	/// </summary>
	public bool OnLeaveLevelUp(IEvent evt)
	{
		if(mTaskObj != null)
		{
			mTaskObj.SetActive(mCacleTaskActivite);
		}
		return false;
	}

	// 逻辑
	public override bool SysEnter()
	{
		// Builds a panel without wiring any button; handlers are attached only in
		// OnGetOneTaskData.
		GameObject taskobj = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;

		mTaskObj = (GameObject)Instantiate(taskobj);
		mUICtrl = mTaskObj.GetComponentInChildren<TaskUICtrl>();
		return false;
	}

	/// <summary>
	/// Teardown must remove every handler added in OnGetOneTaskData before destroying the
	/// controller. It also clears the award list and then unloads the task icon pool and unused
	/// assets. When mUICtrl is already null, only the two unload calls run.
	/// </summary>
	public override void SysLeave()
	{
		//重要：释放任务面具相关的资源！！！否则一旦掉线，资源将会被重复加载！！
		if (mUICtrl != null)
		{
			EventDelegate.Remove(mUICtrl.mButtonClose.onClick, ClostTaskClicked);
			EventDelegate.Remove(mUICtrl.mButtonRefresh.onClick, RefreshTask);
			EventDelegate.Remove(mUICtrl.mTaskOver.onClick, TaskOver);
			EventDelegate.Remove(mUICtrl.mButtonSum.onClick, TaskSum);
			EventDelegate.Remove(mUICtrl.mTaskGo.onClick, GoToTask);

			mAstAward = null;
			mAwardCount = 0;
			mUICtrl.ReleaseTexture();
			Destroy(mUICtrl.gameObject);
			mUICtrl = null;
		}
		ResourceSys.UnLoadIconPool(EIconPoolType.Task);
		Resources.UnloadUnusedAssets();
	}

	public override void SysUpdate()
	{
	}

    /// <summary>
    /// Entry point for opening a task. Ids missing from the task table are ignored; otherwise only
    /// a request is sent, and the panel is built in OnGetOneTaskData when the reply arrives.
    /// </summary>
    public void LoadTask(int taskid)
    {
		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
		ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, taskid);
		if (res == null)
		{
			// 正常情况能保证策划配置正确
			return;
		}

		SendGetOneTaskData(taskid);
	}

	public void CloseTask()
	{
		SysLeave();
	}

	/// <summary>
	/// Plays the UITweener at index 1 among the panel's tweener components forward, so the panel
	/// needs at least two such components. The panel's own myDelegate is what calls CloseTask.
	/// </summary>
	public void ClostTaskClicked()
    {
		// close
		UITweener[] tweeners = (mUICtrl.taskPanel).gameObject.GetComponents<UITweener>();

		if (tweeners[1] != null)
			tweeners[1].PlayForward();
    }

	/// <summary>
	/// Asks the server to replace the bounty task; OnRefreshAwardTask then moves mLastID to the new
	/// task id.
	/// </summary>
	public void RefreshTask()
	{
		SendRefreshAwardTask(mLastID);
	}

	/// <summary>
	/// TaskOverFlag is true when the task reached flag 3 or is not found in any list, which leads
	/// to a draw. Otherwise instant finish is tried, but only if the diamond check for mDiaNumber
	/// passes. Example: a main task with flag 2 gives false, so the diamond path runs.
	/// </summary>
	public void TaskOver()
	{
		if(TaskOverFlag(mLastID))
		{
			mOverRefresh = true;
			SendDrawTaskAward(mLastID);
		}
		else
		{
			//发送立刻完成协议
			if(BuyTokenSys.CheckEnoughDiamond(mDiaNumber))
				SendInstantFinishTask(mLastID);
		}
	}

	public void TaskSum()
	{
		mOverRefresh = true;
		SendDrawTaskAward(mLastID);
	}

	/// <summary>
	/// The panel is destroyed by Jump before the state switch. m_nGotoLoc is cleared afterwards, so
	/// it only holds a target while a filled panel is up.
	/// </summary>
	public void GoToTask()
	{
		Debug.Log("gototask");
		if (m_nGotoLoc != 0)
		{
			Jump();

			switch (m_nGotoLoc)
			{
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_ROOM_LIST:
					CGameRoot.SwitchToState(EStateType.RoomHallSys);
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_PICK_SONG:
					CGameRoot.GetGameSystem<CSelectSongSys>().SetSelectMode(SelectMode.VoiceMode);
					CGameRoot.SwitchToState(EStateType.SelectSong);
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_PASS_TEST:
					CGameRoot.GetGameSystem<CSelectSongSys>().SetSelectMode(SelectMode.RhythmMode);
					CGameRoot.SwitchToState(EStateType.RhythmFloorStart);
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_BAG:
					CGameRoot.GetGameSystem<CShopSys>().ShowBag();
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_SHOP:
					CGameRoot.SwitchToState(EStateType.Shop);
					break;
				// The three dynamic-page targets all run the news system's Show coroutine on this
				// component; the two social targets below do the same with the social system.
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_DANAMIC_CHANGE_PAGE:
					StartCoroutine(CGameRoot.GetGameSystem<NewsSys>().Show());
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_DANAMIC_GAME_CHANGE_FRIEND_PAGE:
					StartCoroutine(CGameRoot.GetGameSystem<NewsSys>().Show());
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_DANAMIC_PLATFORM_CHANGE_FRREND_PAGE:
					StartCoroutine(CGameRoot.GetGameSystem<NewsSys>().Show());
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_SOCIAL_GAME_FRIEND_CHANGE_PAGE:
					StartCoroutine(CGameRoot.GetGameSystem<SocialSys>().Show());
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_SOCIAL_PLATFORM_CHANGE_FRREND_PAGE:
					StartCoroutine(CGameRoot.GetGameSystem<SocialSys>().Show());
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_RANK:
					CGameRoot.SwitchToState(EStateType.Rank);
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_MAGIC_HOUSE:
					CGameRoot.SwitchToState(EStateType.GodArmor);
					break;
				// Heart-bless tasks have no destination screen here.
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_HEART_BLESS:
					break;
				case (int)ResTable.EResTaskGotoTargetType.RES_TASK_GOTO_IDOL_CAREER:
					CGameRoot.SwitchToState(EStateType.AttrInfo);
					break;
				default:
					break;
			}
			m_nGotoLoc = 0;
		}
	}

	/// <summary>
	/// Same teardown as SysLeave except that mAstAward and mAwardCount are kept.
	/// </summary>
	void Jump()
	{
		//重要：释放任务面具相关的资源！！！否则一旦掉线，资源将会被重复加载！！
		if (mUICtrl != null)
		{
			EventDelegate.Remove(mUICtrl.mButtonClose.onClick, ClostTaskClicked);
			EventDelegate.Remove(mUICtrl.mButtonRefresh.onClick, RefreshTask);
			EventDelegate.Remove(mUICtrl.mTaskOver.onClick, TaskOver);
			EventDelegate.Remove(mUICtrl.mButtonSum.onClick, TaskSum);
			EventDelegate.Remove(mUICtrl.mTaskGo.onClick, GoToTask);

			mUICtrl.ReleaseTexture();
			Destroy(mUICtrl.gameObject);
			mUICtrl = null;
		}
		ResourceSys.UnLoadIconPool(EIconPoolType.Task);
		Resources.UnloadUnusedAssets();
	}

	public void BackOnClick()
	{
		CGameRoot.SwitchToState(EStateType.MainPage);
	}

	/// <summary>
	/// Requests the full task data; the reply reaches OnGetTaskData through the event map.
	/// </summary>
	void SendGetTask()
	{
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_GET_TASK_DATA);

		send.stGetTaskDetail.bReserved = (byte)1;
		netsys.SendMsg(send, csproto.csprotoMacros.CS_REQ_GET_TASK_DATA);
	}

	/// <summary>
	/// Replaces the whole cache. When mOverRefresh is set, it rebuilds the main page nodes with
	/// false as the second argument, where the draw handler passes true.
	/// </summary>
	public bool OnGetTaskData(IEvent evt)
	{
		CNetSysEvent netEvt = (evt as CNetSysEvent);
		csproto.CSResGetTaskData msg = netEvt.mMsg.stBody.stGetTaskDetail;

		csproto.CSTaskData taskdata = msg.stTaskData;

		mTaskData = taskdata;

		//处理已完成
		if (mOverRefresh)
		{
			CMainPageSys mainpagesys = CGameRoot.GetGameSystem<CMainPageSys>();
			if (mainpagesys != null)
			{
				mainpagesys.CreateTaskNodes(mTaskData, false);
			}
		}

		CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.TaskUpdate));
		return false;
	}

	/// <summary>
	/// Handles the single-task reply. It patches the matching entry in the cached task data and
	/// then closes any panel shown and builds a fresh one for that task. mTaskData must already
	/// hold the full task list, because the loops index into it. Types 1, 2, 3 and 4 are daily,
	/// bounty, main and skill-attribute tasks.
	/// </summary>
	public bool OnGetOneTaskData(CNetSysEvent netEvt)
	{
		csproto.CSResGetSingleTaskData msg = netEvt.mMsg.stBody.stGetSingleTaskDetail;

		// When RemindNetResult returns true the reply is dropped, the cache stays unchanged and no
		// panel is built.
		if (CGameSystem.RemindNetResult(msg.iResult))
		{
			return false;
		}

		if (msg.iTaskType == 1)
		{
			//每日任务
			csproto.CSDailyTaskData daily = msg.stTaskData.stDaily;
			if (daily == null)
			{
				return false;
			}

			// Entries are matched by iID. If none matches, the cache is left as it was, but the
			// panel is still built from it below.
			for (int i = 0; i < mTaskData.bDailyTaskCnt; i++)
			{
				if (mTaskData.astDailyTask[i].stData.iID == daily.stData.iID)
				{
					mTaskData.astDailyTask[i].stData = daily.stData;
					break;
				}
			}
		}
		else if (msg.iTaskType == 3)
		{
			//主线任务
			csproto.CSMainTaskData main = msg.stTaskData.stMain;
			if (main == null)
			{
				return false;
			}

			for (int i = 0; i < mTaskData.bMainTaskCnt; i++)
			{
				if (mTaskData.astMainTask[i].stData.iID == main.stData.iID)
				{
					mTaskData.astMainTask[i].stData = main.stData;
					break;
				}
			}
		}
		else if (msg.iTaskType == 2)
		{
			//奖励任务
			csproto.CSAwardTaskData stAward = msg.stTaskData.stAward;
			if (stAward == null)
			{
				return false;
			}

			// The bounty task is a single slot, so it is overwritten without comparing ids.
			mTaskData.stAwardTask.stData = stAward.stData;
		}
		else if (msg.iTaskType == 4)
		{
			//英灵任务
			csproto.CSSkillAttrTaskData attr = msg.stTaskData.stSkillAttr;
			if (attr == null)
			{
				return false;
			}

			for (int i = 0; i < mTaskData.bSkillAttrTaskCnt; i++)
			{
				if (mTaskData.astSkillAttrTask[i].stData.iID == attr.stData.iID)
				{
					mTaskData.astSkillAttrTask[i].stData = attr.stData;
					break;
				}
			}
		}

		// 创建任务UI
		CloseTask();
		// The earlier CloseTask call removes the previous controller's handlers and destroys it,
		// so only the instance created here is wired to the buttons.
		GameObject taskobj = Resources.Load(cUIPerfabPath, typeof(GameObject)) as GameObject;
		mTaskObj = (GameObject)Instantiate(taskobj);
		mUICtrl = mTaskObj.GetComponentInChildren<TaskUICtrl>();

		// Closes the panel and then starts the level-up coroutine; when it fires is decided by
		// TaskUICtrl.
		mUICtrl.myDelegate = () =>
		{
			CloseTask();
			StartCoroutine(CUtility.ShowLevelUpCo());
		};

		// Every handler added here has a matching removal in SysLeave and Jump; a new button needs
		// both.
		EventDelegate.Add(mUICtrl.mButtonClose.onClick, ClostTaskClicked);
		EventDelegate.Add(mUICtrl.mButtonRefresh.onClick, RefreshTask);
		EventDelegate.Add(mUICtrl.mTaskOver.onClick, TaskOver);
		EventDelegate.Add(mUICtrl.mButtonSum.onClick, TaskSum);
		EventDelegate.Add(mUICtrl.mTaskGo.onClick, GoToTask);

		// mLastID must be set before UpdateTaskData, because SetCommonData and all later button
		// handlers work on this id.
		mLastID = msg.iTaskID;
		UpdateTaskData(mLastID);

		int taskflag = GetTaskFlag(mLastID);

		// Flag 1 triggers an open-new-task request. OnResOpenNewTask then sets the cached flag to
		// 2, so reopening the task does not resend it.
		if (taskflag == 1)
		{
			SendNewTaskFlag(mLastID);
		}

		return false;
	}

	public bool OnDrawTaskAward(CNetSysEvent netEvt)
	{
		csproto.CSResDrawTaskAward msg = netEvt.mMsg.stBody.stDrawTaskAward;

		// An error result leaves the cache and panel unchanged and skips the award display.
		if (CGameSystem.RemindNetResult(msg.iResult))
		{
			return false;
		}

		csproto.CSTaskData taskdata = msg.stTaskData;

		mTaskData = taskdata;

		// 完成则下一个任务出现
		if (mOverRefresh)
		{
			CMainPageSys mainpagesys = CGameRoot.GetGameSystem<CMainPageSys>();
			if (mainpagesys != null)
			{
				mainpagesys.CreateTaskNodes(mTaskData, true);
			}
		}

		CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.TaskUpdate));

		// Checks the award list saved when the panel was filled. If any award is a skill attribute
		// upgrade, the panel is closed instead of showing the award view.
		for (int i = 0; i < mAwardCount; i++)
		{
			if (mAstAward[i].bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_SKILL_ATTR_UPGRADE)
			{
				CloseTask();
				return false;
			}
		}

		ShowAward();

		return false;
	}
	
	/// <summary>
	/// Swaps the task panel for the award view and activates the layout that matches the award
	/// count, from 1 to 3. Any other count shows no layout, although the tween is still played with
	/// that count. Example: count 2 activates m_awardTwoGO and fills its children Award1 and
	/// Award2.
	/// </summary>
	void ShowAward()
	{
		if (mUICtrl == null) return;

		mUICtrl.taskPanel.gameObject.SetActive(false);
		mUICtrl.m_awardShowPanel.SetActive(true);
		if (mAwardCount == 1)
		{
			mUICtrl.m_awardOneGO.SetActive(true);
			updateAwardItem(0, mAstAward, mUICtrl, mUICtrl.m_awardOneGO);
		}
		else if (mAwardCount == 2)
		{
			mUICtrl.m_awardTwoGO.SetActive(true);

			for (int i = 0; i < mAwardCount; i++)
			{
				updateAwardItem(i, mAstAward, mUICtrl, mUICtrl.m_awardTwoGO);
			}
		}
		else if (mAwardCount == 3)
		{
			mUICtrl.m_awardThreeGO.SetActive(true);

			for (int i = 0; i < mAwardCount; i++)
			{
				updateAwardItem(i, mAstAward, mUICtrl, mUICtrl.m_awardThreeGO);
			}
		}
		mUICtrl.playAwardTween(0, mAwardCount);

		EffectSoundCtrl esc = mTaskObj.GetComponentInChildren<EffectSoundCtrl>();
		if (esc) esc.PlayAudio();

    }

	/// <summary>
	/// Finds the slot widget by name "Award" plus the one-based index, so index 0 maps to "Award1".
	/// Indexes past mAwardCount - 1 are logged and skipped.
	/// </summary>
	void updateAwardItem(int awardIndex, ResTable.ResTaskAwardOne[] astAward, TaskUICtrl uiCtrl, GameObject awardListUI)
	{
		if (awardIndex > mAwardCount - 1)
		{
			Debug.Log("awardIndex >= mAwardCount");
			return;
		}

		ResTable.ResTaskAwardOne award = astAward[awardIndex];
		AwardItemCtrl itemCtrl = PrefabHelper.Find<AwardItemCtrl>(awardListUI, "Award" + (awardIndex + 1).ToString());

		if (itemCtrl == null)
		{
			Debug.Log("[updateAwardItem] itemCtrl == null");
			return;
		}

		UpdateAwardItemUI(itemCtrl, award);
	}

	/// <summary>
	/// Count text is always "X" plus iNum. Gold, diamond, love point and exp use fixed sprites,
	/// while flower and gift use the item id as the sprite name. Any other type keeps the prefab's
	/// name and sprite.
	/// </summary>
	void UpdateAwardItemUI(AwardItemCtrl itemCtrl, ResTable.ResTaskAwardOne award)
	{
		if (itemCtrl == null || award == null)
		{
			return;
		}

		itemCtrl.m_count.text = "X" + award.iNum.ToString();

		if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)
		{
			itemCtrl.m_awardName.text = "金币";
			itemCtrl.m_awardSprite.spriteName = "Gold1";
		}
		else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)
		{
			itemCtrl.m_awardName.text = "钻石";
			itemCtrl.m_awardSprite.spriteName = "Diamond1";
		}
		else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_LOVE_POINT)
		{
			itemCtrl.m_awardName.text = "爱心积分";
			itemCtrl.m_awardSprite.spriteName = "star";
		}
		else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_EXP)
		{
			itemCtrl.m_awardName.text = "经验";
			itemCtrl.m_awardSprite.spriteName = "exp1";
		}
		else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_FLOWER)
		{
			itemCtrl.m_awardName.text = "鲜花";
			itemCtrl.m_awardSprite.spriteName = award.iID.ToString();
		}
		else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GIFT)
		{
			itemCtrl.m_awardName.text = "礼物";
			itemCtrl.m_awardSprite.spriteName = award.iID.ToString();
		}
	}

	// 获取该条任务信息
	void SendGetOneTaskData(int taskid)
	{
		// The task type sent to the server comes from the table record, so ids without a record
		// send nothing. The callback handles the reply only when success is true.
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}

		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_GET_SINGLE_TASK_DATA);

		ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, taskid);
		if (res != null)
		{
			send.stGetSingleTaskDetail.iTaskID = taskid;
			send.stGetSingleTaskDetail.iTaskType = res.bType;

			CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_GET_SINGLE_TASK_DATA, send,
			 csproto.csprotoMacros.CS_RES_GET_SINGLE_TASK_DATA, (bool success, CNetSysEvent netEvt) =>
			  {
				  if (success)
					  OnGetOneTaskData(netEvt);
			  }
			);
		}

	}


	//领取任务
	void SendDrawTaskAward(int id)
	{
		// Same shape as SendGetOneTaskData: nothing is sent without a table record, and
		// OnDrawTaskAward runs only on success.
		Debug.Log("play get item");
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}

		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_DRAW_TASK_AWARD);

		ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, id);
		if (res != null)
		{
			send.stDrawTaskAward.iTaskID = id;
			send.stDrawTaskAward.iTaskType = res.bType;
			CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_DRAW_TASK_AWARD, send,
			 csproto.csprotoMacros.CS_RES_DRAW_TASK_AWARD, (bool success, CNetSysEvent netEvt) =>
			 {
				 if (success)
					 OnDrawTaskAward(netEvt);
			 }
			);

		}
	}

	//立即完成
	void SendInstantFinishTask(int id)
	{
		// The reply is handled inline here, with the same steps as OnResInstantFinishTask.
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}
		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_INSTANT_FINISH_TASK);

		ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, id);
		if (res != null)
		{
			send.stInstantFinishTask.iTaskID = id;

			CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_INSTANT_FINISH_TASK, send,
			 csproto.csprotoMacros.CS_RES_INSTANT_FINISH_TASK, (bool success, CNetSysEvent netEvt) =>
			 {
				 if (success)
				 {
					 csproto.CSResInstantFinishTask msg = netEvt.mMsg.stBody.stInstantFinishTask;

					 if (CGameSystem.RemindNetResult(msg.iResult))
					 {
						 return;
					 }
					 csproto.CSTaskData taskdata = msg.stTaskData;

					 mTaskData = taskdata;

					 // 刷新邮箱红点
					 CMainPageSys mainpagesys = CGameRoot.GetGameSystem<CMainPageSys>();
					 if (mainpagesys != null)
					 {
						 mainpagesys.SetMarkAfterFinishTask(mTaskData);
					 }

					 CRecordMgrSys recordsys = CGameRoot.GetGameSystem<CRecordMgrSys>();
					 ResTable.ResTask res2 = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, mLastID);
					 // Redraws the panel from the new cache. Once the flag reaches 3,
					 // SetCommonData shows only the Sum button.
					 UpdateTaskData(mLastID);

					 CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.TaskUpdate));
				 }
			 }
			);

		}
	}

	void SendRefreshAwardTask(int id)
	{
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}
		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_REFRESH_AWARD_TASK);
		// Unlike the other senders, this one sets the id without looking up a table record.
		send.stRefreshAwardTask.iTaskID = id;

		CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_REFRESH_AWARD_TASK, send,
		 csproto.csprotoMacros.CS_RES_REFRESH_AWARD_TASK, (bool success, CNetSysEvent netEvt) =>
		 {
			 if (success)
				 OnRefreshAwardTask(netEvt);
		 }
		);
	}

	/// <summary>
	/// Replaces the cache and points the main page at the new task ids. It then makes the new
	/// bounty task the current one, so later buttons act on it, and redraws the panel through
	/// UpdateAwardTask.
	/// </summary>
	public bool OnRefreshAwardTask(CNetSysEvent netEvt)
	{
		csproto.CSResRefreshAwardTask msg = netEvt.mMsg.stBody.stRefreshAwardTask;

		if (CGameSystem.RemindNetResult(msg.iResult))
		{
			return false;
		}
		csproto.CSTaskData taskdata = msg.stTaskData;

		mTaskData = taskdata;
		CMainPageSys mainpagesys = CGameRoot.GetGameSystem<CMainPageSys>();
		if (mainpagesys != null)
		{
			mainpagesys.UpdateTaskId(taskdata);
		}

		mLastID = mTaskData.stAwardTask.stData.iID;
		UpdateAwardTask(mTaskData.stAwardTask.stData.iID);


		CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.TaskUpdate));

		return false;
	}

    /// <summary>
    /// Event-style counterpart of the inline instant-finish callback: it replaces the cache,
    /// updates main page marks and redraws the panel for mLastID.
    /// </summary>
    public bool OnResInstantFinishTask(IEvent evt)
    {
		CNetSysEvent netEvt = (evt as CNetSysEvent);
		csproto.CSResInstantFinishTask msg = netEvt.mMsg.stBody.stInstantFinishTask;

		if (CGameSystem.RemindNetResult(msg.iResult))
		{
			return false;
		}

		csproto.CSTaskData taskdata = msg.stTaskData;

		mTaskData = taskdata;

		// 刷新邮箱红点
		CMainPageSys mainpagesys = CGameRoot.GetGameSystem<CMainPageSys>();
		if (mainpagesys != null)
		{
			mainpagesys.SetMarkAfterFinishTask(mTaskData);
		}

		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
		ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, mLastID);
		UpdateTaskData(mLastID);

		CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.TaskUpdate));
	
        return false;
    }

    /// <summary>
    /// Marks the task as opened on the main page and caches flag 2. SetTaskFlag covers main, daily
    /// and bounty tasks only.
    /// </summary>
    public bool OnResOpenNewTask(IEvent evt)
    {
		CNetSysEvent netEvt = (evt as CNetSysEvent);
		csproto.CSResOpenNewTask msg = netEvt.mMsg.stBody.stOpenNewTask;

		if (CGameSystem.RemindNetResult(msg.iResult))
		{
			return false;
		}

		CMainPageSys mainpagesys = CGameRoot.GetGameSystem<CMainPageSys>();

		if (mainpagesys != null)
		{
			mainpagesys.SetMaskInit(msg.iTaskID);
		}

		SetTaskFlag(msg.iTaskID, 2);

        return false;
    }

	/// <summary>
	/// Every stranger-info reply is reported as a view-homepage task event with parameter 0,
	/// without going through FilterTaskEvent.
	/// </summary>
	public bool OnNetResponse_GetStrangerInfo(IEvent evt)
	{
		SendTriggerTaskEvent((int)csproto.ECsTaskEventType.CS_TASK_EVENT_VIEW_PLAYER_HOMEPAGE, 0);
		return false;
	}

	/// <summary>
	/// Fire-and-forget send; the reply reaches OnResOpenNewTask through the event map.
	/// </summary>
	void SendNewTaskFlag(int id)
	{
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}
		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_OPEN_NEW_TASK);
		send.stOpenNewTask.iTaskID = id;
		netsys.SendMsg(send, csproto.csprotoMacros.CS_REQ_OPEN_NEW_TASK);
	}

	public void SendTriggerTaskEvent(int evettype , int param1)
	{
		CNetSys netsys = CGameRoot.GetGameSystem<CNetSys>();
		if (netsys == null)
		{
			return;
		}

		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();

		csproto.CSMsgReqBody send = new csproto.CSMsgReqBody();
		send.construct(csproto.csprotoMacros.CS_REQ_TRIGGER_TASK_EVENT);

		send.stTriggerTaskEvent.iEventType = evettype;
		send.stTriggerTaskEvent.iParam1 = param1;
		netsys.SendMsg(send, csproto.csprotoMacros.CS_REQ_TRIGGER_TASK_EVENT);
	}



	//事件出现时先对任务表过滤，只有符合该事件类型的任务目标才发送触发事件的协议到服务器
	public void FilterTaskEvent(int eventype, int param1)
	{
		int count = 0;
		// Both arrays have 20 slots. Ids are packed in the order daily, bounty, main, and count
		// ends as the sum of the three list counts, which must stay within 20 for the writes to
		// fit.
		int[] taskId = new int[20];
		ushort[] arrayTaskTarget = new ushort[20];

		if (mTaskData != null)
		{
			//准备要用到的任务表id
			for (int i = 0; i < mTaskData.bDailyTaskCnt; i++)
			{
				taskId[i] = mTaskData.astDailyTask[i].stData.iID;
				count ++;
			}

			for (int i = 0; i < mTaskData.bAwardTaskCnt; i++)
			{
				taskId[i + mTaskData.bDailyTaskCnt] = mTaskData.stAwardTask.stData.iID;
				count++;
			}

			for (int i = 0; i < mTaskData.bMainTaskCnt; i++)
			{
				taskId[i + mTaskData.bDailyTaskCnt + mTaskData.bAwardTaskCnt] = mTaskData.astMainTask[i].stData.iID;
				count++;
			}

			//准备要对应的任务目标类型
			CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
			for (int i = 0; i < count; i++)
			{
				// Every id collected above must exist in the task table, since the record is
				// dereferenced without a check.
				int targetcnt = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, taskId[i]).bTargetCnt;

				if (targetcnt == 0)
				{
					continue;
				}

				for (int j = 0; j < targetcnt; j++)
				{
					// 容错
					if (i + j >= 20)
					{
						break;
					}
					arrayTaskTarget[i + j] = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, taskId[i]).astTarget[0].wType;
				}

				i += (targetcnt - 1);
			}
		}


		//根据事件类型决定是否发送
		switch (eventype)
		{
			case (int)csproto.ECsTaskEventType.CS_TASK_EVENT_GIVE_LOVEPOINT:
				if (isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_GIVE_LOVEPOINT_REACH, arrayTaskTarget)) SendTriggerTaskEvent(eventype, param1);
				break;
			case (int)csproto.ECsTaskEventType.CS_TASK_EVENT_FINISH_SING:
				if (isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_TEACHER_TURN_AROUND_IN_SING_REACH, arrayTaskTarget)) SendTriggerTaskEvent(eventype, param1);
				break;
			case (int)csproto.ECsTaskEventType.CS_TASK_EVENT_ROOM_FINISH_DANCE:
				if (isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_WIN_COUNT_IN_DANCE_REACH, arrayTaskTarget)) SendTriggerTaskEvent(eventype, param1);
				break;
			case (int)csproto.ECsTaskEventType.CS_TASK_EVENT_ROOM_RANK:
				if (isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_ROOM_INDICATE_MODE_RANK_REACH, arrayTaskTarget)) SendTriggerTaskEvent(eventype, param1);
				break;
			case (int)csproto.ECsTaskEventType.CS_TASK_EVENT_GIVE_FRIEND_GIFT:
				if (isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_PRESENT_INDICATE_GIFT_REACH, arrayTaskTarget)) SendTriggerTaskEvent(eventype, param1);
				break;
			case (int)csproto.ECsTaskEventType.CS_TASK_EVENT_LOTTERY:
				if (isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_INDICATE_LOTTERY_CNT_REACH, arrayTaskTarget)||
					isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_INDICATE_LOTTERY_CNT_REACH, arrayTaskTarget)||
					isNeedSend(count, (int)ResTable.EResTaskTargetType.RES_TASK_TARGET_OWN_INDICATE_GODEQUIP, arrayTaskTarget)) SendTriggerTaskEvent(eventype, param1);
				break;
			default:
				break;
		}
	}

	// 判断数组中是否含有某一任务目标，如果含有说明需要发送发
	public bool isNeedSend(int taskCount, int wType, ushort[] arrayTaskTarget)
	{
		for (int i = 0; i < taskCount; i++)
		{
			if (arrayTaskTarget[i] == wType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The clicked object's parent must carry a TaskItemCtrl, whose mID names the task to draw.
	/// </summary>
	void OnClickSum(GameObject click)
	{
		TaskItemCtrl itemctrl = click.transform.parent.GetComponent<TaskItemCtrl>();
		SendDrawTaskAward(itemctrl.mID);
	}

	/// <summary>
	/// Each Update*Task helper below finds the cached entry by id and passes its common data to
	/// SetCommonData. A missing entry leaves the panel untouched.
	/// </summary>
	void UpdateMainTask(int taskid)
	{
		csproto.CSMainTaskData main = GetMainTask(taskid);
		if (main == null)
		{
			return;
		}

		SetCommonData(taskid, main.stData);
	}

    void UpdateDailyTask(int taskid)
    {
        csproto.CSDailyTaskData daily = GetDailyTask(taskid);
        if (daily == null)
        {
            return;
        }

		SetCommonData(taskid, daily.stData);
    }

	void UpdateAwardTask(int taskid)
	{
		csproto.CSAwardTaskData award = GetAwardTask(taskid);

		if (award == null)
		{
			return;
		}

		SetCommonData(taskid, award.stData);
	}

	void UpdateAttrTask(int taskid)
	{
		csproto.CSSkillAttrTaskData attr = GetSkillAttrTask(taskid);

		if (attr == null)
		{
			return;
		}

		SetCommonData(taskid, attr.stData);
	}

	/// <summary>
	/// Chooses the lookup by the record's task type. The id must exist in the task table, because
	/// res is dereferenced without a check.
	/// </summary>
	void UpdateTaskData(int taskid)
	{
		CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
		ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, taskid);

		switch (res.bType) {
			case (int)ResTable.EResTaskType.RES_TASK_TYPE_MAIN: UpdateMainTask(taskid); break;
			case (int)ResTable.EResTaskType.RES_TASK_TYPE_AWARD: UpdateAwardTask(taskid); break;
			case (int)ResTable.EResTaskType.RES_TASK_TYPE_DAILY: UpdateDailyTask(taskid); break;
			case (int)ResTable.EResTaskType.RES_TASK_TYPE_SKILLATTR: UpdateAttrTask(taskid); break;
			default: break;
		}

	}
	
    /// <summary>
    /// The Get*Task lookups search only within the list counts; the bounty lookup compares its
    /// single slot.
    /// </summary>
    csproto.CSMainTaskData GetMainTask(int taskid)
    {
        for (int i = 0; i < mTaskData.bMainTaskCnt; i++)
        {
            if (mTaskData.astMainTask[i].stData.iID == taskid)
            {
                return mTaskData.astMainTask[i];
            }
        }

        return null;
    }

    csproto.CSDailyTaskData GetDailyTask(int taskid)
    {
        for (int i = 0; i < mTaskData.bDailyTaskCnt; i++)
        {
            if (mTaskData.astDailyTask[i].stData.iID == taskid)
            {
                return mTaskData.astDailyTask[i];
            }
        }

        return null;
    }

    csproto.CSAwardTaskData GetAwardTask(int taskid)
    {
        if (mTaskData.stAwardTask.stData.iID == taskid)
        {
            return mTaskData.stAwardTask;
        }

        return null;
    }

	public csproto.CSSkillAttrTaskData GetSkillAttrTask(int taskid)
	{
		for (int i = 0; i < mTaskData.bSkillAttrTaskCnt; i++)
		{
			if (mTaskData.astSkillAttrTask[i].stData.iID == taskid)
			{
				return mTaskData.astSkillAttrTask[i];
			}
		}

		return null;
	}

    /// <summary>
    /// Returns false as soon as any matching entry has a flag below 3, and true otherwise,
    /// including when the id is in no list. Example: a daily task with flag 3 gives true.
    /// </summary>
    bool TaskOverFlag(int taskid)
    {
        csproto.CSMainTaskData main = GetMainTask(taskid);
        // 主线任务：已领取，且任务进度<100%
        if (main != null && main.stData.bAwardFlg < 3)
        {
            return false;
        }

        csproto.CSDailyTaskData daily = GetDailyTask(taskid);
        csproto.CSAwardTaskData aword = GetAwardTask(taskid);
        csproto.CSSkillAttrTaskData attr = GetSkillAttrTask(taskid);

        if (daily != null && daily.stData.bAwardFlg < 3)
        {
            return false;
        }

        if (aword != null && aword.stData.bAwardFlg < 3)
        {
            return false;
        }

		if (attr != null && attr.stData.bAwardFlg < 3)
		{
			return false;
		}

        return true;
    }

    /// <summary>
    /// Writes the flag to every list holding the id; skill attribute tasks are not touched.
    /// </summary>
    void SetTaskFlag(int taskid, byte flag)
    {
        csproto.CSMainTaskData main = GetMainTask(taskid);
        if (main != null)
        {
            main.stData.bAwardFlg = flag;
        }

        csproto.CSDailyTaskData daily = GetDailyTask(taskid);
        if (daily != null)
        {
            daily.stData.bAwardFlg = flag;
        }

        csproto.CSAwardTaskData aword = GetAwardTask(taskid);
        if (aword != null)
        {
            aword.stData.bAwardFlg = flag;
        }
    }

    /// <summary>
    /// Checks main, then daily, then bounty, and returns 0 when the id is not found. Since only
    /// flag 1 sends an open request, unknown and skill attribute tasks never do.
    /// </summary>
    int GetTaskFlag(int taskid)
    {
        csproto.CSMainTaskData main = GetMainTask(taskid);
        if (main != null)
        {
            return main.stData.bAwardFlg;
        }

        csproto.CSDailyTaskData daily = GetDailyTask(taskid);
        if (daily != null)
        {
            return daily.stData.bAwardFlg;
        }

        csproto.CSAwardTaskData aword = GetAwardTask(taskid);
        if (aword != null)
        {
            return aword.stData.bAwardFlg;
        }

        return 0;
    }

    /// <summary>
    /// Builds "tasknpc/task/" plus the record's NPC id plus ".png". The callback checks mUICtrl
    /// because the panel can be destroyed before the load finishes.
    /// </summary>
    public void LoadNpcIcon(int id)
    {
        CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, id);
        if (res == null)
        {
            return;
        }

        string taskName = CUtility.TdrBytesToString(res.szNpcID);
        string path = "tasknpc/task/" + taskName + ".png";
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        resourceSys.LoadIcon(EIconPoolType.Task, path, delegate (Texture2D tex)
        {
            if (tex != null && mUICtrl != null)
            {
                mUICtrl.mTextureNpc.mainTexture = tex;
                mUICtrl.mTextureNpc.SetDirty();
            }
        });
    }
	
	void OnIconResLoadFinish(CLoadReqList loadReqList, System.Object obj)
	{
		// Uses the first loaded object as the NPC texture, then releases the request list whether
		// or not a texture arrived.
		Texture tex = (Texture)loadReqList.mList[0].mObject;

		if (tex != null)
		{
			int nobj = (int)obj;

			mUICtrl.mTextureNpc.mainTexture = tex;
            mUICtrl.mTextureNpc.SetDirty();
        }
        // 丢弃
        loadReqList.Release();
    }

    /// <summary>
    /// Fills the panel from the task table record and the server's common data. Every optional
    /// widget is hidden first, then re-enabled by rule. Button trace: if the task allows diamond
    /// finish and the flag is 2, Over and Go show, with Go hidden when iGotoLoc is 0; at flag 3
    /// only Sum shows.
    /// </summary>
    void SetCommonData(int taskid, csproto.CSTaskCommonData taskcommondata)
    {
        if (null == mUICtrl)
        {
            return;
        }

        CRecordMgrSys record = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResTable.ResTask res = record.GetRecord<ResTable.ResTask>(CRecordMgrSys.cIdxTask, taskid);

		mUICtrl.mTaskNpcName.text = CUtility.TdrBytesToString(res.szTaskName);
		mUICtrl.mTaskDesc.text = CUtility.TdrBytesToString(res.szNpcDesc);
		mUICtrl.mTaskTargetDesc.gameObject.SetActive(false);
		mUICtrl.mTaskTargetDesc2.gameObject.SetActive(false);
		mUICtrl.mButtonRefresh.gameObject.SetActive(false);
		mUICtrl.mButtonSum.gameObject.SetActive(false);
		mUICtrl.mTaskOver.gameObject.SetActive(false);
		mUICtrl.mTaskGo.gameObject.SetActive(false);
		mUICtrl.mGuizuIcon.gameObject.SetActive(false);

		// 如果任务可以钻石立即完成，则立即完成按钮出现，钻石显示为res.iDiaNum
		if (res.iUseDia != 0)
		{
			// 可钻石完成
			mUICtrl.mTaskOver.gameObject.SetActive(true);
			mUICtrl.mOverMoney.text = res.iDiaNum.ToString();
			mDiaNumber = res.iDiaNum;
		}

		
		// Flag 3 is the claimable state: it hides Over and Go and shows Sum. Any lower flag turns
		// Over and Go back on.
		if (taskcommondata.bAwardFlg == 3)
		{
			// 领取奖励按钮出现
			mUICtrl.mTaskOver.gameObject.SetActive(false);
			mUICtrl.mTaskGo.gameObject.SetActive(false);
			mUICtrl.mButtonSum.gameObject.SetActive(true);
		}
		else
		{
			mUICtrl.mTaskOver.gameObject.SetActive(true);
			mUICtrl.mTaskGo.gameObject.SetActive(true);
		}

        // Over is hidden again here because the else branch above re-enabled it even for tasks
        // without diamond finish.
        if (res.iUseDia == 0)
        {
            mUICtrl.mTaskOver.gameObject.SetActive(false);
        }

		// Stored so that GoToTask uses the destination of the task on screen.
		m_nGotoLoc = res.iGotoLoc;
		if(m_nGotoLoc == 0)
		{
			mUICtrl.mTaskGo.gameObject.SetActive(false);
		}
			
		// 注意更新交替中出的情况，需要及时显示与隐藏刷新按钮等
		if (res.bType == (int)ResTable.EResTaskType.RES_TASK_TYPE_AWARD)
		{
			// The refresh button shows only for bounty tasks, because every widget was reset above
			// when the panel switches between task types.
			mUICtrl.mButtonRefresh.gameObject.SetActive(true);
		}

		//重置英灵等级晋升星级
		for (int i = 0; i < mUICtrl.mSpriteStarBg.Length; i++)
		{
			mUICtrl.mSpriteStarBg[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < mUICtrl.mSpriteStar.Length; i++)
		{
			mUICtrl.mSpriteStar[i].gameObject.SetActive(false);
		}

		//重置默认奖励描述
		mUICtrl.mRewardLabel.text = "任务奖励";

		if (res.bType == (int)ResTable.EResTaskType.RES_TASK_TYPE_SKILLATTR)
		{

			ResTable.ResTaskAwardOne award = res.astAward[0];
			
			if (award != null)
			{
				// The first award's id selects the skill attribute description. Without a
				// description, the label keeps its default text and no stars show.
				ResTable.ResSkillAttrDesc skillattrdesc = record.GetRecord<ResTable.ResSkillAttrDesc>(CRecordMgrSys.cIdxSkillAttr, award.iID);
				if (skillattrdesc != null)
				{//如果是英灵属性任务更换任务奖励为进阶奖励

					mUICtrl.mRewardLabel.text = "进阶奖励";

					//根据进阶奖励阶段处理晋升星星
					int starnum = 0;
					// Counting stops at the first stage value that reaches award.iNum, so starnum
					// is 0 or 1. Example: stages 10, 20, 30 with iNum 15 stop at 20, giving one
					// star.
					for (int i = 0; i < skillattrdesc.bStageNum; i++)
					{
						if (skillattrdesc.szStageList[i] >= award.iNum)
						{
							starnum++;
							break;
						}
					}

					for (int i = 0; i < mUICtrl.mSpriteStarBg.Length; i++)
					{
						mUICtrl.mSpriteStarBg[i].gameObject.SetActive(true);
					}

					for (int j = 0; j < starnum; j++)
					{
						if (j < mUICtrl.mSpriteStar.Length)
						{
							mUICtrl.mSpriteStar[j].gameObject.SetActive(true);
						}
					}
				}

			}
		}

		//获取服务器的Vip等级
		RecordTable<ResTable.ResVipPrivilege> tabResVipPrivilege = record.LoadTable<ResTable.ResVipPrivilege>(
		CRecordMgrSys.cIdxVip);
		// A missing VIP table logs an error and returns here. The target text, award icons, saved
		// award list and NPC icon then all keep their earlier state.
		if(tabResVipPrivilege == null)
		{
			CGameSystem.Log(ELogLevel.Error, ELogTag.Vip, "ShowUI() tabResVipPrivilege is null");
			return;
		}

		int godLevel = 0;
		// VIP level n reads record n - 1; level 0 keeps godLevel at 0. Privilege slot 3's iParam1
		// is the gold bonus shown on daily tasks, so VIP 2 reads record 1.
		m_nVipLevel = (int)CGameRoot.GetGameSystem<PlayerSys>().self.VIP;
		if(m_nVipLevel > 0)
		{
			ResTable.ResVipPrivilege resVipPrivilege = tabResVipPrivilege.GetRecord(m_nVipLevel - 1);
			godLevel = resVipPrivilege.astPrivileges[3].iParam1;
		}

		// Only the first target is shown, in both description labels.
		for (int i = 0; i < 1; i++)
		{
			ResTable.ResTaskTargetOne target = res.astTarget[i];

			mUICtrl.mTaskTargetDesc.gameObject.SetActive(true);
			mUICtrl.mTaskTargetDesc2.gameObject.SetActive(true);
			mUICtrl.mTaskTargetDesc.text = string.Empty;
			mUICtrl.mTaskTargetDesc2.text = string.Empty;

			mUICtrl.mTaskTargetDesc.text = CUtility.TdrBytesToString(res.astTarget[i].szDesc);
			if(res.bType == (int)ResTable.EResTaskType.RES_TASK_TYPE_DAILY)
			{
				if(godLevel != 0)
				{
					mUICtrl.mGuizuIcon.gameObject.SetActive(true);
					mUICtrl.mGuizuLabel.text = "金币+" + godLevel.ToString();
				}
				else
				{
					mUICtrl.mGuizuIcon.gameObject.SetActive(false);
				}
			}

            // 显示进度
			if (target.iShowProess == 0)
			{
				if (taskcommondata.bAwardFlg == 3)
				{
					mUICtrl.mTaskTargetDesc2.text = "进度：" + "1" + " / " + "1";
				}
				else
				{
					mUICtrl.mTaskTargetDesc2.text = "进度：" + "0" + " / " + "1";
				}
			}
			else
			{
                mUICtrl.mTaskTargetDesc2.text = "进度：" + taskcommondata.TargetProcess[i].ToString() + " / " + res.astTarget[i].Targets[0].ToString();
            }
       }

		// 重置奖励图片
		for (int i = 0; i < 3; i++)
		{
			mUICtrl.mSpriteAward[i].gameObject.SetActive(false);
			mUICtrl.mTextureAward[i].gameObject.SetActive(false);
			mUICtrl.mLabelAward[i].gameObject.SetActive(false);
		}

		// Saved even for skill attribute tasks; OnDrawTaskAward scans this list for upgrade awards
		// after a draw.
		mAstAward = res.astAward;
		mAwardCount = res.bAwardCnt;

		// Skill attribute tasks show stars instead of award icons.
		if (res.bType != (int)ResTable.EResTaskType.RES_TASK_TYPE_SKILLATTR)
		{
			for (int i = 0; i < res.bAwardCnt; i++)
			{
				ResTable.ResTaskAwardOne award = res.astAward[i];

				mUICtrl.mTextureAward[i].gameObject.SetActive(false);
				mUICtrl.mSpriteAward[i].gameObject.SetActive(true);
				mUICtrl.mLabelAward[i].gameObject.SetActive(true);
				mUICtrl.mLabelAward[i].text = "X" + award.iNum.ToString();
				if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)
				{
					mUICtrl.mSpriteAward[i].spriteName = "goldencoin";
				}
				else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)
				{
					mUICtrl.mSpriteAward[i].spriteName = "Drill";
				}
				else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_EXP)
				{
					mUICtrl.mSpriteAward[i].spriteName = "exp";
				}
				else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_LOVE_POINT)
				{
					mUICtrl.mSpriteAward[i].spriteName = "heart";
				}
				else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GIFT)
				{
					mUICtrl.mSpriteAward[i].spriteName = award.iID.ToString();
				}
				else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_FLOWER)
				{
					mUICtrl.mSpriteAward[i].spriteName = award.iID.ToString();
				}
				else if (award.bType == (int)ResTable.EResItemType.RES_ITEM_TYPE_AVATAR)
				{
					mUICtrl.mTextureAward[i].gameObject.SetActive(true);

					CRecordMgrSys recordsys = CGameRoot.GetGameSystem<CRecordMgrSys>();
					// Avatar awards load "item/" plus the equip record's iEquipID plus ".png"
					// asynchronously into the texture slot; the award id must exist in the equip
					// table.
					ResTable.ResEquip equip = recordsys.GetRecord<ResTable.ResEquip>(CRecordMgrSys.cIdxEquip, award.iID);
					string tupianDir = "item/" + equip.iEquipID + ".png";

					// The loop variable is copied because a C# for-loop variable is shared by all
					// iterations, and the callback needs this iteration's slot.
					int index = i;
					CGameSystem.ResourceSys.LoadIcon(EIconPoolType.Task, tupianDir, delegate (Texture2D tex)
					{
						// The icon may arrive after the panel was destroyed by Jump or SysLeave.
						// The callback therefore checks the controller and the target widget again
						// before assigning the texture.
						if (mUICtrl != null && mUICtrl.mTextureAward[index] != null && mUICtrl.mTextureAward[index].gameObject != null && tex != null)
						{
							mUICtrl.mTextureAward[index].mainTexture = tex;
							mUICtrl.mTextureAward[index].SetDirty();
						}
					});
				}
			}
		}

		// The NPC icon is requested last, after every synchronous field has been filled.
		LoadNpcIcon(taskid);
	}

}
