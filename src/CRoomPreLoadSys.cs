/*
 * Coordinates the song preload before a room match starts. PreLoadTrackData clears every player's
 * mLoaded flag and queues the song's files. When they load, OnLoadDone marks the local player and
 * reports to the server. Server notices mark other players and call UpdateLoadState. Once every
 * player is loaded, that method arms a two-second countdown, which SysUpdate announces in chat.
 * When the countdown ends, SysUpdate switches to the loading state for the chosen mode. On a
 * failure or a restart notice, the begin control in CRoomWaitingSys is re-enabled.
 */
using UnityEngine;
using csproto;
using System.Collections.Generic;

public class CRoomPreLoadSys : CGameSystem
{
    /// <summary>
    /// True from queuing the load until a failure, restart or leave. It blocks a second preload,
    /// and player-change notices are only handled while it is set.
    /// </summary>
    public bool mLoading = false;

    CLoadReqList mLoadReqList = null;

    public bool mBeginFlag = false;
    /// <summary>
    /// Countdown seconds, reset to 2 by UpdateLoadState and reduced each frame by SysUpdate while
    /// mBeginFlag is set.
    /// </summary>
    public float mTime = 2;
    /// <summary>
    /// The last whole second announced, so each second is posted to chat only once.
    /// </summary>
    int mlastTime;

    /// <summary>
    /// Weights for the five rhythm requests in queue order: track info, camera, rhythm, BGM,
    /// animation. They sum to 1, so GetLoadProgress can scale the total to 0–100.
    /// </summary>
    private readonly float[] cRhythmFileSizeRate = new float[]{
        5f/100,
        5f/100,
        5f/100,
        75f/100,
        10f/100};

   private readonly float[] cSoundFileSizeRate = new float[]{
        5f/100,
        5f/100,
        40f/100,
        35f/100,
        5f/100,
        5f/100,
        5f/100};



    public CRoomPreLoadSys()
    {

    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] {
            new SEventData(csprotoMacros.CS_NOTIFY_ROOMLOAD_FINISH, NetResponse_NotifyRoomLoadFinish),
            new SEventData(csprotoMacros.CS_RES_NEW_NOTIFY_PLAYER_CHG, NetResponse_NotifyPlayerChg),
			new SEventData(csprotoMacros.CS_RES_REPORT_GAMELOAD_FINISH, NetResponse_ReportGameLoadFinish),
			new SEventData(csprotoMacros.CS_NOTIFY_ROOMGAME_RESTART, NetResponse_NotifyRoomGameRestart),
        };
    }

	/// <summary>
	/// Resets the preload state so a later PreLoadTrackData can run again, and hands the begin
	/// control back to the waiting room.
	/// </summary>
	bool NetResponse_NotifyRoomGameRestart(IEvent evt)
	{
		CRoomWaitingSys roomWaitingSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();

		if( roomWaitingSys != null)
		{
			roomWaitingSys.SetBeginControl(true);
		}
		mLoading = false;
		mLoadReqList = null;
		mBeginFlag = false;

		return false;
	}

	
	bool NetResponse_NotifyPlayerChg(IEvent evt)
	{
        if (mLoading)
        {
            CNetSysEvent stGameEvt = evt as CNetSysEvent;
            if (stGameEvt != null)
            {
                CSNotifyPlayerChg stRsp = stGameEvt.mMsg.stBody.stNotifyPlayerChg;
                // Rechecks whether every player is loaded when a type-2 change arrives during
                // loading.
                if (stRsp.bChgType == 2)
                {
                    UpdateLoadState();
                }
            }
        }


		return false;
	}


    bool NetResponse_NotifyRoomLoadFinish(IEvent evt)
    {
        CNetSysEvent stGameEvt = evt as CNetSysEvent;
        if (stGameEvt != null) 
        {
            CSNotifyGameLoadFinish stRsp = stGameEvt.mMsg.stBody.stGameLoadFinish;
			
            CRoomData data = CGameRoot.GetGameSystem<CRoomWaitingSys>().RoomData;

            // Guids not in the room's player dictionary are ignored.
            if (data.mPlayerDic.ContainsKey(stRsp.ullPlayerGuid) == true)
            {
                data.mPlayerDic[stRsp.ullPlayerGuid].mLoaded = true;
                UpdateLoadState();
            }
        }

        return false;
    }

	bool NetResponse_ReportGameLoadFinish(IEvent evt)
	{
		CNetSysEvent stGameEvt = evt as CNetSysEvent;
		if (stGameEvt != null) 
		{
			CSResReportGameLoadFinish stRsp = stGameEvt.mMsg.stBody.stResGameLoadFinish;

			// When RemindNetResult reports an error, loading stops and the begin button is
			// restored. On success, the all-loaded check runs again.
			if (CGameSystem.RemindNetResult(stRsp.iResult))
			{
				//发生了错误，无法进入，则关闭，重新开启
				CRoomWaitingSys roomWaitingSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();

				if( roomWaitingSys != null)
				{
					roomWaitingSys.SetBeginControl(true);
				}
				mLoading = false;
				return false;
			}

			UpdateLoadState();
		}
		return false;
	}

	
    public void NetRequest_ReqRoomLoadFinish()
    {
		CSMsgReqBody reqMsg = new CSMsgReqBody();
		reqMsg.construct(csprotoMacros.CS_REQ_REPORT_GAMELOAD_FINISH);

        CGameSystem.NetSys.SendMsg(reqMsg, csprotoMacros.CS_REQ_REPORT_GAMELOAD_FINISH);
    }

	/// <summary>
	/// Returns at the first player still unloaded. Only when every entry in mPlayerDic is loaded
	/// does it set mBeginFlag and restart the two-second timer. An empty dictionary also arms the
	/// countdown.
	/// </summary>
	void UpdateLoadState()
	{
		CRoomData data = CGameRoot.GetGameSystem<CRoomWaitingSys>().RoomData;
		foreach (KeyValuePair<ulong, CRoomPlayerData> kp in data.mPlayerDic)
		{
			if (kp.Value.mLoaded == false)
			{
				return;
			}
		}
		
		mBeginFlag = true;
		mTime = 2f;
	}

    public override bool SysEnter()
    {
		mLoading = false;

        return false;
    }

    /// <summary>
    /// Dropping mLoadReqList means a load that finishes later fails the identity check in
    /// OnLoadDone and is only logged.
    /// </summary>
    public override void SysLeave()
    {   
        if (mLoadReqList != null)
        {
            mLoadReqList.mList.Clear();
            mLoadReqList = null;
        }

		mLoading = false;
    }

    public override void SysUpdate()
    {
		if(mBeginFlag)
		{
			// Each new whole second posts one message showing one more than the truncated value.
			// From mTime 2.0 the messages show 3, then 2 at 1.x, then 1 at 0.x.
			int tempTime =  (int)(mTime);
			if(mlastTime != tempTime)
			{
				mlastTime = tempTime;

				tempTime++;

				string str = "游戏将于" + tempTime.ToString() + "秒开始";
				ChatSys chatSys = CGameRoot.GetGameSystem<ChatSys>();
				chatSys.AddLocalMsg(str, ChatSys.SelfDefineMSGType.SelfDefineMSGType_System);
			}
			

			// The check comes before the decrement, so the switch happens on the first frame after
			// mTime reaches 0 or below. mBeginFlag is then cleared so it runs once.
			if(mTime <= 0)
			{
				SwitchToNextState();
				mBeginFlag = false;
			}

			mTime -= Time.deltaTime;
		}
            

    }

	public void PreLoadTrackData()
	{
		Song currentMusicInfo = CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo.CurSelectedSong;

		if (null == currentMusicInfo)
		{
			CGameSystem.Log(ELogLevel.Error, ELogTag.RoomGaming, "歌曲ID错误");
			msgBox.ShowOK("提示", "歌曲信息错误", null);
			
			return;
		}

		// Any preload already queued wins; a second call does nothing.
		if (mLoading == true)
		{
			return;
		}

		//设置没人都未开始
		CRoomData data = CGameRoot.GetGameSystem<CRoomWaitingSys>().RoomData;
		
		if(data == null)
		{
			Debug.LogError("room data is null");
			return;
		}

		// Every player starts unloaded, so the countdown waits for fresh load reports from all of
		// them.
		foreach (KeyValuePair<ulong, CRoomPlayerData> kp in data.mPlayerDic)
		{
			kp.Value.mLoaded = false;
		}

		if (currentMusicInfo.songType == ESongType.Rhythm)
		{
			// The request order must match cRhythmFileSizeRate, because GetLoadProgress weights
			// requests by index.
			mLoadReqList = new CLoadReqList("Loading", OnLoadDone);
			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetTrackInfoFilePath(currentMusicInfo.songNamePinyin)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetCameraStreamFilePath(currentMusicInfo.songNamePinyin)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetRhythmFilePath(currentMusicInfo.songNamePinyin, currentMusicInfo.diff)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongAudio, CResPathMgr.GetBGMFilePath(currentMusicInfo.songNamePinyin)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetAnimationStreamFilePath(currentMusicInfo.songNamePinyin)));

			CGameRoot.GetGameSystem<CResourceSys>().AddLoadRequestList(mLoadReqList);
			mLoading = true;
		}
		else if (currentMusicInfo.songType == ESongType.PaPa)
		{
			mLoadReqList = new CLoadReqList("Loading", OnLoadDone);
			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetTrackInfoFilePath(currentMusicInfo.songNamePinyin)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetCameraStreamFilePath(currentMusicInfo.songNamePinyin)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetPaPaFilePath(currentMusicInfo.songNamePinyin, currentMusicInfo.diff)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongAudio, CResPathMgr.GetBGMFilePath(currentMusicInfo.songNamePinyin)));

			mLoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetAnimationStreamFilePath(currentMusicInfo.songNamePinyin)));

			CGameRoot.GetGameSystem<CResourceSys>().AddLoadRequestList(mLoadReqList);
			mLoading = true;
		}
		else
		{
			// Song types other than Rhythm and PaPa throw.
			throw new System.Exception();
		}
	}
   
    public void OnLoadDone(CLoadReqList loadReqList)
    {
		// Only the list this system queued is accepted. A callback for a cleared or replaced list
		// is logged instead.
		if (mLoadReqList == loadReqList && mLoadReqList != null)
		{
			if (mLoadReqList.AllDone && !mLoadReqList.mHaveError)
			{
				ulong uid = CGameRoot.GetGameSystem<PlayerSys>().self.id;
				
				CRoomData data = CGameRoot.GetGameSystem<CRoomWaitingSys>().RoomData;
				
				// The local player's id must be in mPlayerDic, or the indexer throws.
				data.mPlayerDic[uid].mLoaded = true;
				
				// Other players learn of this load through the server's notices, which reach
				// NetResponse_NotifyRoomLoadFinish.
				NetRequest_ReqRoomLoadFinish();
			}
			else
			{
				msgBox.ShowOK("提示", "加载歌曲信息失败!", null);
				mLoading = false;
				
				CRoomWaitingSys roomWaitingSys = CGameRoot.GetGameSystem<CRoomWaitingSys>();
				
				if( roomWaitingSys != null)
				{
					roomWaitingSys.SetBeginControl(true);
				}
			}
		}
		else
		{
			CGameSystem.Log(ELogLevel.Error, ELogTag.RoomGaming, "PreLoad is done but curstate is not in waitingroom");
		}
    }

    protected void SwitchToNextState()
    {
        CRoomData data = CGameRoot.GetGameSystem<CRoomWaitingSys>().RoomData;

        if (data == null)
        {
            Log(ELogLevel.Error, ELogTag.RoomGaming, "room data is null");
            return;
        }

        RoomSelectSongSys.RoomGameInfo gameInfo = CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo;

        int uSelectMusicId = gameInfo.SongResId;

        // The chosen song is handed to CTrackDataLoader before the state switch. The HitMode then
        // picks the rhythm or PaPa loading state; any other mode throws.
        CGameRoot.GetGameSystem<CTrackDataLoader>().SetSong((uint)uSelectMusicId);

        if (gameInfo.HitMode == RoomSelectSongSys.EHiteMode.ERhythmMode)
        {
			CGameRoot.SwitchToState(EStateType.RoomLoading);
        }
        else if (gameInfo.HitMode == RoomSelectSongSys.EHiteMode.EPapaMode)
        {
            CGameRoot.SwitchToState(EStateType.RoomPaPaLoading);
        }
        else
        {
            throw new System.Exception();
        }
    }

    /// <summary>
    /// Returns 100 when nothing is queued. Otherwise it sums each request's mProgress times its
    /// weight. If only the BGM request (weight 0.75) is complete and the rest are at 0, the result
    /// is 75.
    /// </summary>
    public int GetLoadProgress()
    {
        if (mLoadReqList == null)
        {
            return 100;
        }

        float progress = 0;
        for (int i = 0; i < mLoadReqList.mList.Count; i++)
        {
            CLoadReq loadReq = mLoadReqList.mList[i];

            progress += loadReq.mProgress * cRhythmFileSizeRate[i];
        }

        return (int)(progress * 100);
    }
}
