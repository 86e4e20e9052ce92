/*
 * Drives the on-screen interaction menu for one clicked party character. PopInterUI records the
 * target and places a circle over it. The interaction and gift panels then mark each list item
 * operable or not by comparing the target's gender with the player's own. Choosing an interaction
 * plays the show locally through CPartyInterSys.DoInterShow. Choosing a gift sends a server
 * request through CPartyInterSys.ReqOperate. SysEnter builds the UI from a prefab and fills the
 * gift list, SysLeave destroys it, and a PartyRoleOut event closes the menu if its target leaves.
 */
using UnityEngine;
using System.Collections.Generic;
using ResCfgType = ResTable.RoomAction_Client;

public class CPartyInterUISys : CGameSystem {

	private const string cRoleUIPrefabPath = "UI/RealTimeParty/RealTimeParty";
	private const float cUICenterHeight = 0.0f;

	private CCharacter mInterChar;
	/// <summary>
	/// Stays true from PopInterUI until CloseUI, including when PopInterUI returns early for lack
	/// of a skeleton.
	/// </summary>
	private bool mIsUIShowing;
	private CRealTimePartyInterUICtrl mInterUICtrl;

	public override SEventData[] GetEventMap() {
		return new SEventData[] {
			new SEventData(
				(int)ESysEvent.PartyRoleOut,
				this.OnPartyRoleOut),
		};
	}

	/// <summary> 交互界面可用 </summary>
	public bool IsUIShowing {
		get { return mIsUIShowing; }
	}

	/// <summary> 检查权限通过后，触发相关界面交互 </summary>
	public void PopInterUI(CCharacter interChar) {
		UnityEngine.Debug.Log("PopInterUI");
		mIsUIShowing = true;
		// Both panel callbacks use this target, and they do nothing while it is null.
		mInterChar = interChar;

		var skeletonCtrl = interChar.GetSkeletonCtrl();
		if (skeletonCtrl == null) {
			return;
		}
		
		CPartyCamSys camSys = CGameRoot.GetGameSystem<CPartyCamSys>();
		Camera cam = camSys.mMainCamera;
		Vector3 pos = skeletonCtrl.mCenter.position;
		pos.y = pos.y;
		// The screen-space point is shifted by half the screen size so that (0,0) is the screen
		// centre. For example, on a 1920x1080 screen, a point at (1200, 700) becomes (240, 160) as
		// the circle's local position.
		Vector3 viewportPos = cam.WorldToScreenPoint(pos);
		viewportPos.z = 0;

		viewportPos.x -= Screen.width / 2;
		viewportPos.y -= Screen.height / 2;
		mInterUICtrl.TweenCircle.transform.localPosition = viewportPos;
		mInterUICtrl.ShowCircle();
	}

	private void CloseUI(GameObject go) {
		this.mIsUIShowing = false;
		mInterUICtrl.Hide();

		// 通知Role重置Priority
		CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PartyInterUILeave));
	}

	#region initialize & release
	public override bool SysEnter() {
		var GO = (GameObject)Instantiate((GameObject)Resources.Load(cRoleUIPrefabPath));
		mInterUICtrl = GO.GetComponent<CRealTimePartyInterUICtrl>();
		mInterUICtrl.SpriteBtnInter_Listener.onClick = this.ShowInterPanel;
		mInterUICtrl.SpriteBtnGift_Listener.onClick = this.ShowGiftPanel;
		mInterUICtrl.InterClose_Listener.onClick = go => {
			mInterUICtrl.HideInterPanel();
		};
		mInterUICtrl.GiftClose_Listener.onClick = go => {
			mInterUICtrl.HideGiftPanel();
		};
		mInterUICtrl.Close_Listener.onClick = this.CloseUI;
		mInterUICtrl.InterListCtrl.OnItemOper = this.OnInterOper;
		mInterUICtrl.GiftListCtrl.OnItemOper = this.OnGiftOper;
		this.InitialGiftItems();		
		// Returning false is what the inline note calls keeping this overlay system instead of
		// removing it.
		return false; // overlay system not remove
	}

	/// <summary> 赠送列表初始化 </summary>
	private void InitialGiftItems() {
		var iconLoadReqList = new CLoadReqList();
		var table = CGameSystem.RecordSys.LoadTable<ResCfgType>(
			CRecordMgrSys.cIdxRoomAction);
		for (int i = 0; i < table.Count; i++) {
			var desc = table.GetRecord(i);
			// Only actions of type 2 get a gift list entry. Every added item gets exactly one icon
			// request, in the same order, which keeps the request index and item index aligned in
			// the callback below.
			if (desc.bActionType != 2) { // 送礼
				continue;
			}
			var ctrl = mInterUICtrl.GiftListCtrl.AddItem();
			ctrl.mActionId = desc.iID;
			// Every gift item is shown with the same fixed cost type and amount instead of values
			// from the record.
			ctrl.CostType = 1;
			ctrl.CostNum = 88888;
			ctrl.Name = CUtility.TdrBytesToString(desc.szName);
			// 图标
			iconLoadReqList.AddLoadRequest(
				CLoadReq.ForInternal(
				ELoadType.Icon,
				string.Format("gift/{0}.png", desc.iGiftID)));
		}
		// The callback may run after SysLeave has destroyed the UI, so it checks the control chain
		// first. It then assigns the icons by matching index and releases the request list.
		iconLoadReqList.mCallback = reqList => {
			// when icon load done
			if (mInterUICtrl == null || mInterUICtrl.GiftListCtrl == null
				|| mInterUICtrl.GiftListCtrl.mItems == null) {
				return;
			}
			for (int i = 0; i < iconLoadReqList.mList.Count; i++) {
				Texture tex = (Texture)iconLoadReqList.mList[i].mObject;
				if (i < mInterUICtrl.GiftListCtrl.mItems.Count) {
					mInterUICtrl.GiftListCtrl.mItems[i].Icon =
						(Texture)iconLoadReqList.mList[i].mObject;
				}
			}
			iconLoadReqList.Release();
		};
		CGameSystem.ResourceSys.AddLoadRequestList(iconLoadReqList);
		mInterUICtrl.GiftListCtrl.Initial();
	}
	#endregion // initialize & release

	public override void SysLeave() {
		if (mInterUICtrl != null) {
			// Textures are released before the object is destroyed. Nulling the field also makes a
			// late icon callback return early.
			mInterUICtrl.ReleaseTexture();
			Destroy(mInterUICtrl.gameObject);
			mInterUICtrl = null;
		}
	}
	#region UI callbacks
	private void ShowInterPanel(GameObject go) {
		if (mInterChar == null) {
			return;
		}
		// Every entry is re-evaluated each time the panel opens, because the target can differ
		// from the last time.
		mInterUICtrl.InterListCtrl.FoldAll();
		PartyListItemUICtrl[] ctrlArray = mInterUICtrl.InterListCtrl.mItems;
		for (int i = 0; i < ctrlArray.Length; i++) {
			// 根据性别关系过滤
			var record = CGameSystem.RecordSys.GetRecord<ResCfgType>(
				CRecordMgrSys.cIdxRoomAction,
				ctrlArray[i].mActionId);
			if (record == null) {
				ctrlArray[i].Operable = false;
				continue;
			}
			// 同性关系过滤
			if (record.bIsSameSex == 0 && mInterChar.Gender ==
				this.GetSelfGender()) {
				ctrlArray[i].Operable = false;
				continue;
			}
			// 异性关系过滤
			if (record.bIsNotSameSex == 0 && mInterChar.Gender !=
				this.GetSelfGender()) {
				ctrlArray[i].Operable = false;
				continue;
			}
			ctrlArray[i].Operable = true; // 可选
		} // for each item
		mInterUICtrl.ShowInterPanel();
	}

	private void ShowGiftPanel(GameObject go) {
		if (mInterChar == null) {
			return;
		}
		// 展开所有条目
		mInterUICtrl.GiftListCtrl.FoldAll();
		// 检查是否可以送礼
		List<PartyListItemUICtrl> ctrlArray = mInterUICtrl.GiftListCtrl.mItems;
		// Applies the same gender filter as ShowInterPanel, but to the gift list, which is a List
		// rather than an array.
		for (int i = 0; i < ctrlArray.Count; i++) {
			// 根据性别关系过滤
			var record = CGameSystem.RecordSys.GetRecord<ResCfgType>(
				CRecordMgrSys.cIdxRoomAction,
				ctrlArray[i].mActionId);
			if (record == null) {
				ctrlArray[i].Operable = false;
				continue;
			}
			// 同性关系过滤
			if (record.bIsSameSex == 0 && mInterChar.Gender ==
				this.GetSelfGender()) {
				ctrlArray[i].Operable = false;
				continue;
			}
			// 异性关系过滤
			if (record.bIsNotSameSex == 0 && mInterChar.Gender !=
				this.GetSelfGender()) {
				ctrlArray[i].Operable = false;
				continue;
			}
			ctrlArray[i].Operable = true; // 可选
		} // for each item
		mInterUICtrl.ShowGiftPanel();
	}

	private void OnInterOper(int actionId) {
		UnityEngine.Debug.Log(
			string.Format(
			"OnInterOper actionId {0}, charId {1}",
			actionId, mInterChar.Id)
		);
		var sys = CGameRoot.GetGameSystem<CPartyInterSys>();
		// table & code integrity
		var desc = CGameSystem.RecordSys.GetRecord<ResCfgType>(
			CRecordMgrSys.cIdxRoomAction, actionId);
		if (desc == null) {
			UnityEngine.Debug.LogError(
				"OnInterOper Invaild ActionId: " + actionId);
			return;
		}
		// 为了让交互立即响应UI，这里用一个假Response
		var faKeMsg = new csproto.CSNotifyRoomOperate();
		faKeMsg.bActionId = (byte)actionId;
		faKeMsg.stOperateInfo.ullOperatorId = 1;
		faKeMsg.stOperateInfo.ullOperateeId = mInterChar.Id;
		sys.DoInterShow(desc, faKeMsg);
	}

	private void OnGiftOper(int actionId) {
		UnityEngine.Debug.Log(
			string.Format(
			"OnGiftOper actionId {0}, charId {1}",
			actionId, mInterChar.Id)
		);
		var desc = CGameSystem.RecordSys.GetRecord<ResCfgType>(
			CRecordMgrSys.cIdxRoomAction, actionId);
		if (desc == null) {
			return;
		}
		var sys = CGameRoot.GetGameSystem<CPartyInterSys>();
		// The gift id from the record is sent as the request's data id, and this player is the
		// operator.
		sys.ReqOperate(actionId, mInterChar.Id, desc.iGiftID);
	}
	#endregion // UI callbacks

	private CommonEnum.Sex GetSelfGender() {
		// Returns Male regardless of the player, and both gender filters compare against this
		// value.
		return CommonEnum.Sex.Male;
	}

	public bool OnPartyRoleOut(IEvent evt) {
		ulong roleId = (ulong)evt.GetParam1();
		// Only the current target leaving matters. Returning false leaves the event for other
		// handlers as this code does elsewhere.
		if (mInterChar != null && mInterChar.Id == roleId) {
			mInterChar = null;
			if (mIsUIShowing) {
				this.CloseUI(null);
			}
		}
		return false;
	}
}
