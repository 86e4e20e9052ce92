/*
 * Game system behind the room's song and scene selection screen. initSys resets the shared
 * RoomGameInfo and, on its first call only, loads the UI prefab, the room-mode songs per
 * difficulty for rhythm and Papa modes, and the list of listed scenes. Server notifications and
 * SetGameInfo write RoomGameInfo, which other systems read through GameInfo; the scene loader
 * takes ResScene.FileName from it. SysEnter copies it into the working selection fields and builds
 * the UI. The UI changes those fields, and selectOK sends them to the server, writing RoomGameInfo
 * back only once the server accepts. A song or scene id of 0 means random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using csproto;
using ResTable;

public class RoomSelectSongSys : CGameSystem
{
    public const string cUIPerfabPath = "UI/RoomSelectSong/RoomSelectSong";
    private RoomSelectSongUICtrl mUICtrl;
    private GameObject m_prefabIntance;

    private GameObject m_roomSelectSongPrefab = null;
    private bool m_bInited = false;

    /// <summary>
    /// Selection shared with other systems. The random flags mark ids of 0, and ResScene keeps its
    /// previous value when a scene id has no record.
    /// </summary>
    public class RoomGameInfo
    {
        public bool mIsRandomScene;
        public CRoomSelectSceneRes ResScene;

        public bool mIsRandomSong;
        public int SongResId;
        
        public EHiteMode HitMode;
        public EResSongDiffType diffType = EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;

        public Song CurSelectedSong
        {
            get
            {
                // Looked up anew on every read by casting SongResId to uint.
                return Song.GetSong((uint)SongResId);
            }
        }
    }

    private RoomGameInfo m_SelectInfo;
    public RoomGameInfo GameInfo
    {
        get
        {
            return m_SelectInfo;
        }
    }

    /// <summary>
    /// Working difficulty chosen on the screen. It differs from GameInfo.diffType until the server
    /// confirms a request.
    /// </summary>
    private EResSongDiffType m_CurDiffType;
  
    /// <summary>
    /// Values 1 and 2 are the hit-mode numbers sent to the server. SetHitMode uses the value minus
    /// 1 as a UI list index, so ERhythmMode→0 and EPapaMode→1.
    /// </summary>
    public enum EHiteMode
    {
        ENone = 0,
        ERhythmMode = 1,
        EPapaMode = 2,
    }
    private EHiteMode m_CurSelHitMode;

    public int    m_curSongResId;
    public int    m_curSceneId;
  
    /// <summary>
    /// Both dictionaries are pre-filled with easy, normal and hard lists, so indexing them by one
    /// of those difficulties finds a list even before any song is loaded.
    /// </summary>
    public Dictionary<EResSongDiffType, List<Song>> m_RhythmSongDict;
    public Dictionary<EResSongDiffType, List<Song>> m_PapaSongDict;

    public List<CRoomSelectSceneRes> m_sceneList = null;

    public RoomSelectSongSys()
    {
        m_SelectInfo = new RoomGameInfo();
        m_CurDiffType = EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;
        m_CurSelHitMode = EHiteMode.ERhythmMode;

        m_RhythmSongDict = new Dictionary<EResSongDiffType, List<Song>>()
        {
            {EResSongDiffType.RES_SONG_DIFF_TYPE_EASY, new List<Song>()},
            {EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL, new List<Song>()},
            {EResSongDiffType.RES_SONG_DIFF_TYPE_HARD, new List<Song>()}        
        };
    
        m_PapaSongDict = new Dictionary<EResSongDiffType, List<Song>>()
        {
            {EResSongDiffType.RES_SONG_DIFF_TYPE_EASY, new List<Song>()},
            {EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL, new List<Song>()},
            {EResSongDiffType.RES_SONG_DIFF_TYPE_HARD, new List<Song>()}
        };

        m_sceneList = new List<CRoomSelectSceneRes>();
    }

    public override SEventData[] GetEventMap()
    {
        return new SEventData[] { 
            new SEventData(csprotoMacros.CS_NOTIFY_ROOM_GAMEINFO, new DGameEventHandle(this.NetResponse_NotifyRoomGameInfo)),
            new SEventData(csprotoMacros.CS_NOTIFY_ROOMGAME_BEGIN, new DGameEventHandle(this.NetResponse_NotifyRoomGameStart))
        };
    }

    // This is response result
    bool NetResponse_NotifyRoomGameInfo(IEvent evt)
    {
        CNetSysEvent msgEvent = evt as CNetSysEvent;
        if (msgEvent != null)
        {
            // Passes the notified song, scene, mode and level to SetGameInfo in that order, cast
            // from unsigned to int.
            CSNotifyRoomGameInfo msg = msgEvent.mMsg.stBody.stNotifyRoomGameInfo;
            if (msg != null)
            {
                SetGameInfo((int)msg.stRoomGameInfo.dwSongResID, (int)msg.stRoomGameInfo.dwSceneResID, (int)msg.stRoomGameInfo.dwGameModel, (int)msg.stRoomGameInfo.dwSongLevel);
            }
        }
        return false;
    }

    bool NetResponse_NotifyRoomGameStart(IEvent evt)
    {
        CNetSysEvent msgEvent = evt as CNetSysEvent;
        if (msgEvent != null)
        {
            // Only the song id, the scene and the judgment settings are updated here; HitMode,
            // difficulty and the random flags keep their earlier values.
            m_SelectInfo.SongResId = msgEvent.mMsg.stBody.stRoomGameBegin.iSongResID;

            int nSceneresid = msgEvent.mMsg.stBody.stRoomGameBegin.iSceneResID;
            CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
            // If the scene id has no record, ResScene keeps whatever scene was stored before.
            ResTable.RoomSelectSceneRes res = recordSys.GetRecord<ResTable.RoomSelectSceneRes>(CRecordMgrSys.cIdxRoomSelectSceneCfg, nSceneresid);
            if (res != null)
            {
                m_SelectInfo.ResScene = new CRoomSelectSceneRes(res);
            }

            Debug.Log(string.Format("scene={0};song={1}", nSceneresid.ToString(),m_SelectInfo.SongResId.ToString()));

            CGamingAttrSys gamingAttr = CGameRoot.GetGameSystem<CGamingAttrSys>();
            // Hands the miss/great and great/perfect thresholds, the combo limit and the combo
            // bonus from the game-begin message to CGamingAttrSys.
            gamingAttr.SetData(msgEvent.mMsg.stBody.stRoomGameBegin.wMiss2Great, msgEvent.mMsg.stBody.stRoomGameBegin.wGreat2Perfect,
                msgEvent.mMsg.stBody.stRoomGameBegin.wComboLimit, msgEvent.mMsg.stBody.stRoomGameBegin.dwComboAdd);
        }

        return false;
    }

    // select scene id
    // hitMode 1 = rhythm hit; 2 = Papa Hit
    void NetRequest_SetRoomGameInfo(int nSceneID, int nHitMode, int SongResId)
    {
        CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        // The request carries the working difficulty from m_CurDiffType, not a parameter.
        reqBody.construct(csprotoMacros.CS_REQ_SET_ROOM_GAMEINFO);

        reqBody.stSetRoomGameInfo.stRoomGameInfo.dwSceneResID = (uint)nSceneID;
        reqBody.stSetRoomGameInfo.stRoomGameInfo.dwSongResID = (uint)SongResId;
        reqBody.stSetRoomGameInfo.stRoomGameInfo.dwGameModel = (uint)nHitMode;
        reqBody.stSetRoomGameInfo.stRoomGameInfo.dwSongLevel = (uint)m_CurDiffType;

        Debug.Log("songResid = " + reqBody.stSetRoomGameInfo.stRoomGameInfo.dwSongResID.ToString());

        // If the guaranteed send reports failure, the callback does nothing, so GameInfo and the
        // current state are unchanged.
        CGameSystem.ReConnectSys.SendGuaranteedMsg(csprotoMacros.CS_REQ_SET_ROOM_GAMEINFO,reqBody, csprotoMacros.CS_RES_SET_ROOM_GAMEINFO, delegate(bool bSucess ,CNetSysEvent netEvt)
        { 
            if(bSucess)
            {
                csproto.CSResSetRoomGameInfo resBody = netEvt.mMsg.stBody.stSetRoomGameInfo;
                if (resBody != null)
                {
                    // When RemindNetResult returns true, the method returns before committing the
                    // selection or switching state.
                    if (RemindNetResult(resBody.iResult))
                    {
                        return;
                    }
                    // SetGameInfo takes song, scene and mode, in a different order from this
                    // method's scene, mode and song parameters.
                    SetGameInfo(SongResId,nSceneID,nHitMode,(int)m_CurDiffType);
                    CGameRoot.SwitchToState(EStateType.RoomWaitingSys);
                }  
            }
        });
    }

    public override void SysInitial()
    {
        base.SysInitial();
    }

    /// <summary>
    /// The selection fields reset on every call. Prefab and table loading is guarded by m_bInited,
    /// so repeated calls do not reload songs or scenes.
    /// </summary>
    public  void initSys()
    {
        m_SelectInfo.HitMode = EHiteMode.ERhythmMode;
        m_SelectInfo.ResScene = null;
        m_SelectInfo.SongResId = 0;
        m_SelectInfo.diffType = EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;

        if (!m_bInited)
        {
            m_roomSelectSongPrefab = (GameObject)UnityEngine.Resources.Load(cUIPerfabPath, typeof(GameObject));
            loadSong();
            loadSelectSceneRes();
            m_bInited = true;
        }
    }

    public void SetGameInfo(CSRoomGameInfo stRoomGameInfo)
    {
        SetGameInfo((int)stRoomGameInfo.dwSongResID,(int)stRoomGameInfo.dwSceneResID,(int)stRoomGameInfo.dwGameModel,(int)stRoomGameInfo.dwSongLevel);
    }

    public void SetGameInfo(int nSongResId, int nSceneId, int nMode, int diffType)
    {
        m_SelectInfo.SongResId = nSongResId;
        // An id of 0 sets the matching random flag. For example, SetGameInfo(0, 5, 2, 1) marks the
        // song random, looks up scene 5, and stores Papa mode and difficulty value 1.
        m_SelectInfo.mIsRandomSong = (nSongResId == 0);
        m_SelectInfo.mIsRandomScene = (nSceneId == 0);
        CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResTable.RoomSelectSceneRes res = recordSys.GetRecord<ResTable.RoomSelectSceneRes>(CRecordMgrSys.cIdxRoomSelectSceneCfg, nSceneId);
        if (res != null)
        {
            m_SelectInfo.ResScene = new CRoomSelectSceneRes(res);
        }
        m_SelectInfo.HitMode = (EHiteMode)nMode;
        m_SelectInfo.diffType = (EResSongDiffType)diffType;
    }

    /// <summary>
    /// Instantiates a new copy of the loaded prefab on each call (SysLeave destroys it), builds the
    /// scene and hit-mode grids, then calls selectSong with the current id to refresh the displayed
    /// song name. It returns quietly if the prefab, instance or controller is missing.
    /// </summary>
    public void createRoomSelectSongPrefab()
    {
        if (m_roomSelectSongPrefab == null)
        {
            return;
        }

        m_prefabIntance = (GameObject)UnityEngine.Object.Instantiate(m_roomSelectSongPrefab);
        if (m_prefabIntance == null)
        {
            return;
        }

        mUICtrl = m_prefabIntance.GetComponentInChildren<RoomSelectSongUICtrl>();
        if (mUICtrl == null)
        {
            return;
        }
        mUICtrl.initSceneSelectGrid();
        mUICtrl.initHitModeGrid();
        selectSong(m_curSongResId);
    }

    private void loadSong()
    {
        CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordmgr == null)
        {
            return;
        }

        RecordTable<Song_Client> resSongTable = recordmgr.LoadTable<Song_Client>(CRecordMgrSys.cIdxSong);
        if (resSongTable == null)
        {
            return;
        }

        // Lists are cleared before filling, so reloading does not duplicate songs.
        foreach(var pair in m_RhythmSongDict)
        {
            pair.Value.Clear();
        }

        // Records between the index sections for 100000 and 200000 go to rhythm mode, and those
        // from 200000 to 300000 go to Papa mode. Only records with bRoomMode == 1 are kept, each
        // filed under its own difficulty.
        int edx = resSongTable.GetIdxSect(100000);
        int endx = resSongTable.GetIdxSect(200000);
        Debug.Log(string.Format("startIdx ={0},endidx={1}",edx,endx));
        for (int i = edx; i < endx; i++)
        {
            Song_Client res = (Song_Client)resSongTable.GetRecord(i);
            if (res.bRoomMode == 1)
            {
                Song song = new Song(res);
                m_RhythmSongDict[song.diff].Add(song);
            }
        }

        foreach (var pair in m_RhythmSongDict)
        {
            pair.Value.Sort(AlphaBeticalCompare);
        }

        foreach (var pair in m_PapaSongDict)
        {
            pair.Value.Clear();
        }

        edx = resSongTable.GetIdxSect(200000);
        endx = resSongTable.GetIdxSect(300000);
        Debug.Log(string.Format("startIdx ={0},endidx={1}", edx, endx));
        for (int i = edx; i < endx; i++)
        {
            Song_Client res = (Song_Client)resSongTable.GetRecord(i);
            if (res.bRoomMode == 1)
            {
                Song song = new Song(res);
                m_PapaSongDict[song.diff].Add(song);
            }
        }

        foreach (var pair in m_PapaSongDict)
        {
            pair.Value.Sort(AlphaBeticalCompare);
        }
    }

    /// <summary>
    /// Sort order: bTop descending, then bNew descending, then hot descending, then pinyin name
    /// ascending. For example, of two top songs only one of which is new, the new one sorts first.
    /// With equal flags and heat, "a…" sorts before "b…".
    /// </summary>
    private int AlphaBeticalCompare(Song obj1, Song obj2)
    {
        int t = obj2.bTop.CompareTo(obj1.bTop);
        if (t == 0)
        {
            t = obj2.bNew.CompareTo(obj1.bNew);
            if(t == 0)
            {
                t = obj2.hot.CompareTo(obj1.hot);
                if (t == 0)
                {
                    return obj1.songNamePinyin.CompareTo(obj2.songNamePinyin);
                }
            }
        }
        return t;
    }

    /// <summary>
    /// 装载选场景的资源
    /// </summary>
    private void loadSelectSceneRes()
    {
        CRecordMgrSys recordmgr = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordmgr == null)
        {
            return;
        }
        m_sceneList.Clear();

        RecordTable<ResTable.RoomSelectSceneRes> roomSceneRecordTable = recordmgr.LoadTable<ResTable.RoomSelectSceneRes>(CRecordMgrSys.cIdxRoomSelectSceneCfg);

        if (roomSceneRecordTable == null)
        {
            return;
        }

        // Only scene records with a non-zero iIsPutAway are offered; the others are left out of
        // m_sceneList.
        for (int i = 0; i < roomSceneRecordTable.Count; i++)
        {
            ResTable.RoomSelectSceneRes roomSceneInfo = (ResTable.RoomSelectSceneRes)roomSceneRecordTable.GetRecord(i);
            if (roomSceneInfo.iIsPutAway != 0)
            {
                m_sceneList.Add(new CRoomSelectSceneRes(roomSceneInfo));
            }
        }
    }

    public override bool SysEnter()
    {
        m_CurSelHitMode = GameInfo.HitMode;
        m_CurDiffType = GameInfo.diffType;
        // A random song or scene is carried into the working fields as id 0. Otherwise the stored
        // ids are used, and the scene id is read from ResScene.
        if (GameInfo.mIsRandomSong)
        {
            m_curSongResId = 0;
        }
        else
        {
            m_curSongResId = GameInfo.SongResId;
        }

        if(GameInfo.mIsRandomScene)
        {
            m_curSceneId = 0;
        }
        else
        {
            m_curSceneId = GameInfo.ResScene.ID;
        }

        Debug.Log(string.Format("sceneid={0};songid={1}",m_curSceneId,m_curSongResId));

        // The UI is built after the working fields are set, so selectSong inside it shows the song
        // that was just copied.
        createRoomSelectSongPrefab();
        GuiderSys guider = CGameRoot.GetGameSystem<GuiderSys>();
        // If the room-hall guide is showing, it is moved on to its next delayed step once the
        // screen exists.
        if (guider != null && guider.m_bIsShowing[(int)EGuiderType.ERoomHallGuider])
        {
            if (guider.m_curGuiderUI != null)
            {
                RoomHall_GuiderUICtrl ctrl = guider.m_curGuiderUI.GetComponent<RoomHall_GuiderUICtrl>();
                if (ctrl != null)
                {
                    ctrl.OnDelayShowNext();
                }
            }
        }
        return false;
    }

    public override void SysLeave()
    {
        // Resets the working mode, difficulty and song id; m_curSceneId is left as it was. Then it
        // frees UI textures, destroys the screen instance and unloads the screen's icon pool.
        m_CurSelHitMode = EHiteMode.ERhythmMode;
        m_CurDiffType = EResSongDiffType.RES_SONG_DIFF_TYPE_EASY;
        m_curSongResId = 0;

        mUICtrl.ReleaseTexture();
        if(m_prefabIntance)
        {
            GameObject.Destroy(m_prefabIntance);
        }
        CGameRoot.GetGameSystem<CResourceSys>().UnLoadIconPool(EIconPoolType.RoomSelectSong);
    }

    /// <summary>
    /// Returns the shared list itself for the current mode and difficulty, not a copy. ENone or any
    /// other mode throws.
    /// </summary>
    public List<Song> getCurSongList()
    {
        List<Song> songList = null;

        switch (m_CurSelHitMode)
        {
            case EHiteMode.ERhythmMode:
                songList = m_RhythmSongDict[m_CurDiffType];
                break;
            case EHiteMode.EPapaMode:
                songList = m_PapaSongDict[m_CurDiffType];
                break;
            default:
                throw new Exception("erro hitMode!!");
        }

        return songList;
    }

    public void SetDiffType(EResSongDiffType diffType)
    {
        m_CurDiffType = diffType;
    }

    public void SetHitMode(int nHitMode)
    {
        // Acts only when the mode actually changes. It then refreshes that mode's song list views
        // for the current difficulty and resets the selection in that list.
        if ((int)m_CurSelHitMode != nHitMode)
        {
            m_CurSelHitMode = (EHiteMode)nHitMode;

            RoomHitModeSongUICtrl hitModeCtrl = mUICtrl.m_hiteModeSongList[(int)m_CurSelHitMode - 1];

            hitModeCtrl.updateSelectSongScrollView(m_CurDiffType);
            hitModeCtrl.updateScrollView(m_CurDiffType);
            hitModeCtrl.ResetSelect(m_CurDiffType);
        }
    }

    public void SetSceneID(int nSceneID)
    {
        m_curSceneId = nSceneID;
    }

    public void selectSong(int songResId)
    {
        m_curSongResId = songResId;

        if (mUICtrl)
        {
            // Id 0 clears the shown name, which stands for a random song. An id with no record
            // leaves the display unchanged, while m_curSongResId is still updated.
            if (songResId == 0)
            {
                mUICtrl.UpdateSelectSongName(null);
            }
            else
            {   
                Song_Client rt = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, songResId);
                if (rt != null)
                {
                    Song song = new Song(rt);
                    mUICtrl.UpdateSelectSongName(song);
                }
            }
        }
    }

    public void selectOK()
    {
        GuiderSys guider = CGameRoot.GetGameSystem<GuiderSys>();
        // While the room-hall guide is showing, the guide advances and the state switches straight
        // to the waiting room without sending any request.
        if (guider != null && guider.m_bIsShowing[(int)EGuiderType.ERoomHallGuider])
        {
            if (guider.m_curGuiderUI != null)
            {
                RoomHall_GuiderUICtrl ctrl = guider.m_curGuiderUI.GetComponent<RoomHall_GuiderUICtrl>();
                if (ctrl != null)
                {
                    ctrl.NextStep();
                }
            }
            CGameRoot.SwitchToState(EStateType.RoomWaitingSys);
            return; 
        }
        Debug.Log(string.Format("sceneid={0};hitmode={1};songresid={2}",m_curSceneId,m_CurSelHitMode,m_curSongResId));
        // In the normal path, the state switch happens only in the response callback, after the
        // server accepts.
        NetRequest_SetRoomGameInfo(m_curSceneId, (int)m_CurSelHitMode, m_curSongResId);
    }

    /// <summary>
    /// 选场景界面点击向右按钮
    /// </summary>
    public void sceneSelectMoveRight()
    {
        if (mUICtrl != null)
        {
            mUICtrl.selectSceneRightButtonOnClick(null);
        }
    }

    /// <summary>
    /// 选场景界面点击向左按钮
    /// </summary>
    public void sceneSelectMoveLeft()
    {
        if (mUICtrl != null)
        {
            mUICtrl.selectSceneLeftButtonOnClick(null);
        }
    }

    /// <summary>
    /// 选择玩法界面点击向右按钮
    /// </summary>
    public void hitModeSelectMoveRight()
    {
        if (mUICtrl != null)
        {
            mUICtrl.selectHitModeRightButtonOnClick(null);
        }
    }

    /// <summary>
    /// 选择玩法界面点击向左按钮
    /// </summary>
    public void hitModeSelectMoveLeft()
    {
        if (mUICtrl != null)
        {
            mUICtrl.selectHitModeLeftButtonOnClick(null);
        }
    }
}
