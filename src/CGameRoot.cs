/*
 * Runs the game as a tree of states, each naming system types, and keeps enabled the systems named
 * on the path from the root to the current state. Awake reads the mode from the command line,
 * builds the tree for that mode, adds one component per system type and initialises them. Start
 * then queues the first switch. SwitchToState feeds a queue that a single coroutine drains: each
 * switch leaves the systems whose enabling node changed and enters the new ones, possibly waiting
 * on their enter coroutines. Update ticks the enabled systems every frame, and resuming from pause
 * logs in again or reconnects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The program root. Builds the state tree, creates every system once as a component of this
/// object, calls SysInitial on each, and then runs the state machine from Initial on.
/// The systems being components of this object, the native side reaches their public callbacks
/// (OnLoginNotify, OnNotifyLocation, NotifyNoticeInfo, OnFinishVideo, NotifyWifiEnv) by
/// UnitySendMessage to this object's name.
/// </summary>
public class CGameRoot : MonoBehaviour
{
    /// <summary>
    /// Set by the newest root's Awake. While it is null, the static accessors return null or drop
    /// the request.
    /// </summary>
    private static CGameRoot mInstance = null;
    private static EGameRootCfgType mConfigType = EGameRootCfgType.None;
    /// <summary>
    /// Changes partway through a switch, after the leaves and before the enters, so code running in
    /// SysEnter already sees the new state.
    /// </summary>
    private static EStateType mCurState = EStateType.None;
    private static bool mIsInitialed = false;

    /// <summary>
    /// These events are static, so subscriptions would outlive a root. Awake and OnDestroy both
    /// null all three.
    /// </summary>
    public static event DGameStateChangeEventHandler OnPreStateChange;
    public static event DGameStateChangeEventHandler OnStateChange;
    public static event DGameStateChangeEventHandler OnPostStateChange;

    private CGameState mRootState;
    /// <summary>
    /// Holds the systems in creation order. Update walks this order, and OnApplicationQuit walks it
    /// in reverse.
    /// </summary>
    private CGameSystem[] mSystems;
    /// <summary>
    /// Holds one component per type. A type listed in several states, such as CSceneLoadSys, maps
    /// to that same single component.
    /// </summary>
    private Dictionary<Type, CGameSystem> mSystemMap = new Dictionary<Type, CGameSystem>();
    // Enabled systems in enter order, with the state node that enabled each.
    private List<CGameSystem> mEnabledList = new List<CGameSystem>();
    /// <summary>
    /// The value is the tree node, not its state type. A system enabled later by a different node
    /// counts as leaving and entering again.
    /// </summary>
    private Dictionary<CGameSystem, CGameState> mEnabledState = new Dictionary<CGameSystem, CGameState>();
    private Queue<EStateType> mSwitchQueue = new Queue<EStateType>();
    /// <summary>
    /// Stays true from the moment a drain coroutine starts until the queue is empty, so only one
    /// drain runs at a time.
    /// </summary>
    private bool mSwitching = false;

    public static CGameRoot Instance { get { return mInstance; } }
    public static EGameRootCfgType ConfigType { get { return mConfigType; } }
    public static EStateType CurState { get { return mCurState; } }
    /// <summary>
    /// True once every system exists and has run SysInitial.
    /// </summary>
    public static bool IsInitialed { get { return mIsInitialed; } }

    /// <summary>
    /// The system of type T, or null if there is none.
    /// </summary>
    public static T GetGameSystem<T>() where T : CGameSystem
    {
        if (mInstance == null)
        {
            return null;
        }
        CGameSystem sys;
        // The key is the exact type T, so asking for a base class of a registered system finds
        // nothing and returns null.
        mInstance.mSystemMap.TryGetValue(typeof(T), out sys);
        return sys as T;
    }

    /// <summary>
    /// A switch asked for while another runs (also from inside SysEnter) waits in the queue and
    /// runs after it.
    /// </summary>
    public static void SwitchToState(EStateType state)
    {
        // A request made before any root's Awake is dropped, not kept for later.
        if (mInstance == null)
        {
            return;
        }
        mInstance.mSwitchQueue.Enqueue(state);
        if (!mInstance.mSwitching)
        {
            // The flag is set before StartCoroutine because the coroutine runs at once up to its
            // first yield. A SwitchToState made from SysEnter during that run must only enqueue.
            mInstance.mSwitching = true;
            mInstance.StartCoroutine(mInstance.SwitchQueueCo());
        }
    }

    #region MonoBehaviour
    void Awake()
    {
        // A new root starts a new game: nothing of an earlier root stays subscribed.
        mInstance = this;
        // Reset before anything else so calls made during system creation see an uninitialised
        // root with no state.
        mIsInitialed = false;
        mCurState = EStateType.None;
        OnPreStateChange = null;
        OnStateChange = null;
        OnPostStateChange = null;
        // Keeps this object, and with it every system component, across scene loads.
        DontDestroyOnLoad(gameObject);

        // The order of these steps matters: the tree depends on the mode, and CreateSystems walks
        // mRootState.
        mConfigType = GetRootCfgType();
        mRootState = CreateStateTree(mConfigType);
        DInitialSysDelegate initialSys = CreateSystems;
        mSystems = initialSys(transform);

        // SysInitial runs in creation order. One that throws is logged and the rest still run.
        foreach (CGameSystem sys in mSystems)
        {
            try
            {
                sys.SysInitial();
            }
            catch (Exception e)
            {
                CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, sys.GetType().Name + ".SysInitial: ", e);
            }
        }
        // Set even when some SysInitial threw.
        mIsInitialed = true;
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.GameRoot, "GameRoot initialed, config ", mConfigType);
    }

    void Start()
    {
        // The first switch goes from None to Initial, entering the root's systems and then those
        // listed for Initial.
        SwitchToState(EStateType.Initial);
    }

    void Update()
    {
        foreach (CGameSystem sys in mSystems)
        {
            // Only systems reporting SysEnabled are ticked. An exception is logged and the next
            // system still runs.
            if (!sys.SysEnabled)
            {
                continue;
            }
            try
            {
                sys.SysUpdate();
            }
            catch (Exception e)
            {
                CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, sys.GetType().Name + ".SysUpdate: ", e);
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Pause and resume are ignored until Awake has initialised the systems.
        if (!mIsInitialed)
        {
            return;
        }
        if (pause)
        {
            // The pause event fires synchronously, while resuming starts a coroutine that can span
            // many frames.
            CGameSystem.EventMgr.TriggerEvent(new CSystemEvent(ESysEvent.GamePause));
        }
        else
        {
            StartCoroutine(AwakeFromPauseCo());
        }
    }

    void OnApplicationQuit()
    {
        // Reverse creation order: systems created later, from deeper states, finalize before the
        // root's own systems.
        for (int i = mSystems.Length - 1; i >= 0; --i)
        {
            mSystems[i].SysFinalize();
        }
    }

    /// <summary>
    /// mInstance stays (a new root's Awake replaces it): the systems, components of this object
    /// destroyed after it, still reach each other in their own OnDestroy.
    /// </summary>
    void OnDestroy()
    {
        // An older root destroyed after a newer root's Awake must not clear the newer root's
        // statics.
        if (mInstance != this)
        {
            return;
        }
        mIsInitialed = false;
        mCurState = EStateType.None;
        OnPreStateChange = null;
        OnStateChange = null;
        OnPostStateChange = null;
    }
    #endregion

    #region 配置与系统创建
    /// <summary>
    /// The start's query parameter, as in quick.html?Type=2; Game when it is absent or unknown.
    /// </summary>
    static EGameRootCfgType GetRootCfgType()
    {
        const string cTypeKey = "Type=";
        foreach (string arg in Environment.GetCommandLineArgs())
        {
            int idx = arg.IndexOf(cTypeKey);
            // Only the first "Type=" in each argument is checked, and it must start the argument
            // or follow '?' or '&'. For example, "SubType=1" is rejected because 'b' precedes it.
            if (idx < 0 || (idx > 0 && arg[idx - 1] != '?' && arg[idx - 1] != '&'))
            {
                continue;
            }
            // For "quick.html?Type=2&x=1" the value is "2&x=1", which is cut at '&' to "2".
            string value = arg.Substring(idx + cTypeKey.Length);
            int end = value.IndexOf('&');
            if (end >= 0)
            {
                value = value.Substring(0, end);
            }
            int type;
            // A non-number, an undefined value or None moves on to the next argument. The first
            // argument that passes wins.
            if (int.TryParse(value, out type) && Enum.IsDefined(typeof(EGameRootCfgType), type) && type != (int)EGameRootCfgType.None)
            {
                return (EGameRootCfgType)type;
            }
        }
        return EGameRootCfgType.Game;
    }

    /// <summary>
    /// Each system type once, in the order the tree lists them.
    /// </summary>
    CGameSystem[] CreateSystems(Transform rootObj)
    {
        List<CGameSystem> systems = new List<CGameSystem>();
        // Walks the tree depth first, each state's own list before its children, so the root's
        // systems come first.
        AddStateSystems(mRootState, rootObj.gameObject, systems);
        return systems.ToArray();
    }

    void AddStateSystems(CGameState state, GameObject rootObj, List<CGameSystem> systems)
    {
        foreach (Type type in state.mSystems)
        {
            // A type already created in an earlier state is skipped. Its place in mSystems is its
            // first listing.
            if (mSystemMap.ContainsKey(type))
            {
                continue;
            }
            // Unity calls a component's Awake during AddComponent, while SysInitial waits until
            // every system exists.
            CGameSystem sys = (CGameSystem)rootObj.AddComponent(type);
            mSystemMap.Add(type, sys);
            systems.Add(sys);
        }
        foreach (CGameState child in state.mChildState)
        {
            AddStateSystems(child, rootObj, systems);
        }
    }

    static CGameState State(EStateType stateType, Type[] systems, params CGameState[] childState)
    {
        return new CGameState(stateType, systems, childState);
    }

    /// <summary>
    /// Root holds what every state uses, and after them the systems that the mode names; a system
    /// listed again in a deeper state is entered anew with that state as EnableInState.
    /// </summary>
    static CGameState CreateStateTree(EGameRootCfgType cfgType)
    {
        Type[] none = new Type[0];
        // Game and any unmatched mode add no systems. Mode systems follow the root's list, so they
        // are created before any child state's systems.
        Type[] modeSystems = cfgType == EGameRootCfgType.EditorRhythm ? new Type[] { typeof(CEditorSupport), typeof(CTrackEditorSupport) }
            : cfgType == EGameRootCfgType.EditorPaPa ? new Type[] { typeof(CEditorSupport), typeof(CPaPaEditorSupport) }
            : cfgType == EGameRootCfgType.MemoryTest ? new Type[] { typeof(CMemoryTestSysA), typeof(CMemoryTestSysB) }
            : cfgType == EGameRootCfgType.ResourceTest ? new Type[] { typeof(CResourceSysTest) } : none;
        // Children keep their listed order, and a state's path includes every ancestor.
        // RhythmPlay, for instance, runs under Root, RhythmMode and RhythmGame. CActorSys, listed
        // in RhythmGame and RhythmSummarize, leaves and re-enters when play moves to the summary.
        // BuyGold and the other states that list none enable only root systems.
        return State(EStateType.Root, new Type[] {
                typeof(CEventMgr), typeof(CLogSys), typeof(CTimeMgr), typeof(CPlatformSys),
                typeof(MessageBoxSys), typeof(CMaskSys), typeof(CResourceSys), typeof(CRecordMgrSys),
                typeof(CNetSys), typeof(CReConnectSys), typeof(CTDirTreeSys), typeof(CFootprint),
                typeof(GameTime), typeof(PlayerSys), typeof(EnergySys), typeof(CBGSoundSys),
                typeof(SceneLODSys), typeof(TouchSimulator), typeof(CAnimLoadSys), typeof(CEnvTestSys),
                typeof(CLBSSys), typeof(CNoticeDataSys), typeof(CPopNoticeSys), typeof(NoticeSys),
                typeof(CNewNoticeSys), typeof(IDIPSys), typeof(PushSys), typeof(PaySystem),
                typeof(BuyTokenSys), typeof(BuyPropDlgSys), typeof(FirstChargeSys), typeof(SuperAwardSys),
                typeof(GiftSys), typeof(GameAwardSys), typeof(CShareSys), typeof(LocalSongSys),
                typeof(StreamMediaSys), typeof(CSongLikeHelper), typeof(CLastLookCache), typeof(CHistoryScoreSys),
                typeof(CRecordSys), typeof(CRecordSaveHelper), typeof(CPersonalInfoSys), typeof(SongSys),
                typeof(AlbumSys), typeof(CSelectSongSys), typeof(MailSys), typeof(SingleChatSys),
                typeof(GuiderSys), typeof(PopupMenuListSys), typeof(MessageBoxForInviteSys), typeof(RoomAutoStartMessageBox),
                typeof(TopBarSys), typeof(NewsSys), typeof(SocialSys), typeof(CTrackDataLoader),
                typeof(CPlayStartNet), typeof(CRhythmLog), typeof(CPaPaLog), typeof(CTargetMgr),
                typeof(SoundTriggerSys) }.Concat(modeSystems).ToArray(),
            State(EStateType.Initial, new Type[] { typeof(CPlayLogoSys), typeof(CVersionUpdateSys) }),
            State(EStateType.PlayVideo, new Type[] { typeof(CPlayVideoSys) }),
            State(EStateType.PreLoad, new Type[] { typeof(CPreLoadSys) }),
            State(EStateType.Login, new Type[] { typeof(CLoginSys) }),
            State(EStateType.RoleSelect, new Type[] { typeof(CSceneLoadSys), typeof(CRoleSelectSys) }),
            State(EStateType.MainPage, new Type[] { typeof(CSceneLoadSys), typeof(MainCharacter), typeof(CMainPageSys), typeof(ScrollNoticeSys) }),
            State(EStateType.Rank, new Type[] { typeof(CSceneLoadSys), typeof(RankSys) }),
            State(EStateType.BuyGold, none),
            State(EStateType.BuyDiamond, none),
            State(EStateType.BuyEnergy, none),
            State(EStateType.SelectSong, new Type[] { typeof(CSceneLoadSys), typeof(SelectSongSys) }),
            State(EStateType.SongDetail, new Type[] { typeof(SongDetailSys) }),
            State(EStateType.SongRank, new Type[] { typeof(SongRankSys) }),
            State(EStateType.RhythmFloorStart, new Type[] { typeof(CSceneLoadSys), typeof(CRhythmFloorSys) }),
            State(EStateType.SelectFriends, new Type[] { typeof(CSceneLoadSys), typeof(CSelectFriendsSys) }),
            State(EStateType.RhythmMode, none,
                State(EStateType.RhythmLoading, new Type[] { typeof(CLoadingSys) }),
                State(EStateType.RhythmGame, new Type[] { typeof(CSceneLoadSys), typeof(CActorSys), typeof(CMainGameActorSys), typeof(CCameraMgr) },
                    State(EStateType.RhythmBeginShow, new Type[] { typeof(CBeginShow) }),
                    State(EStateType.RhythmPlay, new Type[] { typeof(CTrackInfoSys), typeof(CRhythmGamingCore), typeof(CGamingAttrSys), typeof(CRhythmGaming) }),
                    State(EStateType.RhythmSumNet, new Type[] { typeof(CRhythmSumNet) }),
                    State(EStateType.RhythmSummarize, new Type[] { typeof(CActorSys), typeof(CSumActorSys), typeof(CRhythmSum) }))),
            State(EStateType.SoundMode, none,
                State(EStateType.SoundLoading, new Type[] { typeof(CLoadingSys) }),
                State(EStateType.SoundGame, new Type[] { typeof(CSceneLoadSys), typeof(CActorSys), typeof(CSoundMainGameActorSys), typeof(CCameraMgr) },
                    State(EStateType.SoundBeginShow, new Type[] { typeof(CBeginShow) }),
                    State(EStateType.SoundPlay, new Type[] { typeof(CTrackInfoSys), typeof(CSoundGamingCore), typeof(CSoundGaming) }),
                    State(EStateType.SoundSummarize, new Type[] { typeof(CActorSys), typeof(CSoundSum) })),
                State(EStateType.SoundPrePlayBack, new Type[] { typeof(CSceneLoadSys), typeof(CActorSys), typeof(CSoundMainGameActorSys) },
                    State(EStateType.SoundPlayBackBeginShow, new Type[] { typeof(CBeginShow) }),
                    State(EStateType.SoundPlayBack, new Type[] { typeof(CTrackInfoSys), typeof(CSoundGamingCore), typeof(CSoundPlayBack) }))),
            State(EStateType.RoomHallSys, new Type[] { typeof(CSceneLoadSys), typeof(CRoomHallSys), typeof(ChatSys) }),
            State(EStateType.RoomWaitingSys, new Type[] { typeof(CSceneLoadSys), typeof(CRoomWaitingSys), typeof(ChatSys), typeof(CRoomPreLoadSys) }),
            State(EStateType.RoomMode, new Type[] { typeof(CRoomSyncNet) },
                State(EStateType.RoomBeginShow, none),
                State(EStateType.RoomLoading, new Type[] { typeof(CSceneLoadSys), typeof(CRoomLoadingSys) }),
                State(EStateType.RoomGaming, none,
                    State(EStateType.RoomRhythmGaming, new Type[] { typeof(CActorSys), typeof(CRoomGamingActorMgr), typeof(CCameraMgr) },
                        State(EStateType.RoomRhythmPlay, new Type[] { typeof(CTrackInfoSys), typeof(CRhythmGamingCore), typeof(CGamingAttrSys), typeof(CRoomRhythmGamingSys) }),
                        State(EStateType.RoomRhythmSummarize, new Type[] { typeof(CActorSys), typeof(CSumActorSys), typeof(CRoomRhythmSum) })))),
            State(EStateType.RoomPaPaMode, new Type[] { typeof(CRoomSyncNet) },
                State(EStateType.RoomPaPaLoading, new Type[] { typeof(CSceneLoadSys), typeof(CRoomLoadingSys) }),
                State(EStateType.RoomPaPaGame, new Type[] { typeof(CActorSys), typeof(CRoomGamingActorMgr) },
                    State(EStateType.RoomPaPaBeginShow, new Type[] { typeof(CBeginShow) }),
                    State(EStateType.RoomPaPaPlay, new Type[] { typeof(CTrackInfoSys), typeof(CPaPaNoteCamSys), typeof(CBrivoTixCore), typeof(CRoomBrivoTixSys) }),
                    State(EStateType.RoomPaPaSum, new Type[] { typeof(CActorSys), typeof(CSumActorSys), typeof(CRoomPaPaSum) }))),
            State(EStateType.Shop, new Type[] { typeof(CSceneLoadSys), typeof(CShopSys), typeof(CBagSys) }),
            State(EStateType.PlayerInfo, new Type[] { typeof(CSceneLoadSys), typeof(NewPersonalInfoSys), typeof(CPlayerInfoSys) }),
            State(EStateType.MainMail, new Type[] { typeof(LookMainMailSys) }),
            State(EStateType.EnterRealTimeParty, new Type[] { typeof(CPartyEnterSys) }),
            State(EStateType.RealTimeParty, new Type[] { typeof(CSceneLoadSys), typeof(CBehavSys), typeof(CPartyBSMSys), typeof(CPartyRoleSys), typeof(CPartyCamSys), typeof(CPartyInterSys), typeof(CPartyInterUISys) }),
            State(EStateType.RewordBox, new Type[] { typeof(CRewardBoxSys) }),
            State(EStateType.StarPointBox, new Type[] { typeof(StarPointBoxSys) }),
            State(EStateType.RhythmLearn, new Type[] { typeof(CSceneLoadSys), typeof(CTrackDataLoader), typeof(CActorSys), typeof(CLearnActorSys), typeof(CTrackInfoSys), typeof(CRhythmGamingCore), typeof(CRhythmLearnSys) }),
            State(EStateType.SoundGamingLearn, new Type[] { typeof(CSceneLoadSys), typeof(CTrackDataLoader), typeof(CActorSys), typeof(CLearnActorSys), typeof(CTrackInfoSys), typeof(CSoundGamingCore), typeof(CSoundGamingLearnSys) }),
            State(EStateType.GuiderScene, new Type[] { typeof(CSceneLoadSys) }),
            State(EStateType.TaskSys, new Type[] { typeof(CTaskSys) }),
            State(EStateType.GameSetting, new Type[] { typeof(SettingSys) }),
            State(EStateType.RoomSelectSong, new Type[] { typeof(RoomSelectSongSys) }),
            State(EStateType.CompositionInfo, new Type[] { typeof(CSceneLoadSys), typeof(CompositionInfoSys) }),
            State(EStateType.Noble, new Type[] { typeof(NobleSys) }),
            State(EStateType.ChatSysUI, new Type[] { typeof(CSceneLoadSys), typeof(LookChatSys) }),
            State(EStateType.AttrInfo, new Type[] { typeof(CAttrInfoSys) }),
            State(EStateType.AttrTraining, new Type[] { typeof(CAttrTrainingSys) }),
            State(EStateType.MusicBox, new Type[] { typeof(MusicBoxSys) }),
            State(EStateType.GodArmor, new Type[] { typeof(GodArmorSys) }),
            State(EStateType.News, none));
    }
    #endregion

    #region 状态切换
    IEnumerator SwitchQueueCo()
    {
        // Requests queued during a switch are picked up by this same loop. The flag is cleared
        // only when the queue is empty.
        while (mSwitchQueue.Count > 0)
        {
            EStateType state = mSwitchQueue.Dequeue();
            // Each switch finishes, including any SysEnterCo waits, before the next request is
            // dequeued.
            yield return StartCoroutine(SwitchStateCo(state));
        }
        mSwitching = false;
    }

    /// <summary>
    /// Order: OnPreStateChange, SysLeave of the systems that leave (deepest first), CurState and
    /// OnStateChange, SysEnter (and SysEnterCo when asked) of the systems that join, from the root
    /// down, SysLastLeave of the systems that left, OnPostStateChange.
    /// </summary>
    IEnumerator SwitchStateCo(EStateType newState)
    {
        List<CGameState> path = new List<CGameState>();
        // An unknown state is logged and skipped, and the queue goes on with the next request.
        if (!FindStatePath(mRootState, newState, path))
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, "SwitchToState: no state ", newState);
            yield break;
        }
        EStateType oldState = mCurState;
        // For queued requests this compares against the state left by the earlier switches.
        // Switching to the current state re-enters nothing.
        if (newState == oldState)
        {
            CGameSystem.Log(ELogLevel.Warning, ELogTag.GameRoot, "SwitchToState: already in ", newState);
            yield break;
        }
        CGameSystem.Log(ELogLevel.Verbose, ELogTag.GameRoot, string.Format("SwitchToState {0} -> {1}", oldState, newState));

        // Pre-change handlers still see the old mCurState.
        FireStateChange(OnPreStateChange, newState, oldState);

        // The deepest state on the path that lists a system enables it.
        Dictionary<CGameSystem, CGameState> newEnabledState = new Dictionary<CGameSystem, CGameState>();
        // The path runs from the root down, so a deeper listing overwrites a shallower one. For
        // RhythmSummarize, CActorSys maps first to the RhythmGame node, then to the
        // RhythmSummarize node.
        foreach (CGameState state in path)
        {
            foreach (Type type in state.mSystems)
            {
                newEnabledState[mSystemMap[type]] = state;
            }
        }
        List<CGameSystem> leftList = new List<CGameSystem>();
        // Walking backwards makes the latest-entered systems leave first, and keeps RemoveAt from
        // shifting entries not yet visited.
        for (int i = mEnabledList.Count - 1; i >= 0; --i)
        {
            CGameSystem sys = mEnabledList[i];
            CGameState oldEnabledState = mEnabledState[sys];
            CGameState state;
            // A system stays enabled only when the same node still enables it.
            if (newEnabledState.TryGetValue(sys, out state) && state == oldEnabledState)
            {
                continue;
            }
            mEnabledList.RemoveAt(i);
            mEnabledState.Remove(sys);
            leftList.Add(sys);
            try
            {
                sys.DoLeave();
            }
            catch (Exception e)
            {
                CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, sys.GetType().Name + ".SysLeave: ", e);
            }
        }

        mCurState = newState;
        FireStateChange(OnStateChange, newState, oldState);

        // Enters go root first, and within a state in its listed order.
        foreach (CGameState state in path)
        {
            foreach (Type type in state.mSystems)
            {
                CGameSystem sys = mSystemMap[type];
                // A system is skipped when a deeper state on the path will enter it, or when it
                // stayed enabled from before.
                if (newEnabledState[sys] != state || mEnabledState.ContainsKey(sys))
                {
                    continue;
                }
                // The system is recorded as enabled before BeginEnter, so one whose BeginEnter
                // throws still gets DoLeave on a later switch.
                mEnabledList.Add(sys);
                mEnabledState.Add(sys, state);
                bool waitEnterCo = false;
                try
                {
                    // BeginEnter receives the state type of the enabling node, not newState.
                    // CActorSys entered on the way to RhythmPlay gets RhythmGame.
                    waitEnterCo = sys.BeginEnter(state.mStateType);
                }
                catch (Exception e)
                {
                    CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, sys.GetType().Name + ".SysEnter: ", e);
                }
                if (waitEnterCo)
                {
                    // The whole switch waits on this coroutine, so later systems on the path are
                    // entered only after it ends.
                    yield return sys.StartCoroutine(sys.SysEnterCo());
                }
                // EndEnter runs even after BeginEnter threw, in which case no coroutine was
                // awaited.
                sys.EndEnter();
            }
        }

        foreach (CGameSystem sys in leftList)
        {
            // A system that left and entered again in this switch, like CActorSys moving to a
            // deeper node, gets no SysLastLeave.
            if (mEnabledState.ContainsKey(sys))
            {
                continue;
            }
            try
            {
                sys.SysLastLeave();
            }
            catch (Exception e)
            {
                CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, sys.GetType().Name + ".SysLastLeave: ", e);
            }
        }

        // Post-change handlers run only after every enter, including any SysEnterCo waits.
        FireStateChange(OnPostStateChange, newState, oldState);
    }

    /// <summary>
    /// Each handler is called on its own, so one that throws does not stop the switch.
    /// </summary>
    static void FireStateChange(DGameStateChangeEventHandler handler, EStateType newState, EStateType oldState)
    {
        if (handler == null)
        {
            return;
        }
        // Handlers run in subscription order.
        foreach (DGameStateChangeEventHandler h in handler.GetInvocationList())
        {
            try
            {
                h(newState, oldState);
            }
            catch (Exception e)
            {
                CGameSystem.Log(ELogLevel.Error, ELogTag.GameRoot, "State change handler: ", e);
            }
        }
    }

    static bool FindStatePath(CGameState state, EStateType stateType, List<CGameState> path)
    {
        // On success the path holds the root through the target. On a dead end the state is popped
        // again. The first match in depth-first order wins.
        path.Add(state);
        if (state.mStateType == stateType)
        {
            return true;
        }
        foreach (CGameState child in state.mChildState)
        {
            if (FindStatePath(child, stateType, path))
            {
                return true;
            }
        }
        path.RemoveAt(path.Count - 1);
        return false;
    }
    #endregion

    #region 后台恢复
    /// <summary>
    /// Logs in again on the live connection, or reconnects when that fails, between
    /// AwakeFromPauseStart and AwakeFromPauseEnd.
    /// </summary>
    IEnumerator AwakeFromPauseCo()
    {
        CEventMgr eventMgr = CGameSystem.EventMgr;
        eventMgr.TriggerEvent(new CSystemEvent(ESysEvent.AwakeFromPauseStart));

        CLoginSys loginSys = GetGameSystem<CLoginSys>();
        // Without a login system or a logged-in player, only the start and end events fire.
        if (loginSys != null && loginSys.IsLogined)
        {
            bool relogined = false;
            if (CGameSystem.NetSys.IsConnected())
            {
                loginSys.SendLoginMsg(ELoginMsgType.AwakeFromPause);
                // This waits up to cDefaultTimeOut seconds. Any CS_RES_ACCOUNT_LOGIN event counts
                // as a relogin, whatever its content.
                CEvtWaiter waitLogin = new CEvtWaiter(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN);
                yield return StartCoroutine(eventMgr.WaitEvent(waitLogin));
                relogined = waitLogin.mState == EEvtWaiterState.Received;
            }
            if (!relogined)
            {
                bool reconFinish = false;
                // The success flag is not read: only the callback being called ends the wait.
                CGameSystem.ReConnectSys.Reconnect(delegate(bool success) { reconFinish = true; });
                while (!reconFinish)
                {
                    yield return null;
                }
            }
        }

        // Fires on every path through this coroutine that reaches here, including when no login
        // was attempted.
        eventMgr.TriggerEvent(new CSystemEvent(ESysEvent.AwakeFromPauseEnd));
    }
    #endregion
}
