/*
 * Handles player-to-player interactions in a party room. It sends operate requests over the room
 * connection, answers incoming interaction asks through a message box, and turns operate
 * notifications into staged scenes. OnNotifyRoomOperate and CPartyInterUISys both feed
 * DoInterShow, which queues the notification and starts InterShowCo if that coroutine is not
 * already running. The coroutine takes one entry at a time. For each, it copies both roles'
 * avatars into a configured child scene, plays their behaviours under the child-scene camera for
 * the configured duration, then clears them. DoInterShow, the coroutine and SysLeave share the
 * queue, the running flag and the copied characters; SysLeave stops a show in progress and undoes
 * its setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ResCfgType = ResTable.RoomAction_Client;

public class CPartyInterSys : CGameSystem {
	private CPartySceneCfg mSceneCfg;
	/// <summary>
	/// Set true when InterShowCo starts and false when its queue empties or SysLeave stops it.
	/// DoInterShow reads it so that a single coroutine drains the queue.
	/// </summary>
	private bool mShowCoRuning;
	// 上一个执行的交互动作完成前的额外交互队列，不考虑多次后来交互动作发生的情况，冲突丢弃
	private Queue<csproto.CSNotifyRoomOperate> mShowQueue = new Queue<csproto.CSNotifyRoomOperate>();
	// The copied avatars of the scene being shown, for SysLeave to clear when it cuts the scene short.
	private CCharacter mShowOper, mShowOpee;

	public override SEventData[] GetEventMap() {
		return new SEventData[] {
			new SEventData(
				csproto.csprotoMacros.CS_NOTIFY_ROOM_OPERATE,
				OnNotifyRoomOperate),
			new SEventData(
				csproto.csprotoMacros.CS_NOTIFY_ROOM_SEND_GIFT,
				OnNotifyRoomSendGift),
			new SEventData(
				csproto.csprotoMacros.CS_RES_ROOM_OPERATE,
				OnResRoomOperate),
			new SEventData(
				csproto.csprotoMacros.CS_NOTIFY_ROOM_OPERATE_ASK,
				OnNotifyRoomOperateAsk),
			new SEventData(
				csproto.csprotoMacros.CS_NOTIFY_ROOM_OPERATE_RESULT,
				OnNotifyRoomOperateResult),
		};
	}

	// 发起交互请求
	/// <param name="actionId">the ActionID in ResTable.RoomAction_Client</param>
	/// <param name="interId"> ID of another target party role, must be in the same party room </param>
	public void ReqOperate(int actionId, ulong interId) {
		// Plain interactions send a data id of 0; only the gift path passes a real gift id.
		this.ReqOperate(actionId, interId, 0);
	}

	/// <param name="giftID">the GiftID in ResTable.RoomAction_Client</param>
	public void ReqOperate(int actionId, ulong interId, int giftID) {
		var msgBody = new csproto.CSMsgReqBody();
		msgBody.construct(csproto.csprotoMacros.CS_REQ_ROOM_OPERATE);
		// The action id is narrowed to a byte, so an id above 255 wraps (300 becomes 44).
		msgBody.stRoomOperate.bActionId = (byte)actionId;
		msgBody.stRoomOperate.bActionState = 1; // 请求动作
		msgBody.stRoomOperate.ullOperateeId = interId;
		msgBody.stRoomOperate.ullOperatorId = CPartyEnterSys.SelfID;
		msgBody.stRoomOperate.ullPartyID = this.GetPartyID();
		msgBody.stRoomOperate.dwDataId = (uint)giftID;
		CGameSystem.NetSys.SendMsg(
			ENetConnectType.RoomConnection,
			msgBody,
			csproto.csprotoMacros.CS_REQ_ROOM_OPERATE);
	}

	private bool OnNotifyRoomOperateAsk(IEvent evt) {
		var rspMsg = (CNetSysEvent)evt;
		var operInfo = rspMsg.mMsg.stBody.stNotifyRoomOperateAsk;
		// Asks go to every client, but only the target of the ask opens a dialog; everyone else
		// ignores it.
		if (operInfo.ullOperateeId != CPartyEnterSys.SelfID) {
			return true;
		}
		var msgSys = CGameRoot.GetGameSystem<MessageBoxSys>();
		var cfg = CGameSystem.RecordSys.GetRecord<ResTable.RoomAction_Client>(
			CRecordMgrSys.cIdxRoomAction,
			(short)operInfo.bActionId);
		if (cfg == null) {
			return true;
		}
		var roleSys = CGameRoot.GetGameSystem<CPartyRoleSys>();
		var roleOper = roleSys.GetRole(operInfo.ullOperatorId);
		var roleOpee = roleSys.GetRole(operInfo.ullOperateeId);
		if (roleOper == null || roleOpee == null) {
			return true;
		}

		var txtTitleId = "交互请求";
		var refName = roleOper.Name;
		var selfName = roleOpee.Name;
		// The configured request text is a format string where {0} receives the asker's name and
		// {1} receives this player's name.
		var txtContentId = string.Format(
			CUtility.TdrBytesToString(cfg.szReqText),
			refName, selfName);

		msgSys.Show(
			txtTitleId,
			txtContentId,
			(EMsgBoxBtnType btnType, bool hideByCode) => {
				// Response to server
				var msgBody = new csproto.CSMsgReqBody();
				msgBody.construct(csproto.csprotoMacros.CS_REQ_ROOM_OPERATE);
				msgBody.stRoomOperate.bActionId = operInfo.bActionId;
				// Any button other than Yes sends state 3, so closing the box any other way counts
				// as a refusal.
				msgBody.stRoomOperate.bActionState =
					btnType == EMsgBoxBtnType.Yes ? (byte)2 : (byte)3; // Yes为同意交互，No为拒绝交互
				msgBody.stRoomOperate.ullOperateeId = operInfo.ullOperateeId;
				msgBody.stRoomOperate.ullOperatorId = operInfo.ullOperatorId;
				msgBody.stRoomOperate.ullPartyID = operInfo.ullPartyID;
				CGameSystem.NetSys.SendMsg(
					ENetConnectType.RoomConnection,
					msgBody,
					csproto.csprotoMacros.CS_REQ_ROOM_OPERATE);
			}
		);
		return true;
	}

	private bool OnNotifyRoomOperateResult(IEvent evt) {
		var rspMsg = (CNetSysEvent)evt;
		return true;
	}

	// 玩家交互通知
	public bool OnNotifyRoomOperate(IEvent evt) {
		UnityEngine.Debug.Log("OnNotifyRoomOperate");
		var rspMsg = (CNetSysEvent)evt;
		var operate = rspMsg.mMsg.stBody.stNotifyRoomOperate;

		// The scene config is fetched on first use and cached; if the current scene has none,
		// every notification is dropped.
		if (mSceneCfg == null) { // lazy initialization
			mSceneCfg = CPartySceneCfg.GetCurSceneCfg();
		}
		if (mSceneCfg == null) {
			return true;
		}

		// 寻找该ACTION的取景场景
		var desc = CGameSystem.RecordSys.GetRecord<ResTable.RoomAction_Client>(
			CRecordMgrSys.cIdxRoomAction,
			(short)operate.bActionId);
		if (desc == null) {
			UnityEngine.Debug.LogError(
				"OnNotifyRoomOperate Invaild ActionId: " + operate.bActionId);
			return true;
		}
		// 取景场景Invalid范围检查
		if (desc.bSceneID > 0
			&& (desc.bSceneID - 1) >= mSceneCfg.mChildScene.Length) {
			// bSceneID is 1-based with 0 meaning no child scene, so with 3 child scenes the valid
			// ids are 0 to 3 and id 4 fails because 4 - 1 >= 3.
			UnityEngine.Debug.LogError(
				"OnNotifyRoomOperate Invaild bSceneID: " + desc.bSceneID);
			return true;
		}

		// 是否显示交互
		bool doShow = false;
		// 配置为只显示本人相关的交互
		if (desc.bOnlyShowRelevant > 0) {
			var selfId = CPartyEnterSys.SelfID;
			// With bOnlyShowRelevant set, the show plays only when this player is the operator or
			// the operatee.
			doShow = operate.stOperateInfo.ullOperatorId == selfId
				|| operate.stOperateInfo.ullOperateeId == selfId;
		} else {
			doShow = true;
		}

		// 互动目标角色必须都已经有CPartyRole
		var roleSys = CGameRoot.GetGameSystem<CPartyRoleSys>();
		var roleOper = roleSys.GetRole(operate.stOperateInfo.ullOperatorId);
		var roleOpee = roleSys.GetRole(operate.stOperateInfo.ullOperateeId);
		// Returns false rather than true when either role has not been created yet on this client.
		if (roleOper == null || roleOpee == null) {
			return false;
		}

		// 3d角色动作和UI表演
		if (doShow) {
			this.DoInterShow(desc, operate);
		}
		return true;
	}

	// 送礼
	public bool OnNotifyRoomSendGift(IEvent evt) {
		var rspMsg = (CNetSysEvent)evt;
		var operate = rspMsg.mMsg.stBody.stNotifyRoomSendGift;
		return true;
	}

	// 交互 请求response
	public bool OnResRoomOperate(IEvent evt) {
		var rspMsg = (CNetSysEvent)evt;
		return true;
	}

	// 触发交互UI表现
	public void DoInterShow(
		ResCfgType desc, 
		csproto.CSNotifyRoomOperate operate) {
		if (mSceneCfg == null) { // lazy initialization
			mSceneCfg = CPartySceneCfg.GetCurSceneCfg();
		}
		// 取景场景Invalid范围检查
		if (desc.bSceneID > 0
			&& (desc.bSceneID - 1) >= mSceneCfg.mChildScene.Length) {
			UnityEngine.Debug.LogError(
				"OnNotifyRoomOperate Invaild bSceneID: " + desc.bSceneID);
			return;
		}
		// 默认场景配置，0代表原位展示，不单独开子场景
		if (desc.bSceneID == 0) {
			// Id 0 plays in place, so nothing is queued and no child scene or camera change
			// happens.
			return;
		}

		// 动作触发CoRoutine
		// 该CoRoutine内顺序触发交互
		// 1个CoRoutine内禁止发生冲突情况，有冲突则丢弃
		this.mShowQueue.Enqueue(operate);
		// If the coroutine is already running, its while loop picks up the newly queued entry
		// after the current show ends.
		if (!this.mShowCoRuning) {
			StartCoroutine(this.InterShowCo());
		}
	}

	private IEnumerator InterShowCo() {
		this.mShowCoRuning = true;
		// Entries are processed strictly in arrival order, and each runs its full duration before
		// the next one starts.
		while (this.mShowQueue.Count > 0) {
			var operate = this.mShowQueue.Dequeue();
			// 当前互动动作的取景场景描述
			var desc = CGameSystem.RecordSys.GetRecord<ResCfgType>(
				CRecordMgrSys.cIdxRoomAction,
				(short)operate.bActionId);
			if (desc == null) {
				// A missing record or role ends the whole loop, so entries still queued wait until
				// the next DoInterShow restarts the coroutine.
				break;
			}
			CPartyRoleSys roleSys = CGameRoot.GetGameSystem<CPartyRoleSys>();
			CPartyRole oper = roleSys.GetRole(operate.stOperateInfo.ullOperatorId);
			CPartyRole opee = roleSys.GetRole(operate.stOperateInfo.ullOperateeId);
			// 互动角色必须都已经有CPartyRole
			if (oper == null || opee == null) {
				break;
			}
			// 创建新的Role
			CCharacter charOper = this.mShowOper = CCharacter.Create(oper.mId, oper.mGender, oper.mIsSelf);
			charOper.AvatarList.AddRange(oper.Character.AvatarList);
			charOper.ChangeShowLevel(EAvatarShowLevel.Full);
			CCharacter charOpee = this.mShowOpee = CCharacter.Create(opee.mId, opee.mGender, opee.mIsSelf);
			charOpee.AvatarList.AddRange(opee.Character.AvatarList);
			charOpee.ChangeShowLevel(EAvatarShowLevel.Full);
			// 设置位置，场景坐标无下标-1
			var sceneIdx = desc.bSceneID - 1;
			// sceneIdx is bSceneID - 1, which the range checks in the callers keep inside
			// mChildScene.
			charOper.RootObj.transform.position = mSceneCfg.mChildScene[sceneIdx].mOperPos.position;
			charOper.RootObj.transform.rotation = mSceneCfg.mChildScene[sceneIdx].mOperPos.rotation;
			charOpee.RootObj.transform.position = mSceneCfg.mChildScene[sceneIdx].mOpeePos.position;
			charOpee.RootObj.transform.rotation = mSceneCfg.mChildScene[sceneIdx].mOpeePos.rotation;
			// 等待新角色创建完毕
			while (!charOper.mAvatar.IsCreated() || !charOpee.mAvatar.IsCreated()) {
				// Waits one frame at a time until both copied avatars report that they are
				// created, because behaviours are attached only after that.
				yield return null;
			}
			// 挂载角色behavior
			CBehavSys behavSys = CGameRoot.GetGameSystem<CBehavSys>();
			// Operator and operatee each get their own behaviour id from the action record, which
			// is attached and then executed.
			behavSys.AttachBehav(charOper, (uint)desc.iBehavID1);
			behavSys.AttachBehav(charOpee, (uint)desc.iBehavID2);
			// 触发干净的角色动作behavior
			charOper.BehavContainer.DoExcBehav((uint)desc.iBehavID1, null);
			charOpee.BehavContainer.DoExcBehav((uint)desc.iBehavID2, null);
			// 准备子场景摄像机
			CPartyCamSys camSys = CGameRoot.GetGameSystem<CPartyCamSys>();
			// The child-scene camera stays in use for iDuration milliseconds (2500 gives 2.5
			// seconds). PartyInterShowStart and PartyInterShowEnd bracket that wait so input is
			// blocked only during the show.
			camSys.EnterChildSceneCam(
				mSceneCfg.mChildScene[sceneIdx].mCamPos,
				mSceneCfg.mChildScene[sceneIdx].mCamFov);
			// 禁止输入操作(手机点击屏幕，电视键盘操作)
			CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PartyInterShowStart));
			// 等持续时间
			yield return new WaitForSeconds(desc.iDuration / 1000.0f);
			// 回到场景内，退回场景摄像机
			camSys.LeaveChildSceneCam();
			// clean
			charOper.Clear();
			charOper = null;
			charOpee.Clear();
			charOpee = null;
			// 取消禁止输入状态
			CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PartyInterShowEnd));
		}
		// Reached only when the queue is empty or the loop broke early.
		this.mShowCoRuning = false;
	}

	public override void SysLeave() {
		// Nothing needs undoing unless a show coroutine is running.
		if (this.mShowCoRuning) {
			// Stopping mid-scene does here what the scene's own end does, and drops the scenes
			// queued after it.
			StopAllCoroutines();
			CGameRoot.GetGameSystem<CPartyCamSys>().LeaveChildSceneCam();
			// These are the copies from the scene in progress; the live roles are left untouched.
			this.mShowOper.Clear();
			this.mShowOpee.Clear();
			CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PartyInterShowEnd));
			this.mShowQueue.Clear();
			this.mShowCoRuning = false;
		}
	}

	private ulong GetPartyID() {
		CPartyEnterSys enterSys = CGameRoot.GetGameSystem<CPartyEnterSys>();
		// The party id is read from CPartyEnterSys on every request.
		return enterSys.mPartyID;
	}
}
