/*
 * Plays back a recorded song through CSoundGamingCore and runs the playback screen. One of three
 * PlayBack overloads handles a local song, a fresh temporary recording or a web song. Each sets
 * the song, owner, partners, audio path and source type. Owners or partners whose wear info is
 * empty are fetched first. RealPlayBack then builds actor data and either starts the loading state
 * or, already in the SoundPlayBack state, loads the recording in the core. SysEnter builds the UI,
 * wires the return and save buttons, requests comments and plays the stored path. SysUpdate ends
 * playback with a fade on error or end status. Follow, like, dislike and comment replies update
 * cached counts and the UI. SysLeave clears per-song state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using csproto;
using ResTable;

public class CSoundPlayBack : CGameSystem, IActorDataContainer
{
	/// <summary>
	/// Set by the PlayBack overloads and passed to LoadRecordAudio; SysLeave resets it to ENone.
	/// </summary>
	public enum ESongSourceType
	{
		ENone,
		ELocalSong, //本地乐曲
		EWebSong, //网络乐曲
		ETempFile, //临时生成的
	}


    private const string m_strPlayBackUIPrefeb = "UI/SoundMode/PlayBackUI";
	private AudioSound m_AudioSourcePlayBack;
    private AudioMicrophone m_MicrophoneInput;

    private ESongSourceType m_SongSourceType;
    private GameObject m_UIPlayBack;
    private PlayBackUICtrl m_UICtrl;
    private Song m_Song;
    private WWW m_www;
    /// <summary>
    /// True for local and web songs, which hides the save button; SysLeave resets it to false.
    /// </summary>
    private bool m_bSaved = false;
    private ulong m_OwnerID;
    private ulong[] m_ParterIDs;
    /// <summary>
    /// Zero means the song has no server GID, as with a temporary recording, and GetAllComment then
    /// sends nothing.
    /// </summary>
    private ulong m_SongGid = 0;
    private string m_strAudioFilePath;
    /// <summary>
    /// When set, it runs at the end of the fade-out instead of switching to MainPage.
    /// </summary>
    VoidDelegate mEndCallBack;
    private CSoundGamingCore m_soundCore;
    /// <summary>
    /// Commenter GIDs in the same order as astComment, so entry i names comment i.
    /// </summary>
    List<ulong> mCommentidlist = new List<ulong>();
	csproto.CSResGetSongComment mResponseSongComment;
	/// <summary>
	/// Time.time of the last accepted return click, used to throttle OnReturnClick.
	/// </summary>
	float fLastClickTime = 0;

    /// <summary>
    /// Built by SetActorData and handed out through GetActorDataList; null when the owner player is
    /// not found.
    /// </summary>
    CActorSys.CActorDataList mActorDataList;	
	
	/// <summary>
	/// Returns the pinyin name of the song, or an empty string when no song is set.
	/// </summary>
	public string SongPath
	{
		get
		{
			if(m_Song == null)
			{
				return string.Empty;
			}
			return m_Song.songNamePinyin;
		}
	}
	
	public string SongName
	{
		get
		{
			if(m_Song != null)
			{
				return m_Song.songName;
			}
			return string.Empty;
		}
	}
	
	public ulong SongGID
	{
		get
		{
			return m_SongGid;
		}
	}
	
	public ulong OwnerId
	{
		get
		{
			return m_OwnerID;
		}
	}
	
	public Song PlayBackSong
	{
		get
		{
			return m_Song;
		}
	}

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] 
        { 
            new SEventData((int)ESysEvent.GamePause, OnGamePause),
            new SEventData((int)ESysEvent.AwakeFromPauseEnd, OnGameReture),
            new SEventData(csprotoMacros.CS_RES_HOMEPAGE_GET_SONG_COMMENT, OnResHomePageGetSongComment),
            new SEventData(csprotoMacros.CS_NOTIFY_ATTR_VALUE, OnNetNotify_AttributeValue)
        };
    }

    /// <summary>
    /// 游戏继续
    /// </summary>
    bool OnGameReture(IEvent evt)
    {
        if (SysEnabled)
        {
        }
        return false;
    }
    /// <summary>
    /// 游戏暂停
    /// </summary>
    bool OnGamePause(IEvent evt)
    {
        if (SysEnabled)
        {
        }
        return false;
    }

    /// <summary>
    /// Any attribute change notification refreshes the diamond and money displays while the UI
    /// exists.
    /// </summary>
    bool OnNetNotify_AttributeValue(IEvent evt)
    {
        if (m_UICtrl != null)
        {
            m_UICtrl.UpdateDiamond();
            m_UICtrl.UpdateMoney();
        }
        return false;
    }

	#region 玩法 证明

	/// <summary>
	/// The follow reply handler ignores the success flag and checks only the result code and the
	/// player GID.
	/// </summary>
	public void NetRequest_Follow()
	{
		CSMsgReqBody reqBody = new CSMsgReqBody();
		reqBody.construct(csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER);

		reqBody.stFollowPlayer.ullPlayerGID = OwnerId;

		//-----------------------
		//发送消息
		//-----------------------
		CGameSystem.ReConnectSys.SendGuaranteedMsg((ushort)csprotoMacros.CS_REQ_HOMEPAGE_FOLLOW_PLAYER, reqBody, (ushort)csprotoMacros.CS_RES_HOMEPAGE_FOLLOW_PLAYER, (bSucess, netEvt) =>
		{
			OnNetResponse_FollowPlayer(netEvt);
		});
	}

	private bool OnNetResponse_FollowPlayer(IEvent evt)
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if(netEvt != null)
		{
			csproto.CSResFollowPlayer response = netEvt.mMsg.stBody.stFollowPlayer;
			// The UI refreshes only if the reply is for the current owner, so a late reply for an
			// earlier owner is ignored.
			if(response.dwResult == 0 && response.ullPlayerGID == OwnerId)
			{
                if (m_UICtrl != null)
                {
					m_UICtrl.UpdateFollow();
				}
			}
		}
		return false;
	}
	
	public void NetRequest_UnFollowBtn()
	{
		CSMsgReqBody reqBody = new CSMsgReqBody();
		reqBody.construct(csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER);
		
		reqBody.stUnFollowPlayer.ullPlayerGID = OwnerId;
		
		//-----------------------
		//发送消息
		//-----------------------
		CGameSystem.ReConnectSys.SendGuaranteedMsg((ushort)csprotoMacros.CS_REQ_HOMEPAGE_UNFOLLOW_PLAYER, reqBody, 
            (ushort)csprotoMacros.CS_RES_HOMEPAGE_UNFOLLOW_PLAYER, (bSucess, netEvt) =>
		{
			NetResponse_UnFollowBtn(netEvt);
		});
	}
	
	private bool NetResponse_UnFollowBtn(IEvent evt)
	{
		CNetSysEvent netEvt = evt as CNetSysEvent;
		if(netEvt != null)
		{
			// Reads the reply through GetParam1 rather than netEvt.mMsg and checks only the result
			// code, not the player GID.
			CSMsgResponse msg = evt.GetParam1() as CSMsgResponse;

			if(msg.stBody.stUnFollowPlayer.dwResult == 0 )
			{
                if (m_UICtrl != null)
                {
					m_UICtrl.UpdateFollow();
				}
			}
		}
		return false;
	}

    /// <summary>
    /// On a successful reply the handler stops early if RemindNetResult returns true for the result
    /// code. A free like decrements the player's FreeLikeCount and records the like time. The
    /// owner's cached like count for the song grows by GetLikePointFromType, but only if that song
    /// is in the owner's SelfSongDetail. The caller's callback runs only after these checks; then
    /// the like effect plays.
    /// </summary>
    public void NetRequest_LikeSong(ulong ulSongGID, int nType, DMsgReceiveCallback callBack)
    {
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_HOMEPAGE_LIKE_SONG);

        reqBody.stLikeSong.ullSongGID = ulSongGID;
        reqBody.stLikeSong.iLikeType = nType;

        //-----------------------
        //发送消息
        //-----------------------
        CGameSystem.ReConnectSys.SendGuaranteedMsg((ushort)csprotoMacros.CS_REQ_HOMEPAGE_LIKE_SONG, reqBody,
            (ushort)csprotoMacros.CS_RES_HOMEPAGE_LIKE_SONG, (bSucess, netEvt) =>
            {
                if (bSucess)
                {
                    CSResLikeSong response = netEvt.mMsg.stBody.stLikeSong;

                    if (CGameSystem.RemindNetResult((int)response.dwResult))
                        return;

                    if (response.iLikeType == (int)EResLikeSongType.RES_LIKE_SONG_TYPE_FREE)
                    {
                        CGameRoot.GetGameSystem<PlayerSys>().self.FreeLikeCount--;
                        CSongLikeHelper.Instance.SetLikeTime(response.ullSongGID);
                    }

                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(OwnerId);
                    if (player != null && player.SelfSongDetail.ContainsKey(response.ullSongGID))
                    {
                        player.SelfSongDetail[response.ullSongGID].songInfo.ullLikeNum += (ulong)GetLikePointFromType((EResLikeSongType)response.iLikeType);
                    }

                    if (callBack != null)
                    {
                        callBack(bSucess, netEvt);
                    }

                    if (m_UICtrl != null)
                    {
                        m_UICtrl.HideLikeContainer();
                        m_UICtrl.ShowLikeEff((EResLikeSongType)response.iLikeType);

                        //神曲音效
                        if (response.iLikeType == (int)EResLikeSongType.RES_LIKE_SONG_TYPE_DIAMOND_3)
                        {
                            m_UICtrl.PlayHappySound();
                        }
                    }
                }
            });
    }

    /// <summary>
    /// Mirrors the like flow, except it records the egg time, adds exactly one to the cached
    /// dislike count and plays the egg effect and sound.
    /// </summary>
    public void NetRequest_DisLikeSong(ulong ulSongGid, DMsgReceiveCallback callBack)
    {
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_HOMEPAGE_DISLIKE_SONG);

        reqBody.stDisLikeSong.ullSongGID = ulSongGid;

        //-----------------------
        //发送消息
        //-----------------------
        CGameSystem.ReConnectSys.SendGuaranteedMsg((ushort)csprotoMacros.CS_REQ_HOMEPAGE_DISLIKE_SONG, reqBody, 
            (ushort)csprotoMacros.CS_RES_HOMEPAGE_DISLIKE_SONG, (bSucess, netEvt) =>
            {
                if (bSucess)
                {
                    CSResDisLikeSong response = netEvt.mMsg.stBody.stDisLikeSong;

                    if (CGameSystem.RemindNetResult((int)response.dwResult))
                        return;

                    CSongLikeHelper.Instance.SetEggTime(response.ullSongGID);

                    Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(OwnerId);
                    if (player != null && player.SelfSongDetail.ContainsKey(response.ullSongGID))
                    {
                        player.SelfSongDetail[response.ullSongGID].songInfo.ullDisLikeNum ++;
                    }

                    if (callBack != null)
                    {
                        callBack(bSucess, netEvt);
                    }

                    if (m_UICtrl != null)
                    {
                        m_UICtrl.ShowEggEff();
                        m_UICtrl.PlayEggSound();
                    }
                }
            });
    }

    /// <summary>
    /// Returns iAddLikeNum from the ResLikeSong record that is looked up, or 0 when there is no
    /// such record.
    /// </summary>
    public int GetLikePointFromType(EResLikeSongType eType)
    {
        int iTypeKey = 0;
        CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResLikeSong likeData = recordSys.GetRecord<ResLikeSong>(CRecordMgrSys.cIdxLikeSong, iTypeKey);
        if (null != likeData)
        {
            return likeData.iAddLikeNum;
        }
        return 0;
    }

    /// <summary>
    /// Keeps the whole reply, collects the bCount commenter GIDs and tries to render at once. It
    /// then asks PlayerSys for platform info on those GIDs; when players change, the delegate
    /// hooked in SysEnter calls PlayerSys_OnPlayerChange again to render with the names.
    /// </summary>
    public bool OnResHomePageGetSongComment(IEvent evt)
    {
        mCommentidlist.Clear();
        CNetSysEvent netEvt = evt as CNetSysEvent;
        csproto.CSResGetSongComment response = netEvt.mMsg.stBody.stGetSongComment;
        mResponseSongComment = response;
        for (int i = 0; i < response.bCount; i++)
        {
            mCommentidlist.Add(response.astComment[i].ullGIDA);
        }
        PlayerSys_OnPlayerChange();
        CGameRoot.GetGameSystem<PlayerSys>().SendRequest_GetPlatformInfo(mCommentidlist);
        return false;
    }

    public void GetAllComment()
    {
        CNetSys netSys = CGameRoot.GetGameSystem<CNetSys>();
        CSMsgReqBody reqBody = new CSMsgReqBody();
        reqBody.construct(csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT);
        if (0 != m_SongGid)
        {
            reqBody.stGetSongComment.ullSongGID = m_SongGid;
            netSys.SendMsg(reqBody, (ushort)csprotoMacros.CS_REQ_HOMEPAGE_GET_SONG_COMMENT);
        }
    }

	#endregion

    public override void SysInitial()
    {
        base.SysInitial();
    }

    void OnReturnClick()
    {
		// Accepts a click only more than 2 seconds after the last accepted one. For example,
		// clicks at 10.0, 11.5 and 12.1 start a fade at 10.0 and 12.1; the click at 11.5 is
		// dropped.
		if( Time.time - fLastClickTime > 2.0f )
		{
			fLastClickTime = Time.time;
			StartCoroutine(EndPlayBackCo());
		}
    }

    public override bool SysEnter()
    {
        GameObject prefeb = Resources.Load(m_strPlayBackUIPrefeb) as GameObject;
        m_UIPlayBack = (GameObject)GameObject.Instantiate(prefeb);
        m_UICtrl = m_UIPlayBack.GetComponent<PlayBackUICtrl>();
        if (m_UICtrl != null)
        {
            EventDelegate.Set(m_UICtrl.m_ButtonReturn.onClick, OnReturnClick);
            m_UICtrl.m_EvtListenerSave.onClick = Save;
        }
        // Shows the save button only for a song not yet saved, that is, a fresh temporary
        // recording.
        UpdateSaveBtnState();

        // Removed again in SysLeave; an extra subscription would render the comments more than
        // once.
        CGameRoot.GetGameSystem<PlayerSys>().playerChangeDelegate += PlayerSys_OnPlayerChange;

        // A previous song's comments are dropped; this song's arrive with the reply to GetAllComment.
        mResponseSongComment = null;
        GetAllComment();
        m_soundCore = CGameRoot.GetGameSystem<CSoundGamingCore>();
        m_soundCore.ShowTopLeftUI(false);
        m_soundCore.ShowTopRightUI(false);
        m_soundCore.ShowMidiUI(false);
        // Plays whatever path the last PlayBack call stored, so a PlayBack overload must run
        // before the system is entered.
        LoadAndPlayAudio(m_strAudioFilePath);
        GameObject camEff = GameObject.Find("cam_eff");
        if (camEff)
            camEff.SetActive(false);

		//send service
		CTaskSys taskSys = CGameRoot.GetGameSystem<CTaskSys>();
		if(taskSys != null)
		{
			taskSys.FilterTaskEvent(csproto.csprotoMacros.CS_TASK_EVENT_VIEW_SONG, 0);
		}
		return false;
    }

    protected void InnerPlayBack()
    {
        // A missing file is only logged; the load is still started, and a failure surfaces as an
        // error status handled in SysUpdate.
        if (!File.Exists(m_strAudioFilePath))
        {
            Debug.Log("File is Not Exists: " + m_strAudioFilePath);
        }
        StartCoroutine(m_soundCore.LoadRecordAudio(m_strAudioFilePath, m_SongSourceType, true, null));
    }

    public override void SysUpdate()
    {
		if (CGameRoot.GetGameSystem<CSoundGamingCore>().SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_ERROR)
		{
			// The status goes back to NULL before the fade starts, so the fade is started once and
			// not on every frame.
			CGameRoot.GetGameSystem<CSoundGamingCore>().SoundPlayStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;
            StartCoroutine(EndPlayBackCo());
		}
		else if ( CGameRoot.GetGameSystem<CSoundGamingCore>().SoundPlayStatus == Voc_SoundPlayStatus.SOUNDPLAYSTATUS_END )
		{
			CGameRoot.GetGameSystem<CSoundGamingCore>().SoundPlayStatus = Voc_SoundPlayStatus.SOUNDPLAYSTATUS_NULL;
            StartCoroutine(EndPlayBackCo());
		}
    }

    /// <summary>
    /// 离开这个系统
    /// </summary>
    public override void SysLeave()
    {
        CTimeMgr timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        // Game time is paused while leaving.
        timeMgr.Pause();

        if (m_AudioSourcePlayBack != null)
        {
            m_AudioSourcePlayBack.Stop();
            m_AudioSourcePlayBack = null;
        }

        if (null != m_UICtrl)
        {
            m_UICtrl.ReleaseTexture();
            m_UICtrl = null;
        }

        if (null != m_UIPlayBack)
        {
            Object.DestroyObject(m_UIPlayBack);
            m_UIPlayBack = null;
        }

        if (null != m_www)
        {
            m_www.Dispose();
            m_www = null;
        }
        // Per-song state is reset. The owner, partners, audio path and comment reply are not
        // cleared here; the comment reply is cleared on the next SysEnter.
        m_bSaved = false;
        m_Song = null;
        m_SongGid = 0;
        mEndCallBack = null;
        m_SongSourceType = ESongSourceType.ENone;
        CGameRoot.GetGameSystem<PlayerSys>().playerChangeDelegate -= this.PlayerSys_OnPlayerChange;
    }

    /// <summary>
    /// Fades the scene out, then runs mEndCallBack if one was given, otherwise switches to
    /// MainPage.
    /// </summary>
    IEnumerator EndPlayBackCo()
    {
        yield return StartCoroutine(CUtility.SceneFadeOut(delegate()
        {
            Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(m_OwnerID);
            if (player == null)
            {
                player = CGameRoot.GetGameSystem<PlayerSys>().self;
            }

            if (mEndCallBack != null)
            {
                mEndCallBack();
            }
            else
            {
                CGameRoot.SwitchToState(EStateType.MainPage);
            }
        }));
    }
    public void EndPlayBack()
    {
        StartCoroutine(EndPlayBackCo());
    }

    private void OnDestroy()
    {
    }

    void UpdateSaveBtnState()
    {
        if (m_UICtrl != null)
        {
            m_UICtrl.btnSave.gameObject.SetActive(!m_bSaved);
        }
    }

    void Save(GameObject go)
    {
        // Playback is paused while saving; depending on the outcome, the code below resumes it.
        m_soundCore.Pause();
        CRecordSaveHelper recordSaveHelper = CGameRoot.GetGameSystem<CRecordSaveHelper>();

        recordSaveHelper.Save((bSucess) =>
        {
            if (bSucess)
            {
				CPlayerInfoSys infoSys = CGameRoot.GetGameSystem<CPlayerInfoSys>();
				if(infoSys == null)
				{
					return;
				}

                CGameRoot.GetGameSystem<MessageBoxSys>().Show(EMsgBoxType.OKCancel, "提示", "保存成功！是否前往作品列表上传作品？", "前往上传", "留在此页", 
                    (btnType, hideByCode) =>
                    {
                        // Yes opens the current player's my-song page; any other button resumes
                        // playback.
                        if (EMsgBoxBtnType.Yes == btnType)
                        {
                            ulong uOwnerID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
                            NewPersonalInfoSys personalInfoSys_ = CGameRoot.GetGameSystem<NewPersonalInfoSys>();
                            personalInfoSys_.switchTo(NewPersonalInfoSys.PERSONALINFO_PAGE.PP_MY_SONG, uOwnerID);
                        }
                        else
                        {
                            m_soundCore.Resume();
                        }
                    });
            }
            else
            {
                m_soundCore.Resume();
            }
        });

        // If the helper is not saving after the call, playback resumes here; otherwise the save
        // callback resumes it.
        if (!recordSaveHelper.mIsSaving)
        {
            m_soundCore.Resume();
        }

    }
    #region 音频载入
    /// <summary>
    /// Creates the record-type audio sound at most once and unmutes it.
    /// </summary>
    private void InitAudioSource()
    {
        if (m_AudioSourcePlayBack == null)
        {
            m_AudioSourcePlayBack = AudioSoundFactory.CreateAudioSound(gameObject, VOC_SongType.SONGTYPE_RECORD, false);
            m_AudioSourcePlayBack.mute = false;
        }
    }

    private void LoadAndPlayAudio(string FilePath)
    {
        m_strAudioFilePath = FilePath;
        InnerPlayBack();
        Debug.Log("end LoadAndPlayAudio");
    }

    private IEnumerator LoadAudioCo(string FilePath)
    {
        while (!m_www.isDone)
        {
            yield return null;
        }

        Debug.Log("Begin Play");
        InnerPlayBack();
    }

    /// <summary>
    /// Asks for wear info, then waits for CS_RES_GET_WEAR_INFO. On timeout the callback is not run,
    /// so RealPlayBack never starts.
    /// </summary>
    IEnumerator GetFriendWareInfoCo(List<ulong> idList, VoidDelegate Callback)
    {
        CGameRoot.GetGameSystem<CPlayerInfoSys>().NetRequest_GetWearInfo(idList);
        CEvtWaiter waitNet = new CEvtWaiter(csprotoMacros.CS_RES_GET_WEAR_INFO);
        yield return StartCoroutine(CGameSystem.EventMgr.WaitEvent(waitNet));
        if (waitNet.mState == EEvtWaiterState.OutOfTime)
        {
            yield break;
        }

        if (Callback != null)
        {
            Callback();
        }
    }

    /// <summary>
    /// Adds the owner if the owner is cached with an empty equip list. It also adds each nonzero
    /// partner GID whose equip list is empty; zero entries are skipped. It returns false only when
    /// PlayerSys is missing. For example, an owner with gear and partners {0, 42}, where 42 has no
    /// gear, gives {42}.
    /// </summary>
    private bool CheckWareInfo(ulong uOwnerID, ulong[] idArry, ref List<ulong> uIdList)
    {
        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
        if (sys == null)
        {
            return false;
        }

        Player player = sys.GetPlayer(uOwnerID);
        if (player != null && player.mEquipList.Count == 0)
        {
            uIdList.Add(uOwnerID);
        }

        if (idArry != null)
        {
            for (int i = 0; i < idArry.Length; i++)
            {
                ulong uId = idArry[i];
                if (uId != 0)
                {
                    Player friend = sys.GetPlayer(uId);
                    if (friend.mEquipList.Count == 0)
                    {
                        uIdList.Add(idArry[i]);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the actor data first. Outside the SoundPlayBack state it points the track loader at
    /// the song and starts the playback loading; already in that state, it just reloads the
    /// recording.
    /// </summary>
    private void RealPlayBack()
    {
        //查询过穿戴信息了
        SetActorData();
        if (CGameRoot.CurState != EStateType.SoundPlayBack)
        {
            CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
            loader.SetSong(m_Song.id);

            CGameRoot.GetGameSystem<CLoadingSys>().Load(ELoadingType.ELoadingSoundPlayBack);
        }
        else
        {
            InnerPlayBack();
        }
    }

    #endregion

    #region ISongContainer

    public void PlayBack(LocalSongInfo songInfo, ulong uOwnerGID, VoidDelegate CallBack)
	{
        if (songInfo == null)
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.SoundPlayBack, "localsonginfo is null");
            return;
        }

		// The source type is set before the record lookup, so a missing song record returns with
		// only this field changed.
		m_SongSourceType = ESongSourceType.ELocalSong;
		ResTable.Song_Client songClient = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, songInfo.SongId);
		if(songClient == null)
		{
			return;
		}
		
        mEndCallBack = CallBack;
        m_SongGid = songInfo.SongGID;
        m_bSaved = true;
        m_OwnerID = uOwnerGID;
        m_ParterIDs = songInfo.FriendGIDList;
        m_strAudioFilePath = songInfo.FilePath;
        m_Song = new Song(songClient);
		
        List<ulong> uIdList = new List<ulong>();
        // Partner GIDs in uIdList are fetched first; otherwise playback starts at once.
        CheckWareInfo(OwnerId, songInfo.FriendGIDList, ref uIdList);
		
        if (uIdList.Count != 0)
        {
            StartCoroutine(GetFriendWareInfoCo(uIdList, RealPlayBack));
        }
        else
        {
            RealPlayBack();
        }
	}

	/// <summary>
	/// Plays the temporary recording just made, with the current player as owner and the currently
	/// selected friends as partners. It skips the wear-info check, and GID 0 means no comments are
	/// requested.
	/// </summary>
	public void PlayBack(Song song, VoidDelegate CallBack)
	{
		if(song == null)
		{
			CGameSystem.Log(ELogLevel.Error, ELogTag.SoundPlayBack, "song is null");
			return;
		}

		m_SongSourceType = ESongSourceType.ETempFile;

        mEndCallBack = CallBack;
        m_SongGid = 0;
        m_OwnerID = CGameRoot.GetGameSystem<PlayerSys>().self.id;
        m_ParterIDs = CGameRoot.GetGameSystem<CSelectFriendsSys>().GetCurSelectFriends();
        m_Song = song;
        m_strAudioFilePath = CResPathMgr.GetTempRecordFilePath();

        Debug.Log("Record File" + m_strAudioFilePath);
        RealPlayBack();
	}

    public void PlayBack(WebSongInfo websong, ulong uOwnerGID, VoidDelegate CallBack)
    {
        if (websong == null)
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.SoundPlayBack, "webSong is Null!!");
            return;
        }

        ResTable.Song_Client songClient = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, websong.songInfo.iSongResID);
        if (songClient == null)
            return;

        //资讯请求
        // GetDownloadInfo answers at once with a URL already known, else asks the server; playback
        // starts only when it succeeds, and a failed request leaves all state unchanged.
        websong.GetDownloadInfo((bSuces, strUrl, ulGid) =>
        {
            if (bSuces)
            {
                m_SongSourceType = ESongSourceType.EWebSong;
                m_SongGid = websong.songInfo.ullSongGID;
                m_bSaved = true;
                m_OwnerID = uOwnerGID;
                m_ParterIDs = websong.songInfo.PartnerGID;
                // For a web song the audio path is the download URL, not a local file.
                m_strAudioFilePath = websong.DownloadUrl;
                m_Song = new Song(songClient);
                mEndCallBack = CallBack;

                //判断playerSys里有没有他的穿戴信息
                List<ulong> uIdList = new List<ulong>();

                CheckWareInfo(OwnerId, websong.songInfo.PartnerGID, ref uIdList);
                if (uIdList.Count != 0)
                {
                    StartCoroutine(GetFriendWareInfoCo(uIdList, RealPlayBack));
                }
                else
                {
                    RealPlayBack();
                }
            }
        });
    }

    #endregion

    /// <summary>
    /// Names are gathered in comment order. If any commenter is not cached yet or has an empty
    /// name, the method returns without building and waits for the next player change. Each line is
    /// then formatted as the name, a colon and the comment text, for example "&lt;name&gt;: nice".
    /// </summary>
    public void PlayerSys_OnPlayerChange()
    {
        // Nothing to show before this playback's comment reply has arrived.
        if (m_UICtrl == null || mResponseSongComment == null)
            return;

        List<string> commentNames = new List<string>();
        for (int i = 0; i < mCommentidlist.Count; ++i)
        {
            Player player = CGameRoot.GetGameSystem<PlayerSys>().GetPlayer(mCommentidlist[i]);
            if (player == null || player.name == string.Empty)
                return;

            commentNames.Add(player.name);
        }
        List<string> commentString = new List<string>();
        for (int i = 0; i < mResponseSongComment.bCount; ++i)
        {
            string commonString = CUtility.TdrBytesToString(mResponseSongComment.astComment[i].szContent);
            commonString = commentNames[i] + ": " + commonString;
            commentString.Add(commonString);
        }
        m_UICtrl.BuildString(commentString);
    }

    /// <summary>
    /// Leaves mActorDataList null when the owner is not found. Partners not found in PlayerSys are
    /// skipped, so the others list can be shorter than m_ParterIDs.
    /// </summary>
    private void SetActorData()
    {
        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
        mActorDataList = new CActorSys.CActorDataList();

        Player player = sys.GetPlayer(m_OwnerID);
        if (player == null)
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.SoundPlayBack, "Owner Player == null");
            mActorDataList = null;
            return;
        }

        mActorDataList.mSelf = new CActorSys.CActor(sys.GetPlayer(m_OwnerID));

        if (m_ParterIDs != null)
        {
            for (int i = 0; i < m_ParterIDs.Length; ++i)
            {
                Player hisPlayer = sys.GetPlayer(m_ParterIDs[i]);
                if (hisPlayer == null)
                    continue;

                mActorDataList.mOthers.Add(new CActorSys.CActor(hisPlayer));
            }
        }
    }

    /// <summary>
    /// 获取需要的演员数据
    /// </summary>
    /// <returns></returns>
    public CActorSys.CActorDataList GetActorDataList()
    {
        return mActorDataList;
    }
}
