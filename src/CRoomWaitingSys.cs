/*
 * Runs the waiting room of a multiplayer room. On entry it spawns the room UI, puts a 3D avatar
 * for each entry of mRoomData.mPlayerDic on a scene anchor named P1 to P4, and wires the buttons
 * to handlers that send guaranteed requests to the server. Server notices bound in GetEventMap
 * (player join or leave, owner change, seat lock, ready state, room name and password, game start)
 * update mRoomData first and then refresh avatars, effects and buttons. The local player's mOwner
 * flag decides which buttons show and whether clicks may lock seats, and clicks on avatars open
 * one shared info panel whose target is mlastuid. SysEnter reads mRoomData, so EnterWaitingRoom
 * stores it before it switches to the RoomWaitingSys state; SysLeave and a successful start
 * request copy the players into actor data that GetActorDataList returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//房间等待系统
public class CRoomWaitingSys : CGameSystem, IActorDataContainer
{
    /// <summary>
    /// Picks which fixed system line ShowChartMsg posts to chat. Any other value makes ShowChartMsg
    /// return without posting.
    /// </summary>
    private enum EChartMsgType
    {
        EAutoStart,
        ECancleAutoStart,
        ELastAllReady
    }

    /// <summary>
    /// VIP levels 6 to 9 show the VIP badge with the raw level. From csvipshowlevel (10) up, the
    /// SVIP badge shows instead and counts from 1, so level 12 shows as 3.
    /// </summary>
    private const int cvipshowlevel = 6;
    private const int csvipshowlevel = 10;
    /// <summary>
    /// Resources paths. The room prefab is loaded in SysEnter, the invite window and its rows when
    /// the invite list opens.
    /// </summary>
    public const string cUIPerfabPath = "UI/WaitingRoom/WaitingRoom";
    public const string cUIPerfabInvtePath = "UI/WaitingRoom/Invite";
    public const string cUIPerfabInvteItemPath = "UI/WaitingRoom/InviteItem";
    /// <summary>
    /// Root of the instantiated room prefab. mUICtrl is the WaitingRoomCtrl found under it.
    /// </summary>
    private GameObject mWaitingRoomGameObj;
    private WaitingRoomCtrl mUICtrl;
    private InviteCtrl mUIInvteCtrl;
    /// <summary>
    /// Seat anchors, filled in SysEnter and indexed by seat number in the lock handlers. An entry
    /// is added only for an anchor that was found, so list index equals seat number only when every
    /// earlier anchor exists.
    /// </summary>
    List<CRoomAvatarPosControl> mRoomAvatarPosCtrl = new List<CRoomAvatarPosControl>();
    /// <summary>
    /// Set from CCameraMgr in SysEnter, or lazily from the object named "Main Camera" while still
    /// null. It aims the click raycasts and positions the info panel.
    /// </summary>
    private Camera mAvatarCamera;
    /// <summary>
    /// Set by EnterWaitingRoom. Its mPlayerDic, keyed by account id, is the source every UI refresh
    /// in this class reads.
    /// </summary>
    private CRoomData mRoomData;
    /// <summary>
    /// Written by ReadyForGame and CannelForGame. NetRequest_ReadyState takes the state to request
    /// from the player's mReady flag, not from this field.
    /// </summary>
    private bool mbReadyState;
    /// <summary>
    /// True between SysEnter and SysLeave. AddPlayer builds an avatar, and
    /// NetResponse_NotifyOwnerChg refreshes the UI, only while this is true.
    /// </summary>
    private bool mInWaitingroom;
    /// <summary>
    /// Set when the owner presses Begin during the room hall guide. BeginGame then returns at once
    /// for the rest of the visit, until SysEnter clears it.
    /// </summary>
    private bool m_bHitGuider = false;
    /// <summary>
    /// Cleared by BeginGame and grown by SysUpdate during preload to drive the progress bars shown
    /// for other players.
    /// </summary>
    private float mTimeDel;

    /// <summary>
    /// Lets the guide branch in BeginGame run once per visit; SysEnter sets it back to true.
    /// </summary>
    private bool m_bRoomHallGuider = true;
    //房间等待玩家信息UI
    //包括查看玩家信息、更改房主、邀请好友、踢出房间等
    private string cPlayInfoPrefabText = "UI/WaitingRoom/PlayerUIInfo";
    /// <summary>
    /// One info panel shared by all avatars. UpdatePlayerUIInfoCtrl creates it on first need, and
    /// SysLeave destroys it.
    /// </summary>
    private CRoomPlayerUI mPlayInfoCtrl;
    //对应的头像信息是否为显示
    private bool mIsPlayInfoShowing;
    /// <summary>
    /// Account id of the avatar clicked last, or 0 before any click. It is the target of kick,
    /// owner change, follow, chat, gift and profile actions.
    /// </summary>
    private ulong mlastuid;

    /// <summary>
    /// Room hall players from the latest GetRoomHallPlayers reply. It is cleared before each
    /// request and filled in the reply callback.
    /// </summary>
    private List<csproto.CSRoomHallPlayer> mRoomHallPlayerList = new List<csproto.CSRoomHallPlayer>();
    /// <summary>
    /// Ids ticked in the invite window. SelectBtn keeps it free of duplicates, and
    /// GetRoomHallPlayers empties it on each refresh.
    /// </summary>
    private List<ulong> mInviteList = new List<ulong>();
    /// <summary>
    /// Row controls in the invite grid. They are destroyed before each refresh and in SysLeave.
    /// </summary>
    private List<InviteItemCtrl> mRoomHallPlayerItemList = new List<InviteItemCtrl>();
    private string cgiftpath = "UI/Gift/GiftListUIPrefab";
    public GameObject m_GiftUIObj;

    /// <summary>
    /// Built by SetBeginGameActorData and handed out through GetActorDataList. It stays null until
    /// that first runs.
    /// </summary>
    CActorSys.CActorDataList mBeginGameActorData;
    /// <summary>
    /// Scratch list reused by Reset for the ids that left the room.
    /// </summary>
    private List<ulong> mRemvelist = new List<ulong>();
    
    #region 属性
    public CRoomData RoomData { get { return mRoomData; } }
    #endregion

    //事件
    #region 重载方法   

    public override SEventData[] GetEventMap()
    {
        // Each entry binds an event id to a handler. Every handler listed here returns false.
        return new SEventData[]
        {
            new SEventData((int)ESysEvent.AwakeFromPauseEnd, OnGameReture),
            new SEventData(csproto.csprotoMacros.CS_RES_NEW_NOTIFY_PLAYER_CHG, NetResponse_NotifyPlayerChg),
            new SEventData(csproto.csprotoMacros.CS_RES_NEW_NOTIFY_OWNER_CHG, NetResponse_NotifyOwnerChg),
            new SEventData(csproto.csprotoMacros.CS_RES_NEW_NOTIFY_POSITION_LOCK, NetResponse_NotifyPositionLock),
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_ROOM_READY_STATE, NetResponse_NotifyReadyState),
            new SEventData(csproto.csprotoMacros.CS_RES_START_ROOMGAME, NetResStartRoomGame),
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_ROOMGAME_BEGIN, NetResponse_NotifyRoomGameStart),
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_ROOM_GAMEINFO, NetResponse_NotifyRoomGameInfo),
            new SEventData(csproto.csprotoMacros.CS_RES_NEW_NOTIFY_CHG_ROOMNAME, NetResponse_NotifyRoomName),
            new SEventData(csproto.csprotoMacros.CS_RES_NEW_NOTIFY_CHG_ROOMPW, NetResponse_NotifyRoomPassword),
            new SEventData((int)ESysEvent.NetDisconnected, OnNetDisConnected),
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_CANCEL_AOTU_GAME_START, OnNotifyCancleAutoGameStart),
        };
    }

    //请求取消自动开始游戏
    private void RequestCancleAutoGameStart()
    {
        // Sent when the owner turns down the auto-start box. It uses plain SendMsg with no reply
        // callback, unlike the guaranteed sends used elsewhere in this class.
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_CANCEL_AOTU_GAME_START);
        CGameSystem.NetSys.SendMsg(body, csproto.csprotoMacros.CS_REQ_CANCEL_AOTU_GAME_START);
    }
    //通知取消自动开始消息
    private bool OnNotifyCancleAutoGameStart(IEvent evt)
    {
        // The server's notice that auto-start was cancelled only adds a line to chat. No room
        // state changes here.
        ShowChartMsg(EChartMsgType.ECancleAutoStart);
        return false;
    }

    //使用操作强制结束
    private bool OnNetDisConnected(IEvent evt)
    {
		// Disconnects that arrive while this system is inactive are left to other handlers.
		if (SysEnabled == false)
		{
			return false;
		}
		
        CSystemEvent evt2 = evt as CSystemEvent;
        if (evt2 == null)
        {
            return false;
        }

        // Param1 carries the connection type. Only losing the main connection drops the player
        // back to login.
        ENetConnectType eConnectType = (ENetConnectType)(int)evt2.GetParam1();
        if (eConnectType != ENetConnectType.MainConnection)
        {
            return false;
        }

        // With no message box, nothing happens. The box's callback ignores which button was
        // pressed: it always clears room data and switches to Login.
        if (null != msgBox)
        {
            msgBox.ShowOK("提示", "与服务器断开连接，请重新登录！", delegate(EMsgBoxBtnType btnType, bool hideByCode)
            {
                ClearData();
                CGameRoot.SwitchToState(EStateType.Login);
            });
        }

        return false;
    }

    /// <summary>
    /// Builds the waiting room for the current mRoomData: loads the UI prefab and binds its
    /// buttons, hides the two scene cameras, shows each seat's open or closed effect, creates
    /// avatars that don't exist yet, then refreshes labels, buttons and owner effects. Non-owners
    /// also get their ready buttons and ready effects, plus the auto-start notice when everyone is
    /// already ready.
    /// </summary>
    public override bool SysEnter()
    {
        // A new visit lets the room hall guide run once more from BeginGame.
        m_bRoomHallGuider = true;
        m_bHitGuider = false;
        mInWaitingroom = true;
        var asset = Resources.Load(cUIPerfabPath, typeof(GameObject));
        mWaitingRoomGameObj = (GameObject)Object.Instantiate(asset);
        mUICtrl = mWaitingRoomGameObj.GetComponentInChildren<WaitingRoomCtrl>();
        // Must come after mUICtrl is assigned, since every binding dereferences it.
        SetEvent();

        // 关闭底层摄像机
        GameObject camObj = GameObject.Find("Camera_piano");
        // Scene cameras found by name are deactivated so only the room view renders; a missing
        // object is skipped.
        if (camObj)
        {
            camObj.SetActive(false);
        }

        GameObject mainCamAnimObj = GameObject.Find("Main CameraAnimCtrl");
        if (mainCamAnimObj)
        {
            mainCamAnimObj.SetActive(false);
        }

        // Kept across visits; only fetched when no camera is cached yet.
        if (mAvatarCamera == null)
        {
            CCameraMgr cs = CGameRoot.GetGameSystem<CCameraMgr>();
            mAvatarCamera = cs.GetAvatarCam();
        }

        // Cleared first so a second visit doesn't append the anchors again after the first visit's
        // entries.
        mRoomAvatarPosCtrl.Clear();
        // Four seats with 0-based index i map to anchors P1 to P4. bIsClose 0 means open and shows
        // mShowEffect; any other value shows mHideStopEffect.
        for (int i = 0; i < 4; i++)
        {
            GameObject avatarPosObj = GameObject.Find("P" + (i + 1).ToString());
            if (avatarPosObj != null)
            {
                CRoomAvatarPosControl avatarPosCtrl = avatarPosObj.GetComponent<CRoomAvatarPosControl>();
                mRoomAvatarPosCtrl.Add(avatarPosCtrl);
                csproto.CSPositionInfo posInfo = mRoomData.GetPosiontionItem(i);
                if(posInfo.bIsClose == 0) 
                {
                    avatarPosCtrl.mShowEffect.SetActive(true);
                    avatarPosCtrl.mHideStopEffect.SetActive(false);
                }
                else
                {
                    avatarPosCtrl.mShowEffect.SetActive(false);
                    avatarPosCtrl.mHideStopEffect.SetActive(true);
                }
            }
        }

        int avatarCount = 0;
        // Places every player on the anchor for mPlayerIdx; seat index 2, for example, goes to P3.
        foreach (var item in mRoomData.mPlayerDic)
        {
            GameObject avatarPos = GameObject.Find("P" + (item.Value.mPlayerIdx + 1).ToString());
            // A player whose anchor is missing is skipped and gets no avatar or panel here.
            if (avatarPos == null) //如果没有位置则跳过出错
            {
                avatarCount++;
                continue;
            }

            // Avatars that already exist are kept, so only players without a character are built
            // again.
            if (item.Value.mCharacter == null)
            {
                // The shared Player record is overwritten with the sex and worn equipment stored
                // in the room data, so CreateAvatar dresses the model as the server reported.
                Player p = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(item.Value.mId);
                p.sex = (CommonEnum.Sex)item.Value.mSex;
                p.mEquipList.Clear();
                for (int i = 0; i < item.Value.mWearEquip.bCount; i++)
                {
                    p.mEquipList.Add(item.Value.mWearEquip.Equip[i]);
                }
                item.Value.mCharacter = CreateAvatar(p);

                // Parented to the seat with zeroed local position and rotation, so the avatar
                // stands exactly on the anchor and faces its direction.
                item.Value.mCharacter.RootObj.transform.parent = avatarPos.transform;
                item.Value.mCharacter.RootObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                item.Value.mCharacter.RootObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                item.Value.mCharacter.Name = "XX"; //解决Name值赋值遇到初始化问题的BUG
                item.Value.mCharacter.mCurShowLevel = EAvatarShowLevel.Full; 
                // The click raycasts in ProceessInput need a collider on the avatar to hit.
                item.Value.mCharacter.CreateCollider();
                item.Value.mCharacter.ShowHeadInfo();
                ulong selfid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
                // Only the local player's avatar gets the self colour.
                if (selfid == item.Key)
                {
                    item.Value.mCharacter.SetSelfColor();
                }
                
				CCameraMgr cs = CGameRoot.GetGameSystem<CCameraMgr>();
                item.Value.mCharacter.HeadInfoCtrl.mCamera = cs.GetAvatarCam();

                // The seat effect is attached to the first SkeletonCtrl in the model's hierarchy;
                // models without one get no effect.
                SkeletonCtrl skeleton = item.Value.mCharacter.mAvatar.mAvatarModel.GetComponentInChildren<SkeletonCtrl>();
                if (skeleton != null) 
                {
                    item.Value.mCharacter.mAvatar.AddEffect("eff_model_01", skeleton.transform);
                }

                avatarCount++;
            }
            // Runs for every player, including ones whose avatar already existed. It moves the one
            // shared panel to each in turn, and the block below then hides it.
            ShowPlayerUIInfo(item.Value.mCharacter);
            // Progress bars stay hidden until a start locks the controls or preload begins.
            item.Value.mCharacter.HeadInfoCtrl.mSlider.gameObject.SetActive(false);
        }

        UpdateUI();

        // invite button and change button auth
        SetInviteButtonVisible();
        // The panel was left on the last avatar by the loop, so it is hidden until a click opens
        // it.
        if (PlayInfoCtrl)
        {
            PlayInfoCtrl.gameObject.active = false;
        }
        UpdateGameInfo();
        mUICtrl.mModifyRoomSprite.gameObject.SetActive(false);

        UpdateOwnerUI(); //更新房间UI

        // Enables the controls this role may use and hides every progress bar.
        SetBeginControl(true);

        // Non-owners get Ready or Cancel to match their current flag and the ready effect on each
        // avatar. They also get the auto-start notice if everyone is already ready on entry.
        if (!IsOwner()) //如果不是房主则帮忙准备
        {
            UpdateReadyUI(CGameSystem.GetSelfID());
            UpdateRoomStateEffect();

            if (mRoomData.IsAllReady() == true)
            {
                ShowChartMsg(EChartMsgType.EAutoStart);
            }
        }
        return false;
    }//SysEnter

    //创建入口
    public void SetEvent()
    {
        // Most bindings replace onClick. The back button uses EventDelegate.Add, which appends
        // Back to its delegate list.
        mUICtrl.eventListener_Button_Invite.onClick = Invite;
        EventDelegate.Add(mUICtrl.button_Back.onClick, Back);
        mUICtrl.eventListener_Button_Begin.onClick = BeginGame;
        mUICtrl.eventListener_Button_Ready.onClick = ReadyForGame;
        mUICtrl.eventListener_Button_Cannel.onClick = CannelForGame;
        mUICtrl.eventListener_Button_Change.onClick = ChangeGameInfo;
        mUICtrl.eventListener_Container_Change.onClick = ChangeGameInfo;
        mUICtrl.eventListener_Button_Modify.onClick = ModifyRoomInfo;
        mUICtrl.eventListener_Button_CloseRoomInfo.onClick = ModifyClose;
        mUICtrl.eventListener_Button_CancelRoomInfo.onClick = ModifyClose;
        mUICtrl.eventListener_Button_ConfirmRoomInfo.onClick = ModifyConFirm;

        mUICtrl.m_ShowSingleChatClick.onClick = ShowChatBox; //私聊框

    }//SetEvent

    /// <summary>
    /// Song and mode can be changed only by the owner, and only while no track preload is running.
    /// </summary>
    private void ChangeGameInfo(GameObject go)
    {
        CRoomPreLoadSys pls = CGameRoot.GetGameSystem<CRoomPreLoadSys>();
        if (!pls.mLoading)
        {
            ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            if (mRoomData.mPlayerDic.ContainsKey(selfId) && mRoomData.mPlayerDic[selfId].mOwner == true)
            {
                CGameRoot.SwitchToState(EStateType.RoomSelectSong);
            }
        }
    }

    //修改房间信息
    private void ModifyRoomInfo(GameObject go)
    {
        // Prefills the dialog from the shown name and the stored password bytes.
        mUICtrl.mModifyRoomName.text = mUICtrl.mLabelRoomName.text;
        mUICtrl.mModifyRoomPassword.text = CUtility.TdrBytesToString(RoomData.mNewRoomData.szPasswd);
        mUICtrl.mModifyRoomSprite.gameObject.SetActive(true);
    }

    private void ModifyClose(GameObject go)
    {
        mUICtrl.mModifyRoomSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both requests go out on their own, and each is skipped when its field did not change. The
    /// dialog closes at once without waiting for either reply.
    /// </summary>
    private void ModifyConFirm(GameObject go)
    {
        ModifyRoomName();
        ModifyRoomPassword();
        mUICtrl.mModifyRoomSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends only when the typed password differs from the stored one. The local bytes are updated
    /// only on a reply with iResult 0; other replies, and transport failures, leave the stored
    /// password as it was.
    /// </summary>
    public void ModifyRoomPassword()
    {
        string password = CUtility.TdrBytesToString(mRoomData.mNewRoomData.szPasswd);
        if (password.Equals(mUICtrl.mModifyRoomPassword.text) == true)
        {
            return;
        }
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.construct(csproto.csprotoMacros.CS_REQ_NEW_CHG_ROOMPW);
        CUtility.StringToTdrBytes(reqBody.stChgRoomPW.szPasswd, mUICtrl.mModifyRoomPassword.text);
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_CHG_ROOMPW,
                                                   reqBody,
                                                   csproto.csprotoMacros.CS_RES_NEW_CHG_ROOMPW,
                                                   delegate(bool success, CNetSysEvent netEvt)
                                                   {
                                                       //网络通信正常时，有返回结果
                                                       if (success == true)
                                                       {
                                                           if (netEvt.mMsg.stBody.stChgRoomPW.iResult != 0)
                                                           {
                                                               return;
                                                           }

                                                           CUtility.StringToTdrBytes(RoomData.mNewRoomData.szPasswd, mUICtrl.mModifyRoomPassword.text);
                                                       }
                                                   }
        );
    }

    /// <summary>
    /// Same flow as ModifyRoomPassword. On a reply with iResult 0 it also writes the new name into
    /// the room name label, since a new name is visible while a password is not.
    /// </summary>
    public void ModifyRoomName()
    {
        string roomName = CUtility.TdrBytesToString(mRoomData.mNewRoomData.szRoomName);
        if (roomName.Equals(mUICtrl.mModifyRoomName.text) == true)
        {
            return;
        }
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.construct(csproto.csprotoMacros.CS_REQ_NEW_CHG_ROOMNAME);
        CUtility.StringToTdrBytes(reqBody.stChgRoomName.szRoomName, mUICtrl.mModifyRoomName.text);
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_CHG_ROOMNAME,
                                                   reqBody,
                                                   csproto.csprotoMacros.CS_RES_NEW_CHG_ROOMNAME,
                                                   delegate(bool success, CNetSysEvent netEvt)
                                                   {
                                                       //网络通信正常时，有返回结果
                                                       if (success == true)
                                                       {
                                                           if (netEvt.mMsg.stBody.stChgRoomName.iResult != 0)
                                                           {
                                                               return;
                                                           }
                                                           CUtility.StringToTdrBytes(RoomData.mNewRoomData.szRoomName, mUICtrl.mModifyRoomName.text);
                                                           mUICtrl.mLabelRoomName.text = mUICtrl.mModifyRoomName.text;
                                                       }
                                                   }
        );
    }

    /// <summary>
    /// Binds the info panel buttons: mListenBlack kicks, mListenTick hands over ownership,
    /// mListenSee follows, mListenGift gifts, mListenChat opens chat and mListenFrined opens the
    /// profile. Every handler acts on mlastuid.
    /// </summary>
    public void SetPlayerEvent()
    {
        mPlayInfoCtrl.mListenBlack.onClick = KickPlayer;
        mPlayInfoCtrl.mListenTick.onClick = ChangeOwner;
        mPlayInfoCtrl.mListenSee.onClick = CarePlayer;
        mPlayInfoCtrl.mListenGift.onClick = GiveGift;
        mPlayInfoCtrl.mListenChat.onClick = ShowChat;
        mPlayInfoCtrl.mListenFrined.onClick = SeeInfo;
    }

    /// <summary>
    /// Owners and non-ready players leave at once. A ready non-owner must confirm first. Both
    /// lookups index mPlayerDic with the local id, so the local player must be in the room.
    /// </summary>
    public void Back()
    {
        MessageBoxSys msgBoxSys = CGameRoot.GetGameSystem<MessageBoxSys>();
        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        if (mRoomData.mPlayerDic[selfId].mOwner == false)
        {
            if (mRoomData.mPlayerDic[selfId].mReady == true)
            {
                if (msgBoxSys != null)
                {
                    // Only Yes leaves. With no message box system, the ready non-owner stays in
                    // the room because the return below still runs.
                    msgBoxSys.Show("提示", "确定要退出房间，不一起愉快滴玩耍了吗？", delegate(EMsgBoxBtnType btnType, bool hideByCode)
                    {
                        if (btnType == EMsgBoxBtnType.Yes)
                        {
                            LeaveWaitingRoom();
                        }
                    });
                }
                return;
            }
        }
        LeaveWaitingRoom();
    }

    /// <summary>
    /// Coroutine run once from BeginGame during the room hall guide. It goes to MainPage when there
    /// is no guider system or guider flag 2 is off. Otherwise it waits frame by frame while flag 6
    /// stays on, then starts the rhythm guide with MainPage as the state to return to.
    /// </summary>
    private System.Collections.IEnumerator BeginERhythmGuider()
    {
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        if (null == guiderSys)
        {
            CGameRoot.SwitchToState(EStateType.MainPage);
            yield break;
        }

        if (false == guiderSys.m_bIsEnable[2])
        {
            CGameRoot.SwitchToState(EStateType.MainPage);
            yield break;
        }

        while (true == guiderSys.m_bIsEnable[6])
        {
            yield return null;
        }

        guiderSys.m_bIsShowing[2] = true;
        guiderSys.m_switchStateRecorder = EStateType.MainPage;
        guiderSys.TriggerGuider(EGuiderType.ERhythmGuider);
        guiderSys.m_isShowSkip = true;
    }

    /// <summary>
    /// Begin handler, also called with null when the owner accepts auto-start. During the room hall
    /// guide it only starts the guide chain and asks for its reward. Otherwise it locks the
    /// controls and either asks to start (owner) or sends a ready toggle (others).
    /// </summary>
    public void BeginGame(GameObject click)
    {
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        // The guide branch runs its body once per visit because m_bRoomHallGuider is cleared.
        // Later presses while the guide still shows simply return.
        if (null != guiderSys && guiderSys.m_bIsShowing[(int)EGuiderType.ERoomHallGuider])
        {
            if (m_bRoomHallGuider)
            {
                m_bRoomHallGuider = false;
                m_bHitGuider = true;

                StartCoroutine(BeginERhythmGuider());
            
                guiderSys.NetRequest_GetGuiderReward(ResTable.EResNewbieType.RES_NEWBIE_TYPE_ROOM_HALL, false);
            }
            return;
        }

        // Once the guide took over, Begin does nothing more for this visit.
        if (m_bHitGuider)
        {
            return;
        }

        // Controls are locked before the request goes out. NetRequest_EnterGame unlocks them again
        // when the server refuses.
        SetBeginControl(false); //开始游戏后开始隐藏UI
        // Restarts the counter behind the other players' progress bars.
        mTimeDel = 0.0f;
        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        if (mRoomData.mPlayerDic.ContainsKey(selfId))
        {
            if (mRoomData.mPlayerDic[selfId].mOwner == true)
            {
                // Sent only when the local player is in mPlayerDic; if not, nothing is sent and
                // the controls stay locked.
                NetRequest_EnterGame();
            }
            else
            {
                NetRequest_ReadyState();
            }
        }
    }

    /// <summary>
    /// NetRequest_ReadyState asks for the opposite of the current mReady. A click while the flag is
    /// already true therefore asks to drop ready.
    /// </summary>
    public void ReadyForGame(GameObject click)
    {
        mbReadyState = true;
        NetRequest_ReadyState();
    }

    //取消准备
    public void CannelForGame(GameObject click)
    {
        mbReadyState = false;
        NetRequest_ReadyState();
    }

    /// <summary>
    /// A full room shows a notice and stops. Otherwise the invite window is created once and
    /// reused, shown, and refilled from the server.
    /// </summary>
    public void Invite(GameObject click)
    {
        if (mRoomData.HaveSpace() == false)
        {
            MessageBoxSys msgBoxSys = CGameRoot.GetGameSystem<MessageBoxSys>();
            if (msgBoxSys != null)
            {
                msgBoxSys.ShowOK("提示", "房间已无空位，无法发送邀请", null);
            }
            return;
        }


        if (mUIInvteCtrl == null)
        {
            GameObject inviteList = (GameObject)Resources.Load(cUIPerfabInvtePath, typeof(GameObject));
            GameObject obj = (GameObject)Object.Instantiate(inviteList);
            mUIInvteCtrl = obj.GetComponentInChildren<InviteCtrl>();
            mUIInvteCtrl.mSpriteCloseEventListener.onClick = CloseInvite;
            mUIInvteCtrl.mSpriteEventListener.onClick = InvitePlayers;
        }
        mUIInvteCtrl.active = true;

        GetRoomHallPlayers();
    }
    /// <summary>
    /// The row is found through the clicked object's parent, so both row listeners must sit
    /// directly under the InviteItemCtrl object. Each click flips the highlight and adds or removes
    /// the id, and the Contains checks keep mInviteList unique.
    /// </summary>
    public void SelectBtn(GameObject click)
    {
        InviteItemCtrl ctrl = click.transform.parent.GetComponent<InviteItemCtrl>();
        if (ctrl)
        {
            if (ctrl.mSelectPressBtn.active == true)
            {
                ctrl.mSelectPressBtn.active = false;
                ctrl.mBgSelect.active = false;
                ctrl.mBgNormal.active = true;
                if (mInviteList.Contains(ctrl.mUid) == true)
                {
                    mInviteList.Remove(ctrl.mUid);
                }
            }
            else
            {
                ctrl.mSelectPressBtn.active = true;
                ctrl.mBgSelect.active = true;
                ctrl.mBgNormal.active = false;
                if (mInviteList.Contains(ctrl.mUid) == false)
                {
                    mInviteList.Add(ctrl.mUid);
                }
            }
        }
    }

    public void CloseInvite(GameObject click)
    {
        mUIInvteCtrl.active = false;
    }

    /// <summary>
    /// Sends every ticked id in one request; for example, three ticks give bCount 3 with
    /// AccountGid[0] to [2] filled in list order. With nothing ticked it sends nothing and shows no
    /// notice. The window stays open and the ticks stay set.
    /// </summary>
    public void InvitePlayers(GameObject click)
    {
        CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
        if (loginSys == null)
        {
            return;
        }
        CNetSys netSys = CGameRoot.GetGameSystem<CNetSys>();
        if (netSys == null)
        {
            return;
        }

        MessageBoxSys msgBox = CGameRoot.GetGameSystem<MessageBoxSys>();
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.construct(csproto.csprotoMacros.CS_REQ_INVITE_PLAYER_JOINROOM);
        if (mInviteList.Count > 0)
        {
            reqBody.stInvitePlayerJoinRoom.bCount = (byte)mInviteList.Count;
            for (int i = 0; i < mInviteList.Count; i++)
            {
                reqBody.stInvitePlayerJoinRoom.AccountGid[i] = mInviteList[i];
            }
            netSys.SendMsg(reqBody, csproto.csprotoMacros.CS_REQ_INVITE_PLAYER_JOINROOM);

            if (msgBox != null)
            {
                msgBox.ShowOK("提示", "邀请已发送", null);
            }
        }
    }

    /// <summary>
    /// Asks the server to kick the last clicked player. The panel hides at once, whatever the
    /// result. The avatar is removed only after a success reply.
    /// </summary>
    public void KickPlayer(GameObject click)
    {
        ReqNewChgKickPlayer(mlastuid);
        if (PlayInfoCtrl != null && PlayInfoCtrl.gameObject.active == true)
        {
            PlayInfoCtrl.gameObject.active = false;
        }
    }

    /// <summary>
    /// Asks the server to hand ownership to the last clicked player. The panel closes at once, and
    /// the local owner flags change only on success.
    /// </summary>
    public void ChangeOwner(GameObject click)
    {
        ReqNewChgRoomOwner(mlastuid);
        if (PlayInfoCtrl != null && PlayInfoCtrl.gameObject.active == true)
        {
            PlayInfoCtrl.gameObject.active = false;
        }
    }
    #endregion//重载方法

    #region 重载虚方法
    //离开等待房间
    public override void SysLeave()
    {
        //移除返回键
        mInWaitingroom = false;
        // Turns the back button on again before the UI is destroyed. The next line removes Back
        // from the top bar's back button, not from this room's button.
        mUICtrl.button_Back.isEnabled = true;
        EventDelegate.Remove(CGameRoot.GetGameSystem<TopBarSys>().mUICtrl.button_Back.onClick, Back);
        //清除邀请玩家信息
        for (int i = 0; i < mRoomHallPlayerItemList.Count; i++)
        {
            // DestroyImmediate takes the rows out at once, so the invite grid holds no old rows
            // before the next refresh.
            Object.DestroyImmediate(mRoomHallPlayerItemList[i].gameObject);
        }
        mRoomHallPlayerItemList.Clear();

        //清除玩家信息
        foreach (var item in mRoomData.mPlayerDic)
        {
            // Ready and loaded flags are reset and each avatar cleared. The entries stay in
            // mPlayerDic, since SetBeginGameActorData below reads their ids, sex and equipment.
            item.Value.mReady = false;
            item.Value.mCharacter.Clear();
            item.Value.mLoaded = false;
        }

        // The panel and the room UI are destroyed and their references nulled, so later refreshes
        // that check for null skip them.
        if (mPlayInfoCtrl != null)
        {
            Object.Destroy(mPlayInfoCtrl.gameObject);
            mPlayInfoCtrl = null;
        }

        if (mUICtrl != null)
        {
            mUICtrl.ReleaseTexture();
            Object.Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }

        // The gift window is destroyed if it was ever created.
        Object.Destroy(m_GiftUIObj);
        m_GiftUIObj = null;

        // Runs after every Destroy above, so assets that only those objects used can be unloaded.
        Resources.UnloadUnusedAssets();
        // Copies the current players into actor data even when the player leaves without starting
        // a game.
        SetBeginGameActorData();
    }
    #endregion
    /// <summary>
    /// Entry point for joining a room. Null data is ignored. The data is stored before the state
    /// switch because SysEnter and IsOwner read it.
    /// </summary>
    public void EnterWaitingRoom(CRoomData RoomData)
    {
        if (RoomData == null)
        {
            return;
        }

        mRoomData = RoomData;
        // Switches only when the state differs, so a call made while already in the room does not
        // run SysEnter again.
        if (CGameRoot.CurState != EStateType.RoomWaitingSys)
        {
            CGameRoot.SwitchToState(EStateType.RoomWaitingSys);
        }

        // Resets the song selection system and loads it with the room's current game info, which
        // UpdateGameInfo later shows.
        CGameRoot.GetGameSystem<RoomSelectSongSys>().initSys();
        CGameRoot.GetGameSystem<RoomSelectSongSys>().SetGameInfo(RoomData.mNewRoomData.stRoomGameInfo);

        #region 初始指导默认准备
        // While the room hall guide is enabled, nobody is made ready automatically.
        GuiderSys guiderSys = CGameRoot.GetGameSystem<GuiderSys>();
        if (null != guiderSys && guiderSys.m_bIsEnable[(int)EGuiderType.ERoomHallGuider])
        {
            return;
        }

        // Non-owners send one ready toggle on entry. Because the request flips mReady, a player
        // who is not yet ready asks to become ready.
        if (IsOwner() == false)
        {
            ReadyForGame(null);
        }
        #endregion
    }

    /// <summary>
    /// Builds an unparented avatar for a player. Its AvatarList is replaced by the player's
    /// equipment, and it loads in select-player mode. The owner and ready effects are attached to
    /// the skeleton's m_bBootRoom, where PlayEffect in UpdateUI and UpdateRoomStateEffect later
    /// turns them on and off. Callers set the position.
    /// </summary>
    public CCharacter CreateAvatar(Player player)
    {
        CCharacter character = CCharacter.Create(player.id, player.sex, false);
        character.AvatarList.Clear();
        for (int i = 0; i < player.mEquipList.Count; i++)
        {
            character.AvatarList.Add(player.mEquipList[i]);
        }

        character.mAvatar.SetPlayerMode(CAvatar.AvatarMode.AvatarMode_SelectPlayer);
        character.LoadAvatarDefault();

        SkeletonCtrl skeleton = character.mAvatar.mAvatarModel.GetComponentInChildren<SkeletonCtrl>();
        if (skeleton != null)
        {
            character.mAvatar.AddEffect("eff_room_master_02", skeleton.m_bBootRoom);
            character.mAvatar.AddEffect("eff_room_ready_02", skeleton.m_bBootRoom); 
        }
        return character;
    }

    /// <summary>
    /// Each frame it keeps a camera cached, makes the info panel follow it, and during preload
    /// drives the progress bar above every avatar that has head info.
    /// </summary>
    public override void SysUpdate()
    {
        if (mAvatarCamera == null)
        {
            GameObject opMainCamera = GameObject.Find("Main Camera");
            if (opMainCamera)
            {
                mAvatarCamera = opMainCamera.GetComponent<Camera>();
            }
        }

        if ( mPlayInfoCtrl != null )
        {
            mPlayInfoCtrl.UpdatePos(mAvatarCamera);
        }

        foreach (var item in mRoomData.mPlayerDic)
        {
            if (item.Value.mCharacter.HeadInfoCtrl != null)
            {
                // Only during track preload are the bars shown and moved.
                CRoomPreLoadSys ls = CGameRoot.GetGameSystem<CRoomPreLoadSys>();
                if (ls.mLoading)
                {
                    item.Value.mCharacter.HeadInfoCtrl.mSlider.gameObject.SetActive(true);
                    if (item.Key == CGameRoot.GetGameSystem<PlayerSys>().self.id) //自己用真实预加载进度
                    {
                        // The local bar shows the real progress plus 17. A reported progress of 40
                        // gives slider 0.57 and the label "57 %".
                        item.Value.mCharacter.HeadInfoCtrl.UpdateSliderPos((ls.GetLoadProgress() + 17) / 100f);
                        item.Value.mCharacter.HeadInfoCtrl.mLabelSlider.text = (ls.GetLoadProgress() + 17).ToString() + " %";
                    }
                    else //其他玩家用假的加载进度
                    {
                        // The counter grows inside the per-player loop, so it gains one frame
                        // delta for each other player each frame. Its whole-number part goes to
                        // UpdateSliderPos: 1.4 passes 1, 0.9 passes 0. The bar stops updating once
                        // the counter passes 100.
                        mTimeDel += Time.deltaTime;

                        if (mTimeDel <= 100.0f)
                        {
                            item.Value.mCharacter.HeadInfoCtrl.UpdateSliderPos((int)mTimeDel);
                        }
                    }
                }

                ulong selfid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
                // Once the local player's mLoaded is set while the back button is disabled, every
                // bar is forced to full with the label "100%". The lookup requires the local
                // player to be in mPlayerDic.
                if (RoomData.mPlayerDic[selfid].mLoaded && !mUICtrl.button_Back.isEnabled)//全部人加载完成
                {
                    item.Value.mCharacter.HeadInfoCtrl.UpdateSliderPos(1f);
                    item.Value.mCharacter.HeadInfoCtrl.mLabelSlider.text = "100%";
                }
            }
        }
    }

    public CRoomPlayerUI PlayInfoCtrl
    {
        get { return mPlayInfoCtrl; }
    }

    public bool IsPlayInfoShowing
    {
        get { return mIsPlayInfoShowing; }
    }

    /// <summary>
    /// Marks the panel as wanted and attaches it to this character. If the character has no
    /// SkeletonCtrl the panel is hidden instead.
    /// </summary>
    public void ShowPlayerUIInfo(CCharacter chara)
    {
        mIsPlayInfoShowing = true;
        UpdatePlayerUIInfoCtrl(chara);
    }

    /// <summary>
    /// Shows or hides the shared panel. To show, it needs a SkeletonCtrl on the model's root
    /// object, not in children: it creates the panel on first use, anchors it on the title base,
    /// sets the follow label from the fans list, and enables kick and owner change only for the
    /// owner. Without that component, or when hiding is asked, the panel is turned off.
    /// </summary>
    void UpdatePlayerUIInfoCtrl(CCharacter character)
    {
        if (mIsPlayInfoShowing == true)  //需要Show
        {
            SkeletonCtrl skeleton = character.mAvatar.mAvatarModel.GetComponent<SkeletonCtrl>();
            if (skeleton != null)
            {
                if (mPlayInfoCtrl == null)
                {
                    GameObject prefab = (GameObject)Resources.Load(cPlayInfoPrefabText);
                    GameObject obj = (GameObject)Object.Instantiate(prefab);
                    mPlayInfoCtrl = obj.GetComponent<CRoomPlayerUI>();
                    //事件
                    SetPlayerEvent();
                }
                mPlayInfoCtrl.ShowObj();
                mPlayInfoCtrl.gameObject.SetActive(true);
                // The name is blanked here. The panel shows no player name from this method.
                mPlayInfoCtrl.Name = string.Empty;                
                mPlayInfoCtrl.SetRoot(skeleton.mTitleBase);                
                // Sits one unit below the skeleton's title height; a delta of 2.5 gives an mHeight
                // of 1.5.
                mPlayInfoCtrl.mHeight = skeleton.mTitleHeightDelta - 1;

                //需要设置is already friends
                PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
                Player p = playerSys.GetPlayer(character.Id);
                // The label reads as already a friend only when this Player object is in the local
                // fans list.
                if (playerSys.fans.Contains(p))
                {
                    mPlayInfoCtrl.mCareLabel.text = "已是好友";
                }
                else
                {
                    mPlayInfoCtrl.mCareLabel.text = "加好友";
                }

                // The kick and owner change buttons are greyed out for non-owners, who still see
                // the panel.
                if (IsOwner() == true)
                {
                    // do owner show
                    mPlayInfoCtrl.mButtonChangeLeader.isEnabled = true;
                    mPlayInfoCtrl.mButtonTick.isEnabled = true;
                }
                else
                {
                    // do not owner show
                    mPlayInfoCtrl.mButtonChangeLeader.isEnabled = false;
                    mPlayInfoCtrl.mButtonTick.isEnabled = false;
                }
            }
            else
            {
                if (mPlayInfoCtrl != null)
                {
                    mPlayInfoCtrl.gameObject.SetActive(false);
                }
            }
        }
        else //需要干掉
        {
            if (mPlayInfoCtrl != null)
            {
                mPlayInfoCtrl.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Marks the panel as not wanted and hides it; the character argument is not used on this path.
    /// </summary>
    public void HidePlayerUIInfo(CCharacter chara)
    {
        mIsPlayInfoShowing = false;
        UpdatePlayerUIInfoCtrl(chara);
    }

    /// <summary>
    /// Touch version of avatar picking, run from LateUpdate. It uses the first touch only, ignores
    /// touches over UI, needs a camera, and acts only when the touch ends. A hit on another
    /// player's avatar opens the panel or toggles it off, and a miss hides it.
    /// </summary>
    void ProceessInput()
    {
        if (Input.touchCount >= 1)
        {
            Touch touch = Input.GetTouch(0);
            if (UICamera.IsClickUI() == true)
            {
                return;
            }

            if (mAvatarCamera == null)
            {
                GameObject opMainCamera = GameObject.Find("Main Camera");
                if (opMainCamera)
                {
                    mAvatarCamera = opMainCamera.GetComponent<Camera>();
                }
                else //找不到摄像机不继续执行下面代码
                {
                    return;
                }
            }

            if (touch.phase != TouchPhase.Ended)
            {
                return;
            }

            Ray ray = mAvatarCamera.ScreenPointToRay(touch.position);
            RaycastHit hitInfo;
            // NameToLayer gives a layer index, and shifting 1 by it makes the mask; layer 8 would
            // give 256.
            int mask = 1 << LayerMask.NameToLayer("Avatar");
            if (Physics.Raycast(ray, out hitInfo, 1000.0f, mask))
            {
                // The hit collider's grandparent carries the CCharacter, so the collider sits two
                // levels below the character root.
                CCharacter character = hitInfo.transform.parent.parent.GetComponent<CCharacter>();
                // Taps on the local player's own avatar are ignored.
                if (character.Id == CGameRoot.GetGameSystem<PlayerSys>().self.id)
                {
                    return;
                }

                // A new avatar always opens the panel. A repeat tap on the same avatar toggles the
                // panel off, or back on when it was hidden.
                if (mlastuid != character.Id) //中同一点击刚开始的不会开启红点的关闭开启显示
                {
                    mIsPlayInfoShowing = true;
                    UpdatePlayerUIInfoCtrl(character);
                }
                else
                {
                    if (PlayInfoCtrl.gameObject.active == true) //如果UI激活为开始的点击为关闭
                    {
                        PlayInfoCtrl.gameObject.active = false;
                    }
                    else //激活状态为初始的则开启
                    {
                        mIsPlayInfoShowing = true;
                        UpdatePlayerUIInfoCtrl(character);
                    }
                }
                // Stored after the toggle check so the next tap is compared with this one.
                mlastuid = character.Id;
            }
            else
            {
                // A tap on empty space closes an open panel.
                if (PlayInfoCtrl)
                {
                    if (PlayInfoCtrl.gameObject.active == true)
                    {
                        PlayInfoCtrl.gameObject.active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Owner-only seat locking by touch, run from LateUpdate. A tap that ends on a seat object
    /// toggles that seat between open and closed, but only when the seat is empty.
    /// </summary>
    void ProceessInputPos()
    {
        if (!IsOwner())
        {
            return;
        }

        if (Input.touchCount >= 1)
        {
            Touch touch = Input.GetTouch(0);
            if (UICamera.IsClickUI() == true)
            {
                return;
            }

            if (mAvatarCamera == null)
            {
                GameObject opMainCamera = GameObject.Find("Main Camera");
                if (opMainCamera)
                {
                    mAvatarCamera = opMainCamera.GetComponent<Camera>();
                }
                else //找不到摄像机不继续执行下面代码
                {
                    return;
                }
            }

            if (touch.phase != TouchPhase.Ended)
            {
                return;
            }

            // This ray is aimed with Input.mousePosition, not with the touch position.
            Ray ray = mAvatarCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            int colmask = LayerMask.NameToLayer("SceceObjectForCol");
            // The mask is bit 19, a fixed layer index, and not the colmask looked up above.
            int mask = (1 << 19);
            if (Physics.Raycast(ray, out hitInfo, 1000.0f, mask))
            {
                // The CRoomAvatarPosControl sits three levels above the hit collider. Its mIdx is
                // the seat number sent to the server.
                CRoomAvatarPosControl avatarPosCtrl = hitInfo.transform.parent.parent.parent.GetComponent<CRoomAvatarPosControl>();
                csproto.CSPositionInfo posinfo = mRoomData.GetPosiontionItem(avatarPosCtrl.mIdx);

                // A seat with a player on it can't be locked, so the click ends here.
                CRoomPlayerData data = mRoomData.GetRoomPlayerByIdx(avatarPosCtrl.mIdx);
                if (null != data)
                {
                    return;
                }
				
                // bIsClose 1 (closed) asks the server to open the seat (0); any other value asks
                // to close it (1).
                if (posinfo != null)
                {
                    if (posinfo.bIsClose == 1)
                    {
                        NetRequest_LockPosition(avatarPosCtrl.mIdx, 0);
                    }
                    else
                    {
                        NetRequest_LockPosition(avatarPosCtrl.mIdx, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mouse version of ProceessInput; it reacts to the left button being released. Unlike the
    /// touch version it does not skip the local player's own avatar.
    /// </summary>
    void UpdateMouse()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (UICamera.IsClickUI() == true)
            {
                return;
            }

            if (mAvatarCamera == null)
            {
                GameObject opMainCamera = GameObject.Find("Main Camera");
                if (opMainCamera)
                {
                    mAvatarCamera = opMainCamera.GetComponent<Camera>();
                }
                else //找不到摄像机不继续执行下面代码
                {
                    return;
                }
            }

            Ray ray = mAvatarCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            int mask = 1 << LayerMask.NameToLayer("Avatar");
            if (Physics.Raycast(ray, out hitInfo, 1000.0f, mask))
            {
                CCharacter character = hitInfo.transform.parent.parent.GetComponent<CCharacter>();

                if (mlastuid != character.Id)
                {
                    mIsPlayInfoShowing = true;
                    UpdatePlayerUIInfoCtrl(character);
                }
                else
                {
                    if (PlayInfoCtrl.gameObject.active == true)
                    {
                        PlayInfoCtrl.gameObject.active = false;
                    }
                    else
                    {
                        mIsPlayInfoShowing = true;
                        UpdatePlayerUIInfoCtrl(character);
                    }
                }
                mlastuid = character.Id;
            }
            else
            {
                if (PlayInfoCtrl)
                {
                    if (PlayInfoCtrl.gameObject.active == true)
                    {
                        PlayInfoCtrl.gameObject.active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mouse version of ProceessInputPos with the same seat toggle. It has no owner check of its
    /// own.
    /// </summary>
    void UpdateMousePos()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (UICamera.IsClickUI() == true)
            {
                return;
            }

            if (mAvatarCamera == null)
            {
                GameObject opMainCamera = GameObject.Find("Main Camera");
                if (opMainCamera)
                {
                    mAvatarCamera = opMainCamera.GetComponent<Camera>();
                }
                else //找不到摄像机不继续执行下面代码
                {
                    return;
                }
            }

            Ray ray = mAvatarCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            int colmask = LayerMask.NameToLayer("SceceObjectForCol");
            int mask = (1 << 19);
            if (Physics.Raycast(ray, out hitInfo, 1000.0f, mask))
            {
                CRoomAvatarPosControl avatarPosCtrl = hitInfo.transform.parent.parent.parent.GetComponent<CRoomAvatarPosControl>();
                csproto.CSPositionInfo posinfo = mRoomData.GetPosiontionItem(avatarPosCtrl.mIdx);

                CRoomPlayerData data = mRoomData.GetRoomPlayerByIdx(avatarPosCtrl.mIdx);
                if (null != data)
                {
                    return;
                }
                if (posinfo != null)
                {
                    if (posinfo.bIsClose == 1)
                    {
                        NetRequest_LockPosition(avatarPosCtrl.mIdx, 0);
                    }
                    else
                    {
                        NetRequest_LockPosition(avatarPosCtrl.mIdx, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Touch picking and seat locking run only while the RoomWaitingSys state is active and the
    /// preload system exists and is not loading. This keeps clicks from acting during preload.
    /// </summary>
    void LateUpdate()
    {
        if (CGameRoot.CurState != EStateType.RoomWaitingSys)
        {
            return;
        }

        CRoomPreLoadSys pls = CGameRoot.GetGameSystem<CRoomPreLoadSys>();
        if (pls != null)
        {
            if (pls.mLoading == true)
            {
                return;
            }
        }
        else
        {
            return;
        }

        ProceessInput();
        ProceessInputPos();
    }

    #region 网络请求
    /// <summary>
    /// Owner's start request. On an error code the controls that BeginGame locked are unlocked
    /// again. On success the players are copied into actor data. On a transport failure the
    /// callback does nothing, so the controls stay locked.
    /// </summary>
    public void NetRequest_EnterGame()
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_START_ROOMGAME);
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_START_ROOMGAME, body, csproto.csprotoMacros.CS_RES_START_ROOMGAME, delegate(bool success, CNetSysEvent netEvt)
        {
            //网络通信正常时，有返回结果
            if (success == true)
            {
                //根据返回值处理网络返回的错误代码
                if (netEvt.mMsg.stBody.stStartRoomGame.iResult != 0)
                {
                    SetBeginControl(true); //失败恢复
                    return;
                }

                SetBeginGameActorData();
            }
        });
    } //NetRequest_EnterGame

    /// <summary>
    /// Exit request for the stored room number. When RemindNetResult returns true the player stays
    /// in the room. Otherwise room data is cleared and the state switches to RoomHallSys.
    /// </summary>
    public void LeaveWaitingRoom()
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_NEW_EXIT_ROOM);
        body.stExitRoom.dwRoomNum = mRoomData.RoomId;

        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_EXIT_ROOM, body, csproto.csprotoMacros.CS_RES_NEW_EXIT_ROOM, delegate(bool bsuccess, CNetSysEvent netEvt)
        {
            //网络通信正常时，有返回结果
            if (bsuccess == true)
            {
                //根据返回值处理网络返回的错误代码
                if (CGameSystem.RemindNetResult(netEvt.mMsg.stBody.stExitRoom.iResult) == true)
                {
                    return;
                }
                ClearData();
                CGameRoot.SwitchToState(EStateType.RoomHallSys);
            }
        });
    }
    #endregion

    #region 网络响应

    /// <summary>
    /// The start notice for everyone locks the controls, which also shows the progress bars, and
    /// begins the track preload.
    /// </summary>
    private bool NetResponse_NotifyRoomGameStart(IEvent evt)
    {
        SetBeginControl(false);
        CGameRoot.GetGameSystem<CRoomPreLoadSys>().PreLoadTrackData();
        return false;
    }

    private bool NetResponse_NotifyRoomGameInfo(IEvent evt)
    {
        UpdateGameInfo();
        return false;
    }

    /// <summary>
    /// The new name is turned into a string and written back into the stored bytes. The label
    /// changes only while the room UI exists.
    /// </summary>
    private bool NetResponse_NotifyRoomName(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        if (evt2 != null)
        {
            csproto.CSNotifyChgRoomName body = (evt2).mMsg.stBody.stNotifyChgName;
            string roomName = CUtility.TdrBytesToString(body.szRoomName);
            CUtility.StringToTdrBytes(mRoomData.mNewRoomData.szRoomName, roomName);
            if (mUICtrl != null)
            {
                mUICtrl.mLabelRoomName.text = roomName;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the stored password bytes change; no label shows the password.
    /// </summary>
    private bool NetResponse_NotifyRoomPassword(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        if (evt2 != null)
        {
            csproto.CSNotifyChgRoomPW body = (evt2).mMsg.stBody.stNotifyChgPW;
            string password = CUtility.TdrBytesToString(body.szRoomPW);
            CUtility.StringToTdrBytes(mRoomData.mNewRoomData.szPasswd, password);
        }
        return false;
    }

    /// <summary>
    /// Sends a ready toggle: the request carries 0 when mReady is true and 1 when it is false.
    /// Whether everyone was ready is recorded before sending, so the reply can tell whether the
    /// room just became all ready (auto-start notice) or just stopped being so (reminder to get
    /// ready). Replies are ignored when the local player is owner.
    /// </summary>
    public void NetRequest_ReadyState()
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_CHANGE_ROOM_READY_STATE);
        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        CRoomPlayerData data = mRoomData.mPlayerDic[selfId];
        bool bIsLastAllReady = mRoomData.IsAllReady();

        body.stReqChangeRoomReadyState.chReadyState = (sbyte)(data.mReady == true ? 0 : 1);
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_CHANGE_ROOM_READY_STATE, body, csproto.csprotoMacros.CS_RES_CHANGE_ROOM_READY_STATE, delegate(bool Sucess, CNetSysEvent netEvt)
        {
            if (Sucess == true)
            {
                if (IsOwner())
                {
                    return;
                }
                csproto.CSResChangeRoomReadyState resBody = netEvt.mMsg.stBody.stResChangeRoomReadyState;

                if (CGameSystem.RemindNetResult(resBody.iResult) == true)
                {
                    // A not-in-room error means the server no longer counts the player in the
                    // room, so local data is cleared and the state goes back to the hall.
                    if (resBody.iResult == csproto.csprotoMacros.CS_ERR_ROOM_NOT_IN_ROOM)
                    {
                        ClearData();
                        CGameRoot.SwitchToState(EStateType.RoomHallSys);
                    }
                    return;
                }

                // The flag is taken from the reply's chReadyState, not from the value that was
                // requested.
                mRoomData.mPlayerDic[selfId].mReady = (resBody.chReadyState == 1);
                SetReady(selfId, resBody.chReadyState == 1);
                // Chat lines and button and effect refreshes run only while this system is active.
                // The ready flag above is stored either way.
                if (SysEnabled)
                {
                    if (mRoomData.IsAllReady() == true)
                    {
                        ShowChartMsg(EChartMsgType.EAutoStart);
                    }
                    else if (bIsLastAllReady == true)
                    {
                        ShowChartMsg(EChartMsgType.ELastAllReady);
                    }
                    UpdateReadyUI(selfId);
                    UpdateRoomStateEffect();
                }
            }
        });
    }

    /// <summary>
    /// Start response event. Unless RemindNetResult flags the result code, it begins the track
    /// preload.
    /// </summary>
    public bool NetResStartRoomGame(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        if (evt2 == null)
        {
            return false;
        }

        if (CGameSystem.RemindNetResult((evt2).mMsg.stBody.stStartRoomGame.iResult) == true)
        {
            return false;
        }

        CGameRoot.GetGameSystem<CRoomPreLoadSys>().PreLoadTrackData();

        return false;
    }

    /// <summary>
    /// Asks the server to hand ownership to uid. On success the owner flags, buttons, effects and
    /// invite controls are refreshed locally, and a confirmation box is shown.
    /// </summary>
    public void ReqNewChgRoomOwner(ulong uid)
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_NEW_CHG_ROOMOWNER);
        body.stChgRoomOwner.ullPlayerGuid = uid;

        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_CHG_ROOMOWNER, body, csproto.csprotoMacros.CS_RES_NEW_CHG_ROOMOWNER, delegate(bool bsuccess, CNetSysEvent netEvt)
        {
            //网络通信正常时，有返回结果
            if (bsuccess == true)
            {
                //根据返回值处理网络返回的错误代码
                if (CGameSystem.RemindNetResult(netEvt.mMsg.stBody.stChgRoomOwner.iResult) == true)
                {
                    return;
                }

                SetOwner(uid);
                UpdateOwnerUI();
                SetInviteButtonVisible();

                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "移交房主成功！", null);
            }
        });
    }

    /// <summary>
    /// Kick request. On success the player's seat data is reset and their avatar and entry removed
    /// locally, without waiting for a leave notice.
    /// </summary>
    public void ReqNewChgKickPlayer(ulong uid)
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_NEW_KICK_HOME);
        body.stKickRoom.ullPlayerGuid = uid;

        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_KICK_HOME, body, csproto.csprotoMacros.CS_RES_NEW_KICK_HOME, delegate(bool bsuccess, CNetSysEvent netEvt)
        {
            //网络通信正常时，有返回结果
            if (bsuccess == true)
            {
                //根据返回值处理网络返回的错误代码
                if (CGameSystem.RemindNetResult(netEvt.mMsg.stBody.stKickRoom.iResult) == true)
                {
                    return;
                }
                RemovePlayerById(uid);
            }
        });
    }

    /// <summary>
    /// Seat lock request with bclose 1 to close and 0 to open. On transport success the room data
    /// is updated and the seat effects swapped: closed shows mHideStopEffect, open shows
    /// mShowEffect.
    /// </summary>
    public void NetRequest_LockPosition(int idx, int bclose)
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_NEW_LOCK_POSITION);
        body.stLockPosition.bPositionIdx = (byte)idx;
        body.stLockPosition.bClose = (byte)bclose;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_LOCK_POSITION, body, csproto.csprotoMacros.CS_RES_NEW_LOCK_POSITION, delegate(bool Sucess, CNetSysEvent netEvt)
        {
            if (Sucess == true)
            {
                csproto.CSResNewLockPosition resBody = netEvt.mMsg.stBody.stLockPosition;
                if (mRoomData != null)
                {
                    mRoomData.UpdatePosition(idx, (byte)bclose);
                    if (bclose == 1)
                    {
                        // idx indexes mRoomAvatarPosCtrl directly, which holds only while every
                        // anchor from P1 up to this seat was found.
                        mRoomAvatarPosCtrl[idx].mShowEffect.SetActive(false);
                        mRoomAvatarPosCtrl[idx].mHideStopEffect.SetActive(true);
                    }
                    else
                    {
                        mRoomAvatarPosCtrl[idx].mShowEffect.SetActive(true);
                        mRoomAvatarPosCtrl[idx].mHideStopEffect.SetActive(false);
                    }
                }
            }
        });
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// After coming back from pause, the room is fetched again while the system is active and its
    /// UI exists.
    /// </summary>
    bool OnGameReture(IEvent evt)
    {
        if (SysEnabled && mUICtrl != null)
        {
            FetchRoomData();
        }
        return false;
    }

    /// <summary>
    /// Gives the notice text for a forced leave: system removal, kick, play timeout or load
    /// timeout. Any other type, such as leaving by choice, gives an empty string, and the caller
    /// shows no box for it.
    /// </summary>
    string GetMsgString(int nChgType)
    {
        string msg = string.Empty;
        switch (nChgType)
        {
            case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_SYSTEM:
            {
                msg = "您的网络延迟过高，已被强制返回大厅！";
            }
            break;

            case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_KICK:
            {
                msg = "您被踢出了房间";
            }
            break;

            case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_PLAY_TIMEOUT:
            {
                msg = "游戏超时，已被强制返回大厅！";
            }
            break;

            case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_LOAD_TIMEOUT:
            {
                msg = "加载歌曲信息超时，已被强制返回大厅!";
            }
            break;
        }
        return msg;
    }

    /// <summary>
    /// Player change notice. A join marks the seat open (0) and adds the player unless the id is
    /// already present, so repeated joins are ignored. A leave either ends the local player's visit
    /// or frees the seat and removes the other player.
    /// </summary>
    private bool NetResponse_NotifyPlayerChg(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        if (evt2 != null)
        {
            csproto.CSNotifyPlayerChg body = (evt2).mMsg.stBody.stNotifyPlayerChg;
            switch (body.bChgType)
            {
                case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_JOIN: //增加玩家
                    {
                        if (mRoomData != null)
                        {
                            mRoomData.UpdatePosition(body.bPositionIdx, 0);
                            if (!mRoomData.mPlayerDic.ContainsKey(body.ullAccountGid))
                            {
                                AddPlayer(body);
                            }
                        }
                    }
                    break;

                case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_SELF:
                case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_SYSTEM:
                case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_KICK:
                case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_PLAY_TIMEOUT:
                case csproto.csprotoMacros.E_ROOM_PLAYER_CHG_LEAVE_LOAD_TIMEOUT:
                    {
                        ulong uselfid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
                        // GetPlayerData returns the id when it is in mPlayerDic and 0 otherwise.
                        // An unknown id is then treated as another player.
                        ulong uremoveid = GetPlayerData(body.ullAccountGid);

                        // When the player who left is the local player, the room data is cleared,
                        // the state goes to the hall, and a box explains forced leaves.
                        if (uremoveid == uselfid) //主动离开
                        {
                            ClearData();
                            CGameRoot.SwitchToState(EStateType.RoomHallSys);

                            //特殊情况退出提示信息
                            string msg = GetMsgString(body.bChgType);
                            if (!string.IsNullOrEmpty(msg))
                            {
                                msgBox.ShowOK("提示", msg, null);
                            }
                        }
                        else
                        {
                            if (mRoomData != null)
                            {
                                mRoomData.UpdatePosition(body.bPositionIdx, 0);
                            }

                            RemovePlayer(body);

                            // If the player whose panel was open has just left, the panel is
                            // hidden.
                            if (!mRoomData.mPlayerDic.ContainsKey(mlastuid) && PlayInfoCtrl != null)
                            {
                                //头像信息
                                if (PlayInfoCtrl.gameObject.active == true)
                                {
                                    PlayInfoCtrl.gameObject.active = false;
                                }
                            }
                        }
                    }
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// Owner change notice. The owner flags update even outside the room, but buttons and effects
    /// refresh only while in the waiting room. The congratulation box appears only when the local
    /// player is the new owner.
    /// </summary>
    public bool NetResponse_NotifyOwnerChg(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        if (evt2 != null)
        {
            csproto.CSNotifyOwnerChg body = (evt2).mMsg.stBody.stNotifyOwnerChg;
            SetOwner(body.ullNowOwnerGid);
            if (mInWaitingroom)
            {
                UpdateOwnerUI();

                //如果包含自己并且自己不是房主身份时
                ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
                if (mRoomData.mPlayerDic.ContainsKey(selfId))
                {
                    if (mRoomData.mPlayerDic[selfId].mOwner == true)
                    {
                        CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "恭喜成为房主！", null);
                    }
                    SetInviteButtonVisible();
                }

            }
        }
        return false;
    }

    /// <summary>
    /// Seat lock notice. The room data always takes the new state; the seat effects change only
    /// while the RoomWaitingSys state is active.
    /// </summary>
    public bool NetResponse_NotifyPositionLock(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;

        if (evt2 != null)
        {
            csproto.CSNotifyPositionLock body = (evt2).mMsg.stBody.stNotifyPositionLock;
            if (mRoomData != null)
            {
                mRoomData.UpdatePosition(body.bPositionIdx, body.bClose);
                if (CGameRoot.CurState == EStateType.RoomWaitingSys)
                {
                    if (body.bClose == 1)
                    {
                        mRoomAvatarPosCtrl[body.bPositionIdx].mShowEffect.SetActive(false);
                        mRoomAvatarPosCtrl[body.bPositionIdx].mHideStopEffect.SetActive(true);
                    }
                    else
                    {
                        mRoomAvatarPosCtrl[body.bPositionIdx].mShowEffect.SetActive(true);
                        mRoomAvatarPosCtrl[body.bPositionIdx].mHideStopEffect.SetActive(false);
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Ready change notice for any player. It records whether everyone was ready before applying
    /// the change, refreshes the effects, then reacts by role: the owner gets the auto-start box
    /// when all are ready, and non-owners get chat lines about it.
    /// </summary>
    public bool NetResponse_NotifyReadyState(IEvent evt)
    {
        CNetSysEvent evt2 = evt as CNetSysEvent;
        if (evt2 != null)
        {
            // With no room data, the room counts as not all ready before the change.
            bool bIsLastAllReady = (mRoomData != null && mRoomData.IsAllReady());

            csproto.CSNotifyRoomReadyState body = (evt2).mMsg.stBody.stChangeRoomReadyState;
            SetReady(body.ullAccGID, body.chReadyState == 1);

            if (CGameRoot.CurState == EStateType.RoomWaitingSys)
            {
                UpdateRoomStateEffect();
            }

            if (IsOwner())
            {
                if (mRoomData != null)
                {
                    if (mRoomData.IsAllReady() == true)
                    {
                        // Accepting calls BeginGame(null), which for the owner sends the start
                        // request. Declining sends the cancel request, and the server's cancel
                        // notice then posts its chat line.
                        RoomAutoStartMessageBox.Instance.Show("提示", delegate(bool bAutoStart)
                        {
                            if (bAutoStart == true)
                            {
                                BeginGame(null);
                            }
                            else
                            {
                                RequestCancleAutoGameStart();
                            }
                        });
                    }
                    else
                    {
                        // When the room stops being all ready, the owner gets the reminder line
                        // and any open auto-start box is hidden.
                        if (bIsLastAllReady == true)
                        {
                            ShowChartMsg(EChartMsgType.ELastAllReady);
                        }

                        RoomAutoStartMessageBox.Instance.Hide();
                    }
                }
            }
            else
            {
                if (mSysEnabled)
                {
                    if (mRoomData.IsAllReady() == true)
                    {
                        ShowChartMsg(EChartMsgType.EAutoStart);
                    }
                    else if (bIsLastAllReady == true)
                    {
                        ShowChartMsg(EChartMsgType.ELastAllReady);
                    }
                }
            }
        }
        return false;
    }

    //聊天框显示信息
    private void ShowChartMsg(EChartMsgType eType)
    {
        // The default case returns before ChatSys is touched, so an unknown value posts nothing.
        // Known values are added through AddLocalMsg with the system message type.
        string szMsg = string.Empty;
        switch (eType)
        {
            case EChartMsgType.EAutoStart:
                {
                    szMsg = "游戏将在10秒后自动开始，请稍后！";
                }
                break;

            case EChartMsgType.ECancleAutoStart:
                {
                    szMsg = "房主已取消自动开始功能！";
                }
                break;

            case EChartMsgType.ELastAllReady:
                {
                    szMsg = "当所有玩家准备好后，游戏才会自动开始哦，请没准备的玩家尽快准备！";
                }
                break;

            default:
                return;
        }

        ChatSys chatSys = CGameRoot.GetGameSystem<ChatSys>();
        chatSys.AddLocalMsg(szMsg, ChatSys.SelfDefineMSGType.SelfDefineMSGType_System);
    }
    /// <summary>
    /// 获取房间大厅玩家信息
    /// </summary>
    public void GetRoomHallPlayers()
    {
        // Clears the ticks and destroys the old rows before the request goes out, so the window
        // shows no stale players while the reply is pending.
        mInviteList.Clear();

        for (int i = 0; i < mRoomHallPlayerItemList.Count; i++)
        {
            Object.DestroyImmediate(mRoomHallPlayerItemList[i].gameObject);
        }
        mRoomHallPlayerItemList.Clear();

        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_GET_ROOM_HALL_PLAYERS);
        body.stGetRoomHallPlayers.chNotUse = 0;

        mRoomHallPlayerList.Clear();
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_GET_ROOM_HALL_PLAYERS, body, csproto.csprotoMacros.CS_RES_GET_ROOM_HALL_PLAYERS, delegate(bool bsuccess, CNetSysEvent netEvt)
        {
            if (bsuccess == true)
            {
                // Copies exactly bCount entries from the reply's fixed list into
                // mRoomHallPlayerList.
                for (int i = 0; i < netEvt.mMsg.stBody.stGetRoomHallPlayers.bCount; i++)
                {
                    mRoomHallPlayerList.Add(netEvt.mMsg.stBody.stGetRoomHallPlayers.astPlayerList[i]);
                }

                for (int i = 0; i < mRoomHallPlayerList.Count; i++)
                {
                    // One row is instantiated for each player and parented under the grid. Setting
                    // transform.parent keeps the world scale, so the local scale is reset to 1.
                    GameObject itemPre = (GameObject)Resources.Load(cUIPerfabInvteItemPath, typeof(GameObject));
                    GameObject itemobj = (GameObject)GameObject.Instantiate(itemPre);
                    itemobj.transform.parent = mUIInvteCtrl.mGrid.gameObject.transform;
                    itemobj.transform.localScale = new Vector3(1, 1, 1);
                    InviteItemCtrl itemctrl = itemobj.GetComponent<InviteItemCtrl>();
                    itemctrl.mBgNormal.active = true;
                    itemctrl.mBgSelect.active = false;
                    itemctrl.mSelectPressBtn.active = false;
                    itemctrl.mUid = mRoomHallPlayerList[i].ullAccountGid;
                    // Both listeners route to SelectBtn, so a click on the button or its parent
                    // area toggles the row.
                    itemctrl.mSelectBtnListener.onClick = SelectBtn;
                    itemctrl.mSelectBtnListnerParent.onClick = SelectBtn;
                    itemctrl.mLabelName.text = CUtility.TdrBytesToString(mRoomHallPlayerList[i].szNickName);
                    itemctrl.mLevel.text = mRoomHallPlayerList[i].chLevel.ToString();
                    itemctrl.mSexMale.gameObject.SetActive(false);
                    itemctrl.mSexFemale.gameObject.SetActive(false);
                    // Gender 1 shows the male icon; every other value shows the female one.
                    if (mRoomHallPlayerList[i].chGender == 1)
                    {
                        itemctrl.mSexMale.gameObject.SetActive(true);
                    }
                    else
                    {
                        itemctrl.mSexFemale.gameObject.SetActive(true);
                    }
                    mRoomHallPlayerItemList.Add(itemctrl);
                }

                // Lays out the rows the grid now holds.
                mUIInvteCtrl.mGrid.Reposition();
            }
        });
    }

    /// <summary>
    /// Adds a joining player to mPlayerDic as not owner and not ready on the seat given in the
    /// notice. If the seat anchor is missing it logs an error and adds nothing. The avatar is built
    /// only while in the waiting room; otherwise the entry has no character.
    /// </summary>
    private void AddPlayer(csproto.CSNotifyPlayerChg stNotifyPlayerChg)
    {
        int idx = stNotifyPlayerChg.bPositionIdx;
        GameObject playGo = GameObject.Find("P" + (idx + 1).ToString());

        if (playGo == null)
        {
            Debug.LogError("no person location   " + idx);
            return;
        }

        // The shared Player record gets the notice's gender and equipment, which CreateAvatar and
        // the room data both use.
        Player p = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(stNotifyPlayerChg.ullAccountGid);
        p.sex = (CommonEnum.Sex)stNotifyPlayerChg.bGender;
        CRoomPlayerData data = new CRoomPlayerData();
        p.mEquipList.Clear();
        for (int i = 0; i < stNotifyPlayerChg.stWearEquipInfo.bCount; i++)
        {
            p.mEquipList.Add(stNotifyPlayerChg.stWearEquipInfo.Equip[i]);
        }

        data.mSex = (byte)p.sex;
        data.CopyWear(stNotifyPlayerChg.stWearEquipInfo); 
        data.mOwner = false;
        data.mReady = false;
        data.mPlayerIdx = idx;
        data.mId = p.id;
        // Dictionary.Add throws on a repeated id; NetResponse_NotifyPlayerChg checks ContainsKey
        // before calling.
        mRoomData.mPlayerDic.Add(p.id, data);

        if (mInWaitingroom == true) //ener
        {
            // this is player
            data.mCharacter = CreateAvatar(p);
            data.mCharacter.RootObj.transform.parent = playGo.transform;
            data.mCharacter.RootObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            data.mCharacter.RootObj.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            data.mCharacter.Name = "temptemp"; //解决Name值赋值遇到初始化问题的BUG
            data.mCharacter.mCurShowLevel = EAvatarShowLevel.Full; 
            data.mCharacter.CreateCollider();
            data.mCharacter.ShowHeadInfo();
            // The panel is attached to the new avatar only to be hidden right below; it reopens on
            // a click.
            ShowPlayerUIInfo(data.mCharacter);
            CCameraMgr cs = CGameRoot.GetGameSystem<CCameraMgr>();
            data.mCharacter.HeadInfoCtrl.mCamera = cs.GetAvatarCam();
            data.mCharacter.HeadInfoCtrl.mSlider.gameObject.SetActive(false);

            if (PlayInfoCtrl)
            {
                PlayInfoCtrl.gameObject.active = false;
            }

            // Refreshes owner and ready effects so the new avatar starts with its effects off.
            UpdateRoomStateEffect();
        }
    }



    /// <summary>
    /// Removes a leaving player by the id in the notice. An id not in the room comes back as 0 and
    /// nothing is removed. Clear runs before removal so the character is released.
    /// </summary>
    private void RemovePlayer(csproto.CSNotifyPlayerChg stNotifyPlayerChg)
    {
        ulong uid = GetPlayerData(stNotifyPlayerChg.ullAccountGid);
        if (uid != 0)
        {
            mRoomData.mPlayerDic[uid].Clear();
            mRoomData.mPlayerDic.Remove(uid);
        }
    }

    /// <summary>
    /// Used after a successful kick. It resets the player's seat data first, then clears and
    /// removes the entry if present. Id 0 is ignored.
    /// </summary>
    private void RemovePlayerById(ulong uid)
    {
        if (uid != 0)
        {
			mRoomData.ResetPositionData(uid);
            if (mRoomData.mPlayerDic.ContainsKey(uid))
            {
                if (mRoomData.mPlayerDic[uid] != null)
                {
                    mRoomData.mPlayerDic[uid].Clear();
                }
                mRoomData.mPlayerDic.Remove(uid);
            }
        }
    }

    /// <summary>
    /// Linear scan that returns uid when it is a key of mPlayerDic and 0 otherwise.
    /// </summary>
    private ulong GetPlayerData(ulong uid)
    {
        foreach (var elem in mRoomData.mPlayerDic)
        {
            if (uid == elem.Key)
            {
                return uid;
            }
        }
        return 0;
    }

    /// <summary>
    /// Ignores ids not in the room. Otherwise it leaves exactly one entry flagged as owner.
    /// </summary>
    private void SetOwner(ulong uid)
    {
        if (!mRoomData.mPlayerDic.ContainsKey(uid))
        {
            return;
        }

        foreach (var item in mRoomData.mPlayerDic)
        {
            item.Value.mOwner = false;
        }
        mRoomData.mPlayerDic[uid].mOwner = true; //设置房主
    }

    /// <summary>
    /// False whenever the local player is not in mPlayerDic.
    /// </summary>
    private bool IsOwner()
    {
        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        if (mRoomData.mPlayerDic.ContainsKey(selfId))
        {
            return mRoomData.mPlayerDic[selfId].mOwner;
        }
        return false;
    }

    /// <summary>
    /// Clears each player's data but keeps the entries, unlike ClearData.
    /// </summary>
    private void ClearAvatar()
    {
        foreach (var item in mRoomData.mPlayerDic)
        {
            item.Value.Clear();
        }
    }

    /// <summary>
    /// Clears each player's data, empties mPlayerDic, and tells the chat system the room was left.
    /// Callers switch state right after.
    /// </summary>
    private void ClearData()
    {
        foreach (var item in mRoomData.mPlayerDic)
        {
            item.Value.Clear();
        }
        mRoomData.mPlayerDic.Clear();

        ChatSys chatSys = CGameRoot.GetGameSystem<ChatSys>();
        if (chatSys)
        {
            chatSys.OnLeaveRoom(null);
        }
    }

    /// <summary>
    /// Ready changes for ids not in the room are ignored.
    /// </summary>
    private void SetReady(ulong uid, bool ready)
    {
        if (mRoomData.mPlayerDic.ContainsKey(uid))
        {
            mRoomData.mPlayerDic[uid].mReady = ready;
        }
    }

    /// <summary>
    /// Shows the room name and number and the VIP or SVIP badge. It hides Begin, Ready and Cancel,
    /// then shows Begin for the owner or Ready for others, and turns the owner effect on or off on
    /// the local avatar.
    /// </summary>
    private void UpdateUI()
    {
        mUICtrl.mButtonBegin.gameObject.SetActive(false);
        mUICtrl.mButtonReady.gameObject.SetActive(false);
        mUICtrl.mButtonCannel.gameObject.SetActive(false);

        mUICtrl.mLabelRoomName.text = CUtility.TdrBytesToString(RoomData.mNewRoomData.szRoomName);
        mUICtrl.mLabelRoomNum.text = RoomData.mNewRoomData.dwRoomNum.ToString();

        mUICtrl.mSpriteVip.gameObject.SetActive(false);
        mUICtrl.mSpriteSVip.gameObject.SetActive(false);
        if (RoomData.mNewRoomData.chVipLevel >= cvipshowlevel && RoomData.mNewRoomData.chVipLevel < csvipshowlevel)
        {
            mUICtrl.mSpriteVip.gameObject.SetActive(true);
            UILabel vithlabel = mUICtrl.mSpriteVip.GetComponentInChildren<UILabel>();
            vithlabel.text = RoomData.mNewRoomData.chVipLevel.ToString();
        }
        if (RoomData.mNewRoomData.chVipLevel >= (int)csvipshowlevel)
        {
            mUICtrl.mSpriteSVip.gameObject.SetActive(true);
            UILabel vithlabel = mUICtrl.mSpriteSVip.GetComponentInChildren<UILabel>();
            // The SVIP number restarts at 1: chVipLevel 11 shows as 11 - 10 + 1 = 2.
            vithlabel.text = (RoomData.mNewRoomData.chVipLevel - (int)csvipshowlevel + 1).ToString();
        }

        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        if (mRoomData.mPlayerDic.ContainsKey(selfId))
        {
            if (mRoomData.mPlayerDic[selfId].mOwner == true)
            {
                mRoomData.mPlayerDic[selfId].mCharacter.mAvatar.PlayEffect("eff_room_master_02", true);
                mUICtrl.mButtonBegin.gameObject.SetActive(true);
            }
            else
            {
                mRoomData.mPlayerDic[selfId].mCharacter.mAvatar.PlayEffect("eff_room_master_02", false);
                mUICtrl.mButtonReady.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows Cancel when the player is ready and Ready when not. For an id not in the room both
    /// stay hidden.
    /// </summary>
    private void UpdateReadyUI(ulong id)
    {
        if (mUICtrl == null)
        {
            return;
        }

        mUICtrl.mButtonCannel.gameObject.SetActive(false);
        mUICtrl.mButtonReady.gameObject.SetActive(false);

        if (mRoomData.mPlayerDic.ContainsKey(id))
        {
            CRoomPlayerData data = mRoomData.mPlayerDic[id];
            if (data.mReady == true)
            {
                mUICtrl.mButtonCannel.gameObject.SetActive(true);
            }
            else
            {
                mUICtrl.mButtonReady.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Owners show only the owner effect. Everyone else has both effects turned off, then the ready
    /// effect turned back on when mReady is true.
    /// </summary>
    private void UpdateRoomStateEffect()
    {
        foreach (var item in mRoomData.mPlayerDic)
        {
            if (item.Value.mOwner == true)
            {
                item.Value.mCharacter.mAvatar.PlayEffect("eff_room_ready_02", false);
                item.Value.mCharacter.mAvatar.PlayEffect("eff_room_master_02", true);  
            }
            else
            {
                item.Value.mCharacter.mAvatar.PlayEffect("eff_room_ready_02", false);
                item.Value.mCharacter.mAvatar.PlayEffect("eff_room_master_02", false); 
                if (item.Value.mReady == true)
                {
                    item.Value.mCharacter.mAvatar.PlayEffect("eff_room_ready_02", true);
                }
            }
        }
    }

    /// <summary>
    /// Only the owner sees Invite and may press Change; nothing changes when the local player is
    /// not in the room.
    /// </summary>
    private void SetInviteButtonVisible()
    {
        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        if (!mRoomData.mPlayerDic.ContainsKey(selfId))
        {
            return;
        }
        if (mRoomData.mPlayerDic[selfId].mOwner == true)
        {
            mUICtrl.mButtonInvite.gameObject.SetActive(true);
            mUICtrl.mButtonChange.isEnabled = true;
        }
        else
        {
            mUICtrl.mButtonInvite.gameObject.SetActive(false);
            mUICtrl.mButtonChange.isEnabled = false;
        }
    }

    /// <summary>
    /// Sets the role buttons: Begin and Modify for the owner; Ready or Cancel, by the ready flag,
    /// for others, with Modify hidden. It then refreshes all avatar effects. Missing UI or room
    /// data makes it return without changes.
    /// </summary>
    private void UpdateOwnerUI()
    {
        if (mUICtrl == null || mUICtrl.mButtonBegin == null || mUICtrl.mButtonReady == null || mUICtrl.mButtonCannel == null || mRoomData == null)
        {
            return;
        }

        mUICtrl.mButtonBegin.gameObject.SetActive(false);
        mUICtrl.mButtonReady.gameObject.SetActive(false);
        mUICtrl.mButtonCannel.gameObject.SetActive(false);

        ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        if (mRoomData.mPlayerDic != null && mRoomData.mPlayerDic.ContainsKey(selfId))
        {
            if (mRoomData.mPlayerDic[selfId].mOwner == true)
            {
                mUICtrl.mButtonBegin.gameObject.SetActive(true);
                mUICtrl.mButtonModify.gameObject.SetActive(true);
            }
            else
            {
                if (mRoomData.mPlayerDic[selfId].mReady == true)
                {
                    mUICtrl.mButtonCannel.gameObject.SetActive(true);
                }
                else
                {
                    mUICtrl.mButtonReady.gameObject.SetActive(true);
                }
                mUICtrl.mButtonModify.gameObject.SetActive(false);
            }
        }
        UpdateRoomStateEffect();
    }

    /// <summary>
    /// Sends a follow request for the last clicked player unless they are already in the fans list.
    /// On a successful reply the panel label changes and a confirmation names the player.
    /// </summary>
    void CarePlayer(GameObject click)
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        Player player = playerSys.GetPlayer(mlastuid);
        if (!playerSys.fans.Contains(player))
        {
            csproto.CSMsgReqBody reqbody = new csproto.CSMsgReqBody();
            reqbody.construct(csproto.csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER);
            reqbody.stFollowPlayer.ullPlayerGID = mlastuid;

            CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER, reqbody, csproto.csprotoMacros.CS_RES_HOMEPAGE_FOLLOW_PLAYER, delegate(bool success, CNetSysEvent netEvt)
            {
                if (success == true && netEvt != null && playerSys != null)
                {
                    mPlayInfoCtrl.mCareLabel.text = "已是好友";
                    MessageBoxSys msgBoxSys = CGameRoot.GetGameSystem<MessageBoxSys>();
                    if (msgBoxSys != null)
                    {
                        msgBoxSys.ShowOK("提示", "成功将" + player.name + "加为好友！", null);
                    }
                }
            });
        }
    }

    /// <summary>
    /// The badge on the chat button shows while the count is above 0.
    /// </summary>
    public void SetNoticeBadge(int count)
    {
        if (mUICtrl == null)
        {
            return;
        }

        Badge.Get(mUICtrl.m_ShowSingleChatClick.gameObject).SetActive(count > 0);
    }

    /// <summary>
    /// Opening the chat box clears the badge, since the messages are now on screen.
    /// </summary>
    void ShowChatBox(GameObject click)
    {
        SingleChatSys scSys = CGameRoot.GetGameSystem<SingleChatSys>();
        scSys.ShowChatBoxUI(LookChatSys.RetUIType.RetUIType_ChatBox);

        if (mUICtrl.m_ShowSingleChatClick != null)
        {
            Badge.Get(mUICtrl.m_ShowSingleChatClick.gameObject).SetActive(false);
        }
    }

    /// <summary>
    /// mlastuid 0 means no avatar has been clicked yet, so no chat window opens.
    /// </summary>
    void ShowChat(GameObject click)
    {
        if (mlastuid > 0)
        {
            SingleChatSys scSys = CGameRoot.GetGameSystem<SingleChatSys>();
            scSys.SetC2CChatPlayerID(mlastuid);
            scSys.ShowSingChatUI(LookChatSys.RetUIType.RetUIType_Room);
        }
    }

    /// <summary>
    /// The first call creates the gift window for the clicked player and hooks its close delegate
    /// to hide the object. Later calls reuse it: they retarget it, show it and call Reshow. The
    /// info panel is closed either way.
    /// </summary>
    void GiveGift(GameObject click)
    {
        if (m_GiftUIObj == null)
        {
            GameObject gameObj = Resources.Load(cgiftpath) as GameObject;
            if (gameObj)
            {
                m_GiftUIObj = Instantiate(gameObj) as GameObject;
            }

            GiftPageUICtrl giftUICtrl = m_GiftUIObj.GetComponent<GiftPageUICtrl>();
            if (giftUICtrl != null)
            {
                giftUICtrl.m_playerId = mlastuid;
                giftUICtrl.m_delegateCloseGiftPage = delegate()
                {
                    m_GiftUIObj.SetActive(false);
                };
            }
        }
        else
        {
            GiftPageUICtrl giftUICtrl = m_GiftUIObj.GetComponent<GiftPageUICtrl>();
            if (giftUICtrl != null)
            {
                giftUICtrl.m_playerId = mlastuid;
                m_GiftUIObj.SetActive(true);
                giftUICtrl.Reshow();
            }
        }

        if (PlayInfoCtrl != null && PlayInfoCtrl.gameObject.active == true)
        {
            PlayInfoCtrl.gameObject.active = false;
        }
    }

    /// <summary>
    /// Fills the song, difficulty and mode labels from RoomSelectSongSys.GameInfo and enables
    /// Change for the owner only. Difficulty or mode values outside the listed cases leave their
    /// labels as they were.
    /// </summary>
    void UpdateGameInfo()
    {
        if (mUICtrl == null)
        {
            return;
        }

        RoomSelectSongSys.RoomGameInfo info = CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo;
        if (info.mIsRandomSong == true) //随机
        {
            mUICtrl.mLabelSongName.text = "随机";
        }
        else //选歌
        {
            CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            // The song name comes from the song record table by SongResId; when no record exists,
            // the label keeps its previous text.
            ResTable.Song_Client cl = recordMgrSys.GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, info.SongResId);
            if (cl != null)
            {
                Song song = new Song(cl);
                mUICtrl.mLabelSongName.text = CUtility.FormatPlayerName(song.songName, 8);
            }
        }
        switch (info.diffType)
        {
            case (ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY):
                {
                    mUICtrl.mLabelDiff.text = "简单模式";
                }
                break;
            case (ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL):
                {
                    mUICtrl.mLabelDiff.text = "普通模式";
                }
                break;
            case (ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_HARD):
                {
                    mUICtrl.mLabelDiff.text = "困难模式";
                }
                break;

        }

        switch (info.HitMode)
        {
            case RoomSelectSongSys.EHiteMode.ERhythmMode:
                {
                    mUICtrl.mLabelMode.text = "击鼓模式";
                    mUICtrl.sprite_jigu.gameObject.SetActive(true);
                    mUICtrl.sprite_lingwu.gameObject.SetActive(false);
                }
                break;
            case RoomSelectSongSys.EHiteMode.EPapaMode:
                {
                    mUICtrl.mLabelMode.text = "领舞模式";
                    mUICtrl.sprite_jigu.gameObject.SetActive(false);
                    mUICtrl.sprite_lingwu.gameObject.SetActive(true);
                }
                break;

        }

        UIButton change = mUICtrl.mButtonChange;
        // change button auth
        if (change != null)
        {
            ulong selfId = CGameRoot.GetGameSystem<PlayerSys>().self.id;
            if (mRoomData.mPlayerDic.ContainsKey(selfId))
            {
                change.isEnabled = mRoomData.mPlayerDic[selfId].mOwner;
            }
        }
    }

    /// <summary>
    /// Builds a new actor list: the local player from PlayerSys.self, and each other player from a
    /// fresh Player object filled with the room's id, sex and worn equipment. The shared PlayerSys
    /// records are not used for the others.
    /// </summary>
    private void SetBeginGameActorData()
    {
        mBeginGameActorData = new CActorSys.CActorDataList();
        Self self = CGameRoot.GetGameSystem<PlayerSys>().self;
        mBeginGameActorData.mSelf = new CActorSys.CActor(self);
        foreach (var item in RoomData.mPlayerDic)
        {
            if (item.Key == self.id)
            {
                continue;
            }

            Player p = new Player();
            p.id = item.Value.mId;
            p.sex = (CommonEnum.Sex)item.Value.mSex;
            for (int i = 0; i < item.Value.mWearEquip.bCount; i++)
            {
                p.mEquipList.Add(item.Value.mWearEquip.Equip[i]);
            }

            CActorSys.CActor actor = new CActorSys.CActor(p);
            mBeginGameActorData.mOthers.Add(actor);
        }
    }

    /// <summary>
    /// Returns the last built list, or null if no start or leave has built one yet.
    /// </summary>
    public CActorSys.CActorDataList GetActorDataList()
    {
        return mBeginGameActorData;
    }

    //开始游戏时後禁止点击
    public void SetBeginControl(bool beginControl)
    {
        // false locks the controls and shows every progress bar; true unlocks them and hides the
        // bars. Owners toggle Modify, Change, Begin and Invite. Others toggle Ready when it is
        // active and Cancel when it exists. The back button follows in both cases.
        if (IsOwner())
        {
            mUICtrl.mButtonModify.isEnabled = beginControl;
            mUICtrl.mButtonChange.isEnabled = beginControl;
            mUICtrl.mButtonBegin.isEnabled = beginControl;
            mUICtrl.mButtonInvite.isEnabled = beginControl;
        }
        else
        {
            if (mUICtrl.mButtonReady.active)
            {
                mUICtrl.mButtonReady.isEnabled = beginControl;
            }
            if (mUICtrl.mButtonCannel)
            {
                mUICtrl.mButtonCannel.isEnabled = beginControl;
            }
        }

        mUICtrl.button_Back.isEnabled = beginControl;
        foreach (var item in mRoomData.mPlayerDic)
        {
            // Avatars with no head info are skipped.
            if (item.Value.mCharacter.HeadInfoCtrl != null)
            {
                item.Value.mCharacter.HeadInfoCtrl.mSlider.gameObject.SetActive(!beginControl);
            }
        }
    }

    /// <summary>
    /// Asks for the full room data. A nonzero result or a transport failure leaves the current
    /// state as it is; success rebuilds the view through Reset.
    /// </summary>
    public void FetchRoomData()
    {
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_NEW_ROOM_DATA);
        body.stGetRoomData.iRoomNum = (int)mRoomData.RoomId;
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csproto.csprotoMacros.CS_REQ_NEW_ROOM_DATA,
                                                   body,
                                                   csproto.csprotoMacros.CS_RES_NEW_ROOM_DATA,
                                                   delegate(bool success, CNetSysEvent netEvt)
                                                   {
                                                       //网络通信正常时，有返回结果
                                                       if (success == true)
                                                       {
                                                           if (netEvt.mMsg.stBody.stGetRoomData.iResult != 0)
                                                           {
                                                               return;
                                                           }

                                                           Reset(netEvt.mMsg.stBody.stGetRoomData.stRoomData);
                                                       }
                                                   }
        );
    }

    /// <summary>
    /// Merges fresh server data into mRoomData. A temporary CRoomData only tells which ids are
    /// still present; avatars of players who left are cleared, ResetData applies the new data with
    /// those ids removed, and missing avatars are built. The UI is then refreshed as at the end of
    /// SysEnter.
    /// </summary>
    public void Reset(csproto.CSNewRoomData newData)
    {
        CRoomData data = CRoomData.CreateRoomData(newData);
        mRemvelist.Clear();
        foreach (var elem in mRoomData.mPlayerDic)
        {
            if (data.mPlayerDic.ContainsKey(elem.Key))
            {
            }
            else
            {
                // Ids are collected here and removed by ResetData, because removing entries during
                // this foreach would break the enumeration.
                mRemvelist.Add(elem.Key);
                elem.Value.mCharacter.Clear();
            }
        }

        mRoomData.ResetData(newData, mRemvelist);

        int avatarCount = 0;
        foreach (var item in mRoomData.mPlayerDic)
        {
            GameObject avatarPos = GameObject.Find("P" + (item.Value.mPlayerIdx + 1).ToString());
            if (avatarPos == null) //如果没有位置则跳过出错
            {
                avatarCount++;
                continue;
            }

            if (item.Value.mCharacter == null)
            {
                Player p = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(item.Value.mId);
                p.sex = (CommonEnum.Sex)item.Value.mSex;
                p.mEquipList.Clear();
                for (int i = 0; i < item.Value.mWearEquip.bCount; i++)
                {
                    p.mEquipList.Add(item.Value.mWearEquip.Equip[i]);
                }
                item.Value.mCharacter = CreateAvatar(p);
                // Unlike SysEnter, the avatar copies the anchor's world position and rotation and
                // is not parented to it.
                item.Value.mCharacter.RootObj.transform.position = avatarPos.transform.position;
                item.Value.mCharacter.RootObj.transform.eulerAngles = avatarPos.transform.eulerAngles;
                item.Value.mCharacter.Name = "XX"; //解决Name值赋值遇到初始化问题的BUG
                item.Value.mCharacter.mCurShowLevel = EAvatarShowLevel.Full;
                item.Value.mCharacter.CreateCollider();
                item.Value.mCharacter.ShowHeadInfo();
                // Uses the cached camera rather than asking CCameraMgr for one, as SysEnter does.
                item.Value.mCharacter.HeadInfoCtrl.mCamera = mAvatarCamera;
                SkeletonCtrl skeleton = item.Value.mCharacter.mAvatar.mAvatarModel.GetComponentInChildren<SkeletonCtrl>();
                if (skeleton != null)
                {
                    item.Value.mCharacter.mAvatar.AddEffect("eff_model_01", skeleton.transform);
                }
                // Attaches the shared panel to each newly built avatar; it is hidden again after
                // the loop.
                ShowPlayerUIInfo(item.Value.mCharacter);
                item.Value.mCharacter.HeadInfoCtrl.mSlider.gameObject.SetActive(false);
                avatarCount++;
            }
        }

        UpdateUI();

        // invite button and change button auth
        SetInviteButtonVisible();
        if (PlayInfoCtrl)
        {
            PlayInfoCtrl.gameObject.active = false;
        }
        UpdateGameInfo();
        mUICtrl.mModifyRoomSprite.gameObject.SetActive(false);

        UpdateOwnerUI(); //更新房间UI
        SetBeginControl(true);
    }

    /// <summary>
    /// Shows or hides head info on every avatar; each entry must have a character.
    /// </summary>
    private void ShowPlayerName(bool bshow)
    {
        foreach (ulong ul in mRoomData.mPlayerDic.Keys)
        {
            CRoomPlayerData data = mRoomData.mPlayerDic[ul];
            if (bshow == true)
            {
                data.mCharacter.ShowHeadInfo();
            }
            else
            {
                data.mCharacter.HideHeadInfo();
            }
        }
    }

    /// <summary>
    /// Opens the clicked player's profile. It closes the panel and hides the room UI first.
    /// SetUIActive(false) sets mCameraContext to 0, so it must run before mCameraContext is set to
    /// 1, or the 1 would be overwritten.
    /// </summary>
    void SeeInfo(GameObject click)
    {
        if (PlayInfoCtrl != null && PlayInfoCtrl.gameObject.active == true)
        {
            PlayInfoCtrl.gameObject.active = false;
        }
        SetUIActive(false);
        CPlayerInfoSys.mCameraContext = 1;
        CPersonalInfoSys sys = CGameRoot.GetGameSystem<CPersonalInfoSys>();
        sys.LoadPrefab(mlastuid);
    }

    /// <summary>
    /// Shows or hides the avatar head info and the three room UI groups together, and always sets
    /// the camera context back to 0.
    /// </summary>
    public void SetUIActive(bool visible)
    {
        ShowPlayerName(visible);
        mUICtrl.mRightBottom.SetActive(visible);
        mUICtrl.mTop.SetActive(visible);
        mUICtrl.mLeft.SetActive(visible);
        CPlayerInfoSys.mCameraContext = 0;
    }

    #endregion
};
