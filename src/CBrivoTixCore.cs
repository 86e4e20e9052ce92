/*
 * Runs one play session of a tap-rhythm chart. It takes the chart and song from CTrackDataLoader
 * and builds one GameObject per note and per section. Each frame it advances its own clock, shows
 * notes as they enter their valid window, grades touches against note times, and drives score,
 * combo, HP, judgement effects, beat pulsing and section cues. SysEnter and SysLeave bracket a
 * session, the loader calls OnNewData or OnChangeData to rebuild objects, and CTimeMgr drives
 * Play, Pause and seeks through CurTime. Single notes resolve on one touch, while long-circle
 * notes are graded at their head and then earn extra ticks while held, each tick reusing the
 * head's grade.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;

/// <summary>
/// 游戏进行范围：
/// 手势判断，得分判断
/// bpm看谱
/// 音乐播放与谱面对齐
/// 音符滚动
/// 音符打击图像、打击特效
/// 打击音效
/// 用户界面显示：
/// 得分、HP、Combo
/// 判定缓存
/// 
/// </summary>
public class CBrivoTixCore : CGameSystem, IDataEditSupportor, ITimingable
{
    #region Attribute
    /// <summary>
    /// HP change per graded result, applied through AddLive and clamped to 0..cMaxHP. From full HP,
    /// ten misses leave 500 and the eleventh clamps to 0 and raises PaPaDead; each hit or long-note
    /// tick restores 38.
    /// </summary>
    const int cMissHP = -950;
    const int cHitHP = 38;
    public const int cMaxHP = 10000;

    //触摸手势最大数
    const int cUsedTouchCnt = 10;

    /// <summary>
    /// Timing windows in seconds, compared in GetHitResult with the absolute difference between a
    /// note's time and CurNoteTime. cJudgeMissTime is how late an unhit note may be before it
    /// becomes a Miss.
    /// </summary>
    const float cJudgeAmazing = 0.052f;
    const float cJudgePerfect = 0.120f;
    const float cJudgeGreat = 0.200f;
    public const float cJudgeMissTime = 0.200f;

    /// <summary>
    /// Score per result, indexed by (int)EPaPaHitResult. UpdateScoreAndCombo picks one of the four
    /// tables using the combo after the current hit, measured against the bounds in cComboStage.
    /// </summary>
    public static readonly int[] cHitScore = new int[] { 0, 430, 351, 177, 0 };
    public static readonly int[] cHitScore1 = new int[] { 0, 451, 368, 189, 0 };
    public static readonly int[] cHitScore2 = new int[] { 0, 473, 386, 195, 0 };
    public static readonly int[] cHitScore3 = new int[] { 0, 495, 403, 204, 0 };

    /// <summary>
    /// Inclusive combo upper bounds for the score tables: up to 30 uses cHitScore, 31 to 60
    /// cHitScore1, 61 to 100 cHitScore2, and above 100 cHitScore3.
    /// </summary>
    public static readonly int[] cComboStage = new int[] { 30, 60, 100 };

    /// <summary>
    /// Largest screen-space distance in pixels between a touch and a note's projected position that
    /// IsVaildHitArea accepts.
    /// </summary>
    const float cVaildHitAreaDis = 160f;


    //Resources prefab 路径 
    public const string cNoteSinglePrefabPathG = "MainGame/PaPaMode/Note/NoteSingle/NoteSingle";
    /// <summary>
    /// G paths are used when CGameRoot.ConfigType is Game and E paths in every other configuration;
    /// the properties below choose between them.
    /// </summary>
    public const string cNoteDoublePrefabPathG = "MainGame/PaPaMode/Note/NoteSingle/NoteDouble";
    public const string cNoteLongCirclePrefabPathG = "MainGame/PaPaMode/Note/NoteLong/NoteLongCircle";

    public const string cNoteSinglePrefabPathE = "MainGame/PaPaMode/Note/NoteSingle/NoteSingleEditor";
    public const string cNoteDoublePrefabPathE = "MainGame/PaPaMode/Note/NoteSingle/NoteSingleEditor";
    public const string cNoteLongCirclePrefabPathE = "MainGame/PaPaMode/Note/NoteLong/NoteLongCircleEditor";

    public const string cNoteLongSlidePrefabPath = "MainGame/PaPaMode/Note/NoteLongSlide/NoteLongSlide";
    public const string cNoteLongSlideTailPrefabPath = "MainGame/PaPaMode/Note/NoteLongSlide/LongSlideTail";
    public const string cNoteLongPrefabPath = "MainGame/PaPaMode/Note/NoteLong/NoteLong";
    public const string cNoteLongTailPrefabPath = "MainGame/PaPaMode/Note/NoteLong/LongTailObj";
    public const string cNoteSlidePrefabPath = "MainGame/PaPaMode/Note/NoteSlide/NoteSlide";

    /// <summary>
    /// Resolved on each access, so the config type in effect when SysEnter loads the prefabs
    /// decides which variant is instantiated.
    /// </summary>
    public static string cNoteSinglePrefabPath
    {
        get
        {
            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                return cNoteSinglePrefabPathG;
            }
            return cNoteSinglePrefabPathE;
        }
    }
    public static string cNoteDoublePrefabPath
    {
        get
        {
            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                return cNoteDoublePrefabPathG;
            }
            // Outside the Game config this returns cNoteSinglePrefabPathE, which holds the same
            // path string as cNoteDoublePrefabPathE.
            return cNoteSinglePrefabPathE;
        }
    }
    public static string cNoteLongCirclePrefabPath
    {
        get
        {
            if (CGameRoot.ConfigType == EGameRootCfgType.Game)
            {
                return cNoteLongCirclePrefabPathG;
            }
            return cNoteLongCirclePrefabPathE;
        }
    }
    #region 谱面
    /// <summary>
    /// Number of judgement effect instances built up front; PlayEvalEffect shows nothing when all
    /// of them are in use.
    /// </summary>
    const int cEvalEffPoolCnt = 5;
    const string cEvalEffPath = "MainGame/PaPaMode/Effect/JugeEval";
    //========================
    //谱面数据
    CTrackInfo mTrackInfo;
    /// <summary>
    /// Both are taken from CTrackDataLoader in SysEnter and replaced in OnNewData. Each note and
    /// section in the stream keeps a reference to the control object built for it here.
    /// </summary>
    CPaPaStream mPaPaStream;
    //========================
    //谱面控制
    float mCfgDelay = 0f;
    /// <summary>
    /// Advanced by Time.deltaTime in SysUpdate rather than read back from the BGM; only the CurTime
    /// setter moves the audio to match it.
    /// </summary>
    float mCurTime; //当前时间（s）
    bool mPlaying; //是否播放中
    float mCurBpm = 0;//当前bpm
    /// <summary>
    /// -1 means no mBPMList entry has been passed yet. The CurTime setter resets it to -1 so
    /// UpdateBPM rescans from the first entry after a seek.
    /// </summary>
    int mCurBpmIdx = -1; //当前bpm标记
    float mCurBpmStartTime = 0;//当前bpm的起始时间
    //
    private int mVisialListIdx = -1; //最后一个可见note在List里 下标
    /// <summary>
    /// Window of notes that are updated and judged, kept in mNotes order. Notes enter at the back
    /// when their valid time begins and leave from the front once they have expired and been
    /// judged.
    /// </summary>
    private LinkedList<CNoteBase> mVisialList = new LinkedList<CNoteBase>();//可见note列表
    /// <summary>
    /// When set, taps and holds are accepted without touches: heads and singles fire inside the
    /// Amazing window and long notes count as held. SysEnter turns it on in the EditorPaPa config.
    /// </summary>
    public bool mAutoPlay = false; //自动打击
    //--------------------
    //打击结果
    TssSdtInt mHP;
    TssSdtInt mCombo;
    TssSdtInt mMaxCombo;
    TssSdtInt mScore;
    /// <summary>
    /// One counter per EPaPaHitResult value, indexed by its integer value and incremented in
    /// HiteResultSingle and HiteResultLong.
    /// </summary>
    TssSdtInt[] mHitResultCnt = new TssSdtInt[(int)EPaPaHitResult.Count];
    EPaPaEvalType mEval;
    //audio
    public float mStreamAudioNoteTimeAjust = 0.33f;
    //object
    GameObject mNoteSinglePrefab;
    GameObject mNoteLongCirclePrefab;
    GameObject mNoteDoublePrefab;
    GameObject mNoteObjRoot;
    //effect Object
    List<CPaPaJugeEvalCtrl> mUnUseEvals;
    List<CPaPaJugeEvalCtrl> mUsingEvals;
    List<CNoteBase> mUsingEvalNotes;
    //ui
    CBrivoTixUICtrl mUICtrl;
    //BGM
    AudioSource mBGMSource;
    AudioClip mBGMClip;

    //节点UI:
    GameObject mSecObjRoot;
    GameObject mSecObjPrefab;

    //notesound
    AudioSource mLeftSoundSource;
    AudioSource mRightSoundSource;
    AudioSource mDoubleSoundSource;
    AudioSource mLongSoundSource;
    #endregion

    #region TempData
    /// <summary>
    /// Per-frame flags, one per touch index, set when a touch grades a note so that no second note
    /// takes it in the same frame. They are cleared at the start of each playing frame.
    /// </summary>
    bool[] mUsedTouch = new bool[cUsedTouchCnt];
    /// <summary>
    /// Scratch lists reused by UpdateEval to collect finished effects before they are removed.
    /// </summary>
    List<CPaPaJugeEvalCtrl> mTmp = new List<CPaPaJugeEvalCtrl>();
    List<CNoteBase> mTmpNote = new List<CNoteBase>();
    #endregion

    /// <summary>
    /// Pulse values computed by UpdateBPM each playing frame: scale runs from 1.0 to 1.2 and alpha
    /// from 0 to 1 around each beat.
    /// </summary>
    public float CurBpmScale
    {
        get
        {
            return mCurBpmScale;
        }
    }
    float mCurBpmScale = 1;

    public float CurBpmAlpha
    {
        get
        {
            return mCurBpmAlpha;
        }
    }
    float mCurBpmAlpha = 1;
    CPaPaStream PaPaStream
    {
        get
        {
            return mPaPaStream;
        }
    }
    #endregion

    #region System
    /// <summary>
    /// The order matters. Prefabs must be loaded before UpdateNoteObjs and UpdateSecObjs
    /// instantiate them, CleanObjs must create the roots they parent to, and CreateUI must run
    /// before any judgement reaches mUICtrl.
    /// </summary>
    public override bool SysEnter()
    {
        CTrackDataLoader tLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = tLoader.TrackInfo;
        mPaPaStream = tLoader.PaPaStream;

        mNoteSinglePrefab = Resources.Load(cNoteSinglePrefabPath) as GameObject;
        mNoteDoublePrefab = Resources.Load(cNoteDoublePrefabPath) as GameObject;
        mNoteLongCirclePrefab = Resources.Load(cNoteLongCirclePrefabPath) as GameObject;
        mSecObjPrefab = Resources.Load(cSecObjPrefabPath) as GameObject;
        
        InitalJudge();
        CreateUI();
        CreateEffectPool();

        CleanObjs();
        UpdateNoteObjs();
        UpdateSecObjs();
        _UpdateObjVisiable();
        // LoadSong takes the clip from the loader; the name only gates the call and labels log
        // lines.
        LoadSong(PaPaStream.mSongName);

        // Registers for OnNewData and OnChangeData from the loader and for Play, Pause and seeks
        // from CTimeMgr; SysLeave removes both registrations.
        tLoader.mPaPaStreamListener.Add(this);

        CTimeMgr tTimeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        tTimeMgr.RegisterTimingable(this);

        // Cleared after _UpdateObjVisiable so that the first UpdateVisualList rebuilds the window
        // starting from note 0.
        mVisialListIdx = -1;
        mVisialList.Clear();

        LoadNoteSound();

        LoadDelayCfg();

        mCurBpmIdx = -1;
        if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
        {
            mAutoPlay = true;
        }
        return false;
    }

    /// <summary>
    /// Reads a single float from the first line of PaPaDelay.cfg under the persistent data path.
    /// Any IO or parse exception is swallowed and leaves the delay at 0.
    /// </summary>
    private void LoadDelayCfg()
    {
        mCfgDelay = 0;
        string tConfigPath = Path.Combine(Application.persistentDataPath, "PaPaDelay.cfg");
        if (File.Exists(tConfigPath))
        {
            try
            {
                using (var fileStream = new FileStream(tConfigPath, FileMode.Open))
                {
                    using (var r = new StreamReader(fileStream))
                    {
                        mCfgDelay = float.Parse(r.ReadLine());

                        CGameSystem.Log(ELogLevel.Verbose, ELogTag.PaPaPlay, "CfgDelay: " + mCfgDelay);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }

    /// <summary>
    /// CTimeMgr is paused and set to 0 before unregistering, so the shared clock is left at the
    /// start.
    /// </summary>
    public override void SysLeave()
    {
        CTrackDataLoader tLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        tLoader.mPaPaStreamListener.Remove(this);

        CTimeMgr tTimeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        tTimeMgr.Pause();
        tTimeMgr.CurTime = 0;
        tTimeMgr.UnRegisterTimingable(this);

        DeleteEffectPool();
        DeleteUI();

        // Removes the four note AudioSources added by LoadNoteSound, so each SysEnter adds a fresh
        // set.
        UnLoadNoteSound();
    }
    #endregion 

    #region ICoreHandle
    /// <summary>
    /// Called by the loader when a different chart arrives. Old control objects are released and
    /// destroyed before the stream reference is swapped, then everything is rebuilt for the new
    /// stream.
    /// </summary>
    public void OnNewData()
    {
        CleanObjs();

        CTrackDataLoader tLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = tLoader.TrackInfo;
        mPaPaStream = tLoader.PaPaStream;

        UpdateNoteObjs();
        UpdateSecObjs();
        _UpdateObjVisiable();
        LoadSong(PaPaStream.mSongName);
    }

    /// <summary>
    /// Asks the current stream to release its control references, then destroys both roots together
    /// with every note and section object under them, and creates new empty roots. Unity's Destroy
    /// takes effect at the end of the frame, so the old roots remain until then.
    /// </summary>
    private void CleanObjs()
    {
        if (mPaPaStream != null)
        {
            mPaPaStream.CleanCtrls();
        }
        if (mNoteObjRoot != null)
        {
            Destroy(mNoteObjRoot);
        }
        mNoteObjRoot = new GameObject("_NoteObjRoot");

        if (mSecObjRoot != null)
        {
            Destroy(mSecObjRoot);
        }
        mSecObjRoot = new GameObject("_SectionObjRoot");
    }

    /// <summary>
    /// Called when the current chart is edited in place. Objects are refreshed without replacing
    /// the roots, and note controls are reused outside the Game config.
    /// </summary>
    public void OnChangeData()
    {
        UpdateNoteObjs();
        UpdateSecObjs();
    }

    public void SaveData()
    {
    }
    #endregion

    #region ITimingable
    /// <summary>
    /// Fraction of the track played, mCurTime over the track length; 30 s into a 120 s track gives
    /// 0.25.
    /// </summary>
    public float GetCurTimeProg()
    {
        return mCurTime / mTrackInfo.mLength;
    }
    /// <summary>
    /// Time used for judging, showing notes and section cues. Outside the editor-resource case it
    /// is shifted later: with mCurTime 10, the default 0.33 adjust and a 0.05 config delay it reads
    /// 10.38, so notes are judged as if the song were 0.38 s further along.
    /// </summary>
    public float CurNoteTime
    {
        get
        {
            if (Application.isEditor && CGameSystem.ResourceSys.IsLoadFromEditor)
            {
                return mCurTime;
            }
            else
            {
                return mCurTime + mStreamAudioNoteTimeAjust + mCfgDelay;
            }
        }
    }
    public float CurTime
    {
        get
        {
            return mCurTime;
        }
        set
        {
            // A seek moves the BGM to the new time and forces UpdateBPM to rescan. In the
            // EditorPaPa config it also empties the window and recomputes every note's visibility,
            // because UpdateVisualList only adds at the back and trims judged notes at the front,
            // and cannot move the window backwards.
            mCurTime = value;
            mCurBpmIdx = -1;
            if (mBGMSource != null && mBGMClip != null)
            {
                mBGMSource.time = mCurTime;
            }

            if (CGameRoot.ConfigType == EGameRootCfgType.EditorPaPa)
            {
                mVisialListIdx = -1;
                mVisialList.Clear();
                _UpdateObjVisiable();
            }
            UpdateVisualList();
        }
    }
    /// <summary>
    /// 仅编辑器中，将Note显示隐藏
    /// </summary>
    private void _UpdateObjVisiable()
    {
        // Shows each note whose valid window contains mCurTime, without the note-time offsets, and
        // hides the rest. A note with no control object throws, so UpdateNoteObjs must have run
        // first.
        for (int i = 0; i < PaPaStream.mNotes.Count; i++)
        {
            CNoteCtrl tNote = PaPaStream.mNotes[i].mNoteCtrl;
            if (tNote == null)
            {
                throw new Exception();
            }
            if (tNote.mNoteData.VaildTimeBegin <= mCurTime && tNote.mNoteData.VaildTimeEnd >= mCurTime)
            {
                tNote.Show();
                tNote.CurTime = mCurTime;
            }
            else
            {
                tNote.Hide();
            }
        }
    }
    /// <summary>
    /// Sets the flag that lets SysUpdate advance time, and resumes the BGM from its current
    /// position when a clip is loaded.
    /// </summary>
    public void Play(float curTime)
    {
        mPlaying = true;
        if (mBGMSource != null && mBGMClip != null)
        {
            mBGMSource.Play();
        }
    }
    /// <summary>
    /// Stops time advancing in SysUpdate and pauses the BGM; TrackOver also calls it.
    /// </summary>
    public void Pause()
    {
        mPlaying = false;
        if (mBGMSource != null && mBGMClip != null)
        {
            mBGMSource.Pause();
        }
    }
    #endregion
    #region PaPaUICore
    /// <summary>
    /// In the Game config every note gets a newly instantiated control and any old one is
    /// destroyed. In other configs existing controls are kept, pointed at the note data again and
    /// refreshed, and only missing ones are created. In both branches each note's Initial runs
    /// after its control exists; with no stream loaded this throws.
    /// </summary>
    private void UpdateNoteObjs()
    {
        if (PaPaStream == null)
        {
            throw new Exception();
        }

        if (CGameRoot.ConfigType == EGameRootCfgType.Game)
        {
            for (int i = 0; i < PaPaStream.mNotes.Count; i++)
            {
                if (PaPaStream.mNotes[i].mNoteCtrl != null)
                {
                    GameObject.Destroy(PaPaStream.mNotes[i].mNoteCtrl.gameObject);
                }
                PaPaStream.mNotes[i].mNoteCtrl = CreateNoteGameObj(PaPaStream.mNotes[i], i);
                PaPaStream.mNotes[i].Initial();
            }
        }
        else
        {
            for (int i = 0; i < PaPaStream.mNotes.Count; i++)
            {
                if (PaPaStream.mNotes[i].mNoteCtrl == null)
                {
                    PaPaStream.mNotes[i].mNoteCtrl = CreateNoteGameObj(PaPaStream.mNotes[i], i);
                }
                else
                {
                    PaPaStream.mNotes[i].mNoteCtrl.mNoteData = PaPaStream.mNotes[i];
                    PaPaStream.mNotes[i].mNoteCtrl.UpdateObjByData();
                }
                PaPaStream.mNotes[i].mNoteCtrl.mNoteData.Initial();
            }
        }
    }

    /// <summary>
    /// 创建Note物体
    /// </summary>
    private CNoteCtrl CreateNoteGameObj(CNoteBase note, int idx)
    {
        // Builds the control object for one note from the prefab for its type, parents it under
        // mNoteObjRoot at the note's x and y with z 0, and binds the data. Single notes take the
        // double prefab when mIsDouble is set, and any type other than Single or LongCircle
        // throws.
        CNoteCtrl tCtrl = null;
        if (note.NoteType == EPaPaNoteType.Single)
        {
            CNoteSingle tNoteSingle = (CNoteSingle)note;
            GameObject gObj;
            if (note.mIsDouble)
            {
                gObj = GameObject.Instantiate(mNoteDoublePrefab) as GameObject;
            }
            else
            {
                gObj = GameObject.Instantiate(mNoteSinglePrefab) as GameObject;
            }
            gObj.transform.parent = mNoteObjRoot.transform;
            gObj.transform.position = new Vector3(tNoteSingle.mPos.x, tNoteSingle.mPos.y, 0f);
            gObj.name = GetNodeObjName(note.NoteType, idx);

            tCtrl = gObj.GetComponent<CNoteSingleCtrl>();
            tCtrl.mNoteData = tNoteSingle;
            tCtrl.UpdateObjByData();
        }
        else if (note.NoteType == EPaPaNoteType.LongCircle)
        {
            CNoteLongCircle tNoteLong = (CNoteLongCircle)note;
            GameObject gObj = GameObject.Instantiate(mNoteLongCirclePrefab) as GameObject;
            gObj.transform.parent = mNoteObjRoot.transform;
            gObj.transform.position = new Vector3(tNoteLong.mPos.x, tNoteLong.mPos.y, 0f);
            gObj.name = GetNodeObjName(note.NoteType, idx);

            tCtrl = gObj.GetComponent<CNoteLongCircleCtrl>();
            tCtrl.mNoteData = tNoteLong;
            tCtrl.UpdateObjByData();
        }
        else
        {
            throw new Exception();
        }
        return tCtrl;
    }

    /// <summary>
    /// Object name from index and enum name; for example, index 3 of a Single note gives
    /// "3_Single".
    /// </summary>
    public static string GetNodeObjName(EPaPaNoteType noteType, int idx)
    {
        return string.Format("{0}_{1}", idx, noteType);
    }

    /// <summary>
    /// Runs only while playing. Time advances by the frame delta, and once it passes the track
    /// length TrackOver ends play and nothing else runs that frame.
    /// </summary>
    public override void SysUpdate()
    {
        if (mPlaying)
        {
            mCurTime += Time.deltaTime;
            if (mCurTime > mTrackInfo.mLength)
            {
                TrackOver();
            }
            else
            {
                // The order is needed. Touch flags are reset before judging, newly visible notes
                // join mVisialList before UpdateJudge scans it, and effects are updated after
                // judgements may have started new ones.
                this.ClearUsedTouch();

                UpdateVisualList();
                UpdateVisualObjs();
                UpdateJudge();
                UpdateEval();
                UpdateBPM();

                UpdateSection();
            }
        }
    }

    private void UpdateSection()
    {
        for (int i = 0; i < mPaPaStream.mSectionList.Count; i++)
        {
            // Each section control, and then CTrackInfoSys, compares CurNoteTime with its own cue
            // times and calls back into OnSectionNotify and OnSectionEndNotify.
            mPaPaStream.mSectionList[i].mCtrl.CheckNotify(CurNoteTime, OnSectionNotify, OnSectionEndNotify);
        }
        CTrackInfoSys tTrackInfoSys = CGameRoot.GetGameSystem<CTrackInfoSys>();
        tTrackInfoSys.CheckSectionNotify(CurNoteTime, OnSectionNotify, OnSectionEndNotify);
    }

    /// <summary>
    /// 更新可见物体
    /// </summary>
    private void UpdateVisualObjs()
    {
        // Pushes CurNoteTime to every note control in the visible window so that each can position
        // itself.
        LinkedListNode<CNoteBase> tNote = mVisialList.First;
        while (tNote != null)
        {
            CNoteBase tmpNote = tNote.Value;
            tNote = tNote.Next;

            tmpNote.mNoteCtrl.CurTime = CurNoteTime;
        }

    }
    /// <summary>
    /// 游戏结束更新
    /// </summary>
    public void TrackOver()
    {
        // The rank is computed before pausing and before PaPaTrackEnd is raised, so listeners can
        // read Eval, Score and the hit counts.
        CalcEval();
        Pause();
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PaPaTrackEnd));
    }
    private void UpdateVisualNotes()
    {
        LinkedListNode<CNoteBase> tNote = mVisialList.First;
        while (tNote != null)
        {
            CNoteBase tmpNote = tNote.Value;
            tNote = tNote.Next;

            CNoteCtrl tNoteObj = tmpNote.mNoteCtrl;
            tNoteObj.CurTime = CurNoteTime;
        }
    }
    /// <summary>
    /// 更新bpm
    /// </summary>
    private void UpdateBPM()
    {
        // Starts from the track's base BPM and start delay each frame; these stay in effect until
        // the first mBPMList entry whose Time has been reached.
        mCurBpm = mTrackInfo.mBPM;
        mCurBpmStartTime = mTrackInfo.mStartDelay;
        List<CBPMData> tData = mTrackInfo.mBPMList;
        if (mCurBpmIdx + 1 >= 0 && mCurBpmIdx < tData.Count) //下一bpm的索引必须是有效的
        {
            // Steps past every entry whose Time is at or before mCurTime and stops at the first
            // one still ahead, so the entries are taken in list order.
            while (mCurBpmIdx + 1 < tData.Count && mCurTime >= tData[mCurBpmIdx + 1].Time)
            {
                mCurBpmIdx++;
            }
            if (mCurBpmIdx >= 0)
            {
                mCurBpm = tData[mCurBpmIdx].mBPM;
                mCurBpmStartTime = tData[mCurBpmIdx].Time;
            }
        }
        // Position within the current beat. At 120 BPM a beat lasts 0.5 s, so mCurTime 1.03 with a
        // start of 0 gives beat 2 and tCurCirTime 0.03. The zoom window is an eighth of a beat
        // (0.0625 s) and the alpha window a fifth (0.1 s).
        float tCirSec = 60 / mCurBpm;
        float tDelta = mCurTime - mCurBpmStartTime;
        int tCirTimeCnt = (int)(tDelta / tCirSec);
        float tCurCirTime = tDelta - tCirTimeCnt * tCirSec; //当前bpm周期的时间
        float tZoomTime = tCirSec / 8.0f;
        float tAlphaTime = tCirSec / 5.0f;
        //测试bpm显示比例
        if (tCurCirTime < tZoomTime)
        {
            float tTime = tCurCirTime;
            mCurBpmScale = (1f - 1.2f) * tTime / tZoomTime + 1.2f;
        }
        else if (tCirSec - tCurCirTime < tZoomTime)
        {
            float tTime = tCirSec - tCurCirTime;
            mCurBpmScale = (1f - 1.2f) * tTime / tZoomTime + 1.2f;
        }
        else
        {
            mCurBpmScale = 1f;
        }

        // Alpha is 1 on the beat and fades to 0 across the alpha window on either side. At
        // tCurCirTime 0.03 it is 0.7, and mid-beat it is 0.
        if (tCurCirTime < tAlphaTime)
        {
            float tTime = tCurCirTime;
            mCurBpmAlpha = (1f - (tTime / tAlphaTime));
        }
        else if (tCirSec - tCurCirTime < tAlphaTime)
        {
            float tTime = tCirSec - tCurCirTime;
            mCurBpmAlpha = (1f - (tTime / tAlphaTime));
        }
        else
        {
            mCurBpmAlpha = 0f;
        }
    }
    /// <summary>
    /// 更新可见队列
    /// </summary>
    private void UpdateVisualList()
    {
        // Resumes after the last note in the window, treating its mIdx as its position in mNotes.
        // Notes are appended while their VaildTimeBegin has been reached, stopping at the first
        // one still ahead.
        int tIdx = mVisialListIdx;
        if (mVisialList.Count > 0)
        {
            tIdx = mVisialList.Last.Value.mIdx;
        }
        ++tIdx;
        for (int i = mPaPaStream.mNotes.Count; tIdx < i && mPaPaStream.mNotes[tIdx].VaildTimeBegin <= this.CurNoteTime; ++tIdx)
        {
            mPaPaStream.mNotes[tIdx].mNoteCtrl.Show();
            mPaPaStream.mNotes[tIdx].mNoteCtrl.CurTime = this.CurNoteTime;
            mVisialList.AddLast(mPaPaStream.mNotes[tIdx]);
        }
        mVisialListIdx = tIdx - 1;

        // Only the front is trimmed, and only while it has expired and been judged Hit or Miss. A
        // note that is still unjudged or mid-hold therefore keeps every later note in the window,
        // even after those have expired.
        LinkedListNode<CNoteBase> tNote = mVisialList.First;
        while (tNote != null && tNote.Value.VaildTimeEnd < this.CurNoteTime &&
            (tNote.Value.mJudeState == EPaPaNoteJudeState.Hit || tNote.Value.mJudeState == EPaPaNoteJudeState.Miss))
        {
            mVisialList.First.Value.mNoteCtrl.Hide();
            mVisialList.RemoveFirst();
            tNote = mVisialList.First;
        }
    }
    #endregion

    #region Judge

    //--------------------
    //Getter
    public int HP
    {
        get
        {
            return mHP;
        }
    }

    /// <summary>
    /// Clamps HP into 0..cMaxHP after each change and raises PaPaDead whenever the result is 0,
    /// including again on later misses while already at 0.
    /// </summary>
    void AddLive(int delta)
    {
        mHP += delta;
        mHP = Mathf.Max(0, Mathf.Min(cMaxHP, mHP));
        if (mHP == 0)
        {
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ESysEvent.PaPaDead));
        }
    }
    public int MaxCombo
    {
        get
        {
            return mMaxCombo;
        }
    }
    public int Score
    {
        get
        {
            return mScore;
        }
    }

    public int GetHitResultCnt(EPaPaHitResult result)
    {
        return mHitResultCnt[(int)result];
    }

    public EPaPaEvalType Eval
    {
        get
        {
            return mEval;
        }
    }

    public int TotalJudge
    {
        get
        {
            return mPaPaStream.mJudgeCnt;
        }
    }

    public int TotalScore
    {
        get
        {
            return mPaPaStream.mTotolScore;
        }
    }

    /// <summary>
    /// Resets combo, score, counters and HP to full for a new session; called from SysEnter.
    /// </summary>
    private void InitalJudge()
    {
        mVisialListIdx = -1;

        mCombo = 0;
        mMaxCombo = 0;
        mScore = 0;
        mHP = cMaxHP;
        for (int i = 0; i < (int)EPaPaHitResult.Count; i++)
        {
            mHitResultCnt[i] = 0;
        }
    }

    /// <summary>
    /// Rank from the ratio of score to the chart's total score, where each threshold must be
    /// strictly exceeded. For example, 930 of 1000 is 0.93, which is not above 0.93 and so gives S.
    /// A zero score on a zero total gives NaN, which fails every comparison and gives D.
    /// </summary>
    private void CalcEval()
    {
        int tTotalScore = mPaPaStream.mTotolScore;
        float tScoreProg = (float)mScore / tTotalScore;
        //测试
        if (tScoreProg > 0.98f)
        {
            mEval = EPaPaEvalType.SSS;
        }
        else if (tScoreProg > 0.93f)
        {
            mEval = EPaPaEvalType.SS;
        }
        else if (tScoreProg > 0.90f)
        {
            mEval = EPaPaEvalType.S;
        }
        else if (tScoreProg > 0.80f)
        {
            mEval = EPaPaEvalType.A;
        }
        else if (tScoreProg > 0.70f)
        {
            mEval = EPaPaEvalType.B;
        }
        else if (tScoreProg > 0.20f)
        {
            mEval = EPaPaEvalType.C;
        }
        else
        {
            mEval = EPaPaEvalType.D;
        }
    }
    #endregion

    #region PaPaEvalCore
    /// <summary>
    /// 一帧中重复点击同一位置，只当做一次点击.记录此次触击 一次判定中使用的点击手势
    /// </summary>
    private void ClearUsedTouch()
    {
        for (int i = 0; i < cUsedTouchCnt; i++)
        {
            mUsedTouch[i] = false;
        }
    }
    /// <summary>
    /// 判定
    /// </summary>
    private void UpdateJudge()
    {
        // Walks the window from oldest to newest, so when two notes could take the same touch in
        // one frame the earlier note gets it.
        LinkedListNode<CNoteBase> tCur = mVisialList.First;
        while (tCur != null)
        {
            //这里不能用for循环,如果遍历到最后一个时，恰好打中这个note，相当于mVisialIndex -= 2
            //这样下个循环，索引+1 时 与当前一样
            CNoteBase tJudgeNote = tCur.Value;
            tCur = tCur.Next;

            if (tJudgeNote.NoteType == EPaPaNoteType.Single)
            {
                UpdateJudgeSingle(tJudgeNote);
            }
            else if (tJudgeNote.NoteType == EPaPaNoteType.LongCircle)
            {
                UpdateJudgeLong(tJudgeNote);
            }
        }
    }

    /// <summary>
    /// State None waits for a Began touch on the head inside a judge window. LongStartHit counts
    /// ticks while the touch is held. The note ends as Hit either when the last tick is counted or
    /// when the hold is released.
    /// </summary>
    void UpdateJudgeLong(CNoteBase note)
    {
        CNoteLongCircle noteLong = note as CNoteLongCircle;
        if (note.mJudeState == EPaPaNoteJudeState.LongStartHit)
        {
            //已开始点击
            //看是否需要继续
            //没有滑走的基础上，需要触击
            bool tNeedTouch = false;
            // While held, a touch that has not graded anything this frame keeps the hold if it is
            // stationary or moving inside the hit area; a touch that only just began does not.
            int tUsedTouchCnt = TouchSimulator.TouchesLen;
            for (int i = 0; i < tUsedTouchCnt; i++)
            {
                if (mUsedTouch[i])
                {
                    continue;
                }
                TouchPhase tTouchPhase = TouchSimulator.Touches[i].phase;
                Vector3 tTouchPos = TouchSimulator.Touches[i].position;
                //只有按下或保持状态，才能打击音符
                if (tTouchPhase == TouchPhase.Stationary || tTouchPhase == TouchPhase.Moved)
                {
                    if (IsVaildHitArea(note, tTouchPos))
                    {
                        mUsedTouch[i] = true;
                        tNeedTouch = true;
                        break;
                    }
                }
            }
            if (mAutoPlay)
            {
                tNeedTouch = true;
            }
            if (tNeedTouch)
            {
                //看时间是否可以进入下一状态
                //每个阶段 总进入的点击次数  当前时间对应的次数
                int tNeedToHitCnt = (int)(1f + (CurNoteTime - noteLong.Time) * (noteLong.mJudgeCnt - 1) / (noteLong.EndTime - noteLong.Time));
                tNeedToHitCnt = Mathf.Min(tNeedToHitCnt, noteLong.mJudgeCnt);

                int tHitedCnt = noteLong.mHitedCnt;
                for (int i = tHitedCnt; i < tNeedToHitCnt; i++)
                {
                    //打击了
                    this.HiteResultLong(noteLong, EPaPaHitResult.None, 0);
                }
                // Once every tick is counted the note is closed, hidden and its sound stopped.
                if (tNeedToHitCnt == noteLong.mJudgeCnt)
                {
                    noteLong.mJudeState = EPaPaNoteJudeState.Hit;
                    note.mNoteCtrl.Hide();

                    this.StopLongNoteSound();
                }
            }
            else
            {
                // An early release also closes the note as Hit. Ticks not yet counted are never
                // recorded, so they add no score, no combo and no miss.
                noteLong.mJudeState = EPaPaNoteJudeState.Hit;
                note.mNoteCtrl.Hide();
                StopLongNoteSound();
            }
        }
        else if (note.mJudeState == EPaPaNoteJudeState.None)
        {
            //未开始
            float tDelta = note.Time - CurNoteTime;
            EPaPaHitResult tHitResult = GetHitResult(tDelta);
            if (tHitResult == EPaPaHitResult.None)
            {
                return;
            }
            else if (tHitResult == EPaPaHitResult.Miss)
            {
                note.mJudeState = EPaPaNoteJudeState.Miss;
                this.HiteResultLong(noteLong, tHitResult, 0);
                note.mNoteCtrl.Hide();
            }
            else
            {
                //发送打击
                bool tNeedTouch = false;
                //.检测当前手势
                int tUsedTouchCnt = TouchSimulator.TouchesLen;
                for (int i = 0; i < tUsedTouchCnt; i++)
                {
                    if (mUsedTouch[i])
                    {
                        continue;
                    }
                    TouchPhase tTouchPhase = TouchSimulator.Touches[i].phase;
                    Vector3 tTouchPos = TouchSimulator.Touches[i].position;
                    //只有按下状态，才能打击音符
                    if (tTouchPhase == TouchPhase.Began && IsVaildHitArea(note, tTouchPos))
                    {
                        mUsedTouch[i] = true;
                        tNeedTouch = true;
                        break;
                    }
                }
                // Autoplay fires only once the head is inside the Amazing window, so without
                // touches the head grades Amazing.
                if (mAutoPlay && tHitResult == EPaPaHitResult.Amazing)
                {
                    tNeedTouch = true;
                }
                if (tNeedTouch)
                {
                    note.mJudeState = EPaPaNoteJudeState.LongStartHit;
                    this.HiteResultLong(noteLong, tHitResult, tDelta);
                }
            }
        }
    }

    /// <summary>
    /// The first call for a note records the head's grade after CGamingAttrSys may adjust it, and
    /// plays the long sound unless the grade is Miss. Every later call must pass None and takes the
    /// stored head grade, so each tick adds to the tally, combo and score with that grade; any
    /// other result there throws.
    /// </summary>
    void HiteResultLong(CNoteLongCircle noteLong, EPaPaHitResult hitResult, float deltaTime)
    {
        if (noteLong.mHitedCnt == 0)
        {
            CGamingAttrSys attrSys = CGameRoot.GetGameSystem<CGamingAttrSys>();
            if (attrSys != null)
            {
                attrSys.HiteResultModify(ref hitResult);
            }

            noteLong.mHitResult[noteLong.mHitedCnt] = hitResult;
            //声音反馈可以在按下的时候
            if (hitResult != EPaPaHitResult.Miss)
            {
                this.PlayNoteSound(noteLong);
            }
        }
        else
        {
            if (hitResult == EPaPaHitResult.None)
            {
                hitResult = noteLong.mHitResult[0];
                noteLong.mHitResult[noteLong.mHitedCnt] = hitResult;
            }
            else
            {
                throw new Exception();
            }
        }
        // Incremented before PlayEvalEffect calls GetEffType, which tells the first tick (count 1)
        // apart from the last (count mJudgeCnt).
        noteLong.mHitedCnt++;
        //update result
        mHitResultCnt[(int)hitResult]++;
        //Update Combo
        UpdateScoreAndCombo(hitResult, noteLong);
        //PlayEvalEffect
        this.PlayEvalEffect(noteLong, hitResult);
    }

    /// <summary>
    /// A single is graded only while in state None. It becomes a Miss once it is more than
    /// cJudgeMissTime late; it is hit by a touch that began this frame inside the hit area while
    /// the note is within the Great window.
    /// </summary>
    void UpdateJudgeSingle(CNoteBase note)
    {
        float tDelta = note.Time - CurNoteTime;
        EPaPaHitResult tHitResult = GetHitResult(tDelta);
        // None means the note is still more than 0.2 s early, so it waits.
        if (tHitResult == EPaPaHitResult.None)
        {

        }
        else if (note.mJudeState == EPaPaNoteJudeState.None)
        {
            if (tHitResult == EPaPaHitResult.Miss) //未击中
            {
                note.mJudeState = EPaPaNoteJudeState.Miss;
                this.HiteResultSingle(note, tHitResult, tDelta);
            }
            else
            {
                bool tNeedTouch = false;
                int tUsedTouchCnt = TouchSimulator.TouchesLen;
                for (int i = 0; i < tUsedTouchCnt; i++)
                {
                    if (mUsedTouch[i])
                    {
                        continue;
                    }
                    TouchPhase tTouchPhase = TouchSimulator.Touches[i].phase;
                    Vector3 tTouchPos = TouchSimulator.Touches[i].position;
                    //只有按下状态，才能打击音符
                    if (tTouchPhase == TouchPhase.Began && IsVaildHitArea(note, tTouchPos))
                    {
                        mUsedTouch[i] = true;
                        tNeedTouch = true;
                        break;
                    }
                }
                // As with long heads, autoplay without touches hits only inside the Amazing
                // window.
                if (mAutoPlay && tHitResult == EPaPaHitResult.Amazing)
                {
                    tNeedTouch = true;
                }
                if (tNeedTouch)
                {
                    note.mJudeState = EPaPaNoteJudeState.Hit;
                    this.HiteResultSingle(note, tHitResult, tDelta);
                }
            }
        }
    }

    /// <summary>
    /// CGamingAttrSys may adjust the grade before it is counted and stored. A hit hides the note
    /// and plays its sound; a Miss leaves the note showing until UpdateVisualList removes it after
    /// its valid time ends.
    /// </summary>
    void HiteResultSingle(CNoteBase note, EPaPaHitResult hitResult, float deltaTime)
    {
        CGamingAttrSys attrSys = CGameRoot.GetGameSystem<CGamingAttrSys>();
        if (attrSys != null)
        {
            attrSys.HiteResultModify(ref hitResult);
        }

        mHitResultCnt[(int)hitResult]++;

        note.mHitResult[0] = hitResult;
        //Combo
        UpdateScoreAndCombo(hitResult, note);
        //音符后续显示
        if (hitResult != EPaPaHitResult.Miss)
        {
            note.mNoteCtrl.Hide();
            this.PlayNoteSound(note);
        }
        //赛场ui<<
        PlayEvalEffect(note, hitResult);
        //>>
    }

    /// <summary>
    /// Shared by singles and long-note ticks. A Miss vibrates the device if the combo was at least
    /// 50, resets the combo and costs cMissHP. A hit raises the combo, reports it to CGamingAttrSys
    /// and the UI, and restores cHitHP.
    /// </summary>
    void UpdateScoreAndCombo(EPaPaHitResult hitResult, CNoteBase note)
    {
        if (hitResult == EPaPaHitResult.Miss)
        {
            if (mCombo >= 50)
            {
                Handheld.Vibrate();
            }

            mCombo = 0;
            AddLive(cMissHP);
            mUICtrl.LoseCombo();
        }
        else
        {
            mCombo++;
            CGamingAttrSys attrSys = CGameRoot.GetGameSystem<CGamingAttrSys>();
            if (attrSys != null)
            {
                attrSys.AddCombo(mCombo);
            }

            AddLive(cHitHP);
            mUICtrl.AddCombo(mCombo);
        }
        mMaxCombo = Mathf.Max(mCombo, mMaxCombo);
        // The table is chosen by the combo after this result. The 31st hit in a row is the first
        // to read cHitScore1, and a Miss, having just reset the combo to 0, reads cHitScore.
        int tDeltaScore = 0;
        if (mCombo <= cComboStage[0])
        {
            tDeltaScore = cHitScore[(int)hitResult];
        }
        else if (mCombo <= cComboStage[1])
        {
            tDeltaScore = cHitScore1[(int)hitResult];
        }
        else if (mCombo <= cComboStage[2])
        {
            tDeltaScore = cHitScore2[(int)hitResult];
        }
        else
        {
            tDeltaScore = cHitScore3[(int)hitResult];
        }

        mScore += tDeltaScore;
    }

    /// <summary>
    /// delta is note time minus CurNoteTime. Within 0.052 s on either side is Amazing, within 0.120
    /// is Prefect and within 0.200 is Great; later than that is Miss and earlier than that is None.
    /// For example, 0.1 gives Prefect, -0.15 Great, -0.25 Miss and 0.25 None.
    /// </summary>
    EPaPaHitResult GetHitResult(float delta)
    {
        float tDeltaAbs = Mathf.Abs(delta);
        if (tDeltaAbs <= cJudgeAmazing)
        {
            return EPaPaHitResult.Amazing;
        }
        else if (tDeltaAbs <= cJudgePerfect)
        {
            return EPaPaHitResult.Prefect;
        }
        else if (tDeltaAbs <= cJudgeGreat)
        {
            return EPaPaHitResult.Great;
        }
        else
        {
            if (delta < -cJudgeMissTime)
            {
                return EPaPaHitResult.Miss;
            }
        }
        return EPaPaHitResult.None;
    }


    /// <summary>
    /// Projects the note's position through the note camera into screen space and accepts the touch
    /// if it lies within cVaildHitAreaDis pixels, with depth dropped from both points.
    /// </summary>
    bool IsVaildHitArea(CNoteBase note, Vector3 pos)
    {
        CPaPaNoteCamSys tNoteCamSys = CGameRoot.GetGameSystem<CPaPaNoteCamSys>();
        Camera cur_ui_camera = tNoteCamSys.NoteCamera;
        Vector3 tNotePos = cur_ui_camera.WorldToScreenPoint((Vector3)note.mPos);
        tNotePos.z = 0;
        {
            pos.z = 0;
            return (Vector3.Distance(tNotePos, pos) <= cVaildHitAreaDis);
        }
    }
    #endregion

    #region EvalEffect
    /// <summary>
    /// Instantiates cEvalEffPoolCnt effects from one prefab into the idle list and starts with
    /// empty active lists.
    /// </summary>
    private void CreateEffectPool()
    {
        GameObject tEffPrefab = Resources.Load(cEvalEffPath) as GameObject;

        mUnUseEvals = new List<CPaPaJugeEvalCtrl>();
        for (int i = 0; i < cEvalEffPoolCnt; i++)
        {
            GameObject tEff = Instantiate(tEffPrefab) as GameObject;
            mUnUseEvals.Add(tEff.GetComponent<CPaPaJugeEvalCtrl>());
        }
        mUsingEvals = new List<CPaPaJugeEvalCtrl>();
        mUsingEvalNotes = new List<CNoteBase>();
    }

    /// <summary>
    /// Destroys both idle and active effects and drops all three lists, so PlayEvalEffect and
    /// UpdateEval must not run after this.
    /// </summary>
    private void DeleteEffectPool()
    {
        for (int i = 0; i < mUnUseEvals.Count; i++)
        {
            GameObject.Destroy(mUnUseEvals[i].gameObject);
        }
        mUnUseEvals.Clear();
        mUnUseEvals = null;
        for (int i = 0; i < mUsingEvals.Count; i++)
        {
            GameObject.Destroy(mUsingEvals[i].gameObject);
        }
        mUsingEvals.Clear();
        mUsingEvals = null;

        mUsingEvalNotes.Clear();
        mUsingEvalNotes = null;
    }

    /// <summary>
    /// A note that already has an active effect reuses it, which is how consecutive long-note ticks
    /// restart one effect instead of taking more. Otherwise the last idle effect is taken and
    /// paired with the note at the same index in both active lists. With all five in use the result
    /// gets no effect.
    /// </summary>
    private void PlayEvalEffect(CNoteBase note, EPaPaHitResult hitResult)
    {
        //已使用过则使用之前的接续
        int tIdx = -1;
        for (int i = 0; i < mUsingEvalNotes.Count; i++)
        {
            if (mUsingEvalNotes[i] == note)
            {
                tIdx = i;
                break;
            }
        }
        if (tIdx != -1)
        {
            CPaPaJugeEvalCtrl tEval = mUsingEvals[tIdx];
            tEval.gameObject.transform.localPosition = (Vector3)note.mPos;
            tEval.ShowEvalEffect(hitResult, false, mCombo, GetEffType(note, hitResult));
        }
        else
        {
            if (mUnUseEvals.Count == 0)
            {
                //存储空间被占满
                return;
            }
            CPaPaJugeEvalCtrl tEval = mUnUseEvals[mUnUseEvals.Count - 1];
            mUnUseEvals.RemoveAt(mUnUseEvals.Count - 1);

            tEval.gameObject.transform.localPosition = (Vector3)note.mPos;
            tEval.ShowEvalEffect(hitResult, false, mCombo, GetEffType(note, hitResult));

            mUsingEvals.Add(tEval);
            mUsingEvalNotes.Add(note);
        }
    }

    /// <summary>
    /// Effect variant passed to ShowEvalEffect: -1 for Miss, None or Count, 0 for a single, 1 for a
    /// double, 2 for a long note's first tick, 3 for its last tick, and -1 for the ticks in
    /// between.
    /// </summary>
    private int GetEffType(CNoteBase note, EPaPaHitResult hitResult)
    {
        if (hitResult == EPaPaHitResult.Miss ||
            hitResult == EPaPaHitResult.None ||
            hitResult == EPaPaHitResult.Count)
        {
            //No Eff
            return -1;
        }

        if (note.NoteType == EPaPaNoteType.Single)
        {
            if (note.mIsDouble)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        if (note.NoteType == EPaPaNoteType.LongCircle)
        {
            CNoteLongCircle tNote = note as CNoteLongCircle;
            if (tNote.mHitedCnt == 1)
            {
                return 2;
            }
            else if (tNote.mHitedCnt == tNote.mJudgeCnt)
            {
                return 3;
            }
        }
        return -1;
    }

    /// <summary>
    /// Finished effects are collected first and removed afterwards, so the active lists are not
    /// changed while they are being indexed. Removing notes by value finds the right entry because
    /// PlayEvalEffect keeps each note in mUsingEvalNotes at most once.
    /// </summary>
    private void UpdateEval()
    {
        mTmpNote.Clear();
        mTmp.Clear();
        for (int i = 0; i < mUsingEvals.Count; i++)
        {
            if (mUsingEvals[i].Update())
            {
                mTmp.Add(mUsingEvals[i]);
                mTmpNote.Add(mUsingEvalNotes[i]);
            }
        }
        for (int i = 0; i < mTmp.Count; i++)
        {
            mTmp[i].HideEvalEffect();
            mUsingEvals.Remove(mTmp[i]);
            mUnUseEvals.Add(mTmp[i]);
        }
        for (int i = 0; i < mTmpNote.Count; i++)
        {
            mUsingEvalNotes.Remove(mTmpNote[i]);
        }
        mTmp.Clear();
        mTmpNote.Clear();
    }
    #endregion

    #region PaPaUICore

    const string cUIPath = "MainGame/PaPaMode/Effect/BrivoTix";

    /// <summary>
    /// Instantiates the in-game UI prefab and keeps its controller; judgements call AddCombo and
    /// LoseCombo on it, and section cues toggle its combo root.
    /// </summary>
    private void CreateUI()
    {
        //直接使用Resource中prefab文件
        GameObject tUIObj = GameObject.Instantiate(Resources.Load(cUIPath)) as GameObject;

        mUICtrl = tUIObj.GetComponent<CBrivoTixUICtrl>();
    }

    private void DeleteUI()
    {
        if (mUICtrl != null)
        {
            Destroy(mUICtrl.gameObject);
            mUICtrl = null;
        }
    }

    #endregion

    #region PaPaSongSystem
    /// <summary>
    /// A null or empty name returns early and keeps any previous clip. The AudioSource is added
    /// once and reused across reloads. A missing clip is logged but still assigned, and Play and
    /// Pause skip the BGM while it is null.
    /// </summary>
    public void LoadSong(String songName)
    {
        if (string.IsNullOrEmpty(songName))
        {
            return;
        }

        if (mBGMSource == null)
        {
            mBGMSource = gameObject.AddComponent<AudioSource>();
        }
        mBGMSource.playOnAwake = false;

        CTrackDataLoader tTrackLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mBGMClip = tTrackLoader.BGM;
        if (mBGMClip == null)
        {
            Debug.LogError(string.Format("LoadSong Error: {0}", songName));
        }
        else
        {
            Debug.Log(string.Format("LoadSong Finish: {0}", songName));
        }

        mBGMSource.clip = mBGMClip;
        mBGMSource.volume = 0.8f;
    }
    #endregion

    #region PaPaSectionNode

    /// <summary>
    /// 更新Section物体
    /// </summary>
    private void UpdateSecObjs()
    {
        // Every section gets a new control object and any old one is destroyed, in all configs.
        // With no stream loaded this throws.
        if (PaPaStream == null)
        {
            throw new Exception();
        }

        for (int i = 0; i < PaPaStream.mSectionList.Count; i++)
        {
            if (PaPaStream.mSectionList[i].mCtrl != null)
            {
                GameObject.Destroy(PaPaStream.mSectionList[i].mCtrl.gameObject);
            }
            PaPaStream.mSectionList[i].mCtrl = CreateSecGameObj(PaPaStream.mSectionList[i], i);
        }
    }

    /// <summary>
    /// 创建Section物体
    /// </summary>
    /// <param name="secData"></param>
    /// <param name="idx"></param>
    /// <returns></returns>
    private CSectionCtrl CreateSecGameObj(CSectionData secData, int idx)
    {
        // Parents the section object under mSecObjRoot, names it "Section{idx}" (Section2 for
        // index 2) and binds its data.
        GameObject gObj = GameObject.Instantiate(mSecObjPrefab) as GameObject;
        gObj.transform.parent = mSecObjRoot.transform;
        gObj.name = GetSecObjName(idx);

        CSectionCtrl sec = gObj.GetComponent<CSectionCtrl>();
        sec.mData = secData;
        return sec;
    }

    public const string cSecObjPrefabPath = "MainGame/PaPaMode/Section";
    public static string GetSecObjName(int idx)
    {
        return string.Format("Section{0}", idx);
    }

    /// <summary>
    /// preBeatNum counts the beats left before the section start. Room UI cues run only in state
    /// RoomPaPaPlay and only when the room UI exists. The ShowTime start below runs in every state,
    /// raising ShowTimeBegin and hiding this core's combo display.
    /// </summary>
    public void OnSectionNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        if (EnableInState == EStateType.RoomPaPaPlay)
        {
            CRoomBrivoTixSys tRoomBrivoTixSys = CGameRoot.GetGameSystem<CRoomBrivoTixSys>();
            RoomGamingUICtrl uiCtrl = tRoomBrivoTixSys.mUICtrl;
            if (uiCtrl != null)
            {
                if (sectionType == ESectionType.Stage)
                {
                    // Stage cues count down in beats before the section: round banner at 8, hidden
                    // at 5, countdown at 3, 2 and 1, section start queued at 0, countdown cleared
                    // at -1.
                    if (preBeatNum == 8)
                    {
                        uiCtrl.ShowRound(idx);
                    }
                    else if (preBeatNum == 5)
                    {
                        uiCtrl.HideRound();
                    }
                    else if (preBeatNum == 3)
                    {
                        uiCtrl.ShowCountDown(3);
                    }
                    else if (preBeatNum == 2)
                    {
                        uiCtrl.ShowCountDown(2);
                    }
                    else if (preBeatNum == 1)
                    {
                        uiCtrl.ShowCountDown(1);
                    }
                    else if (preBeatNum == 0)
                    {
                        CGameSystem.EventMgr.QueueEvent(new CSystemEvent(ESysEvent.PaPaSectionBegin));
                    }
                    else if (preBeatNum == -1)
                    {
                        uiCtrl.HideCountDown();
                    }
                }
                else if (sectionType == ESectionType.ShowTime)
                {
                    if (preBeatNum == 0)
                    {
                        uiCtrl.StartShowTime();
                    }
                }
            }
        }


        if (sectionType == ESectionType.ShowTime)
        {
            if (preBeatNum == 0)
            {
                CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeBegin));
                mUICtrl.mComboRoot.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Counterpart of OnSectionNotify for section ends. In a room, a Stage end at 0 queues
    /// PaPaSectionEnd and a ShowTime end stops the room show time. In any state, a ShowTime end
    /// raises ShowTimeEnd and shows the combo display again.
    /// </summary>
    public void OnSectionEndNotify(ESectionType sectionType, int idx, int preBeatNum)
    {
        if (EnableInState == EStateType.RoomPaPaPlay)
        {
            CRoomBrivoTixSys tRoomBrivoTixSys = CGameRoot.GetGameSystem<CRoomBrivoTixSys>();
            RoomGamingUICtrl uiCtrl = tRoomBrivoTixSys.mUICtrl;
            if (uiCtrl != null)
            {
                if (sectionType == ESectionType.Stage)
                {
                    if (preBeatNum == 0)
                    {
                        CGameSystem.EventMgr.QueueEvent(new CSystemEvent(ESysEvent.PaPaSectionEnd));
                    }
                }
                else if (sectionType == ESectionType.ShowTime)
                {
                    if (preBeatNum == 0)
                    {
                        uiCtrl.EndShowTime();
                    }
                }
            }
        }

        if (sectionType == ESectionType.ShowTime)
        {
            if (preBeatNum == 0)
            {
                CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ShowTimeEnd));
                mUICtrl.mComboRoot.SetActive(true);
            }
        }
    }

    #endregion

    #region NoteSound
    /// <summary>
    /// Adds four non-looping AudioSources to this object, each holding one note sound at volume
    /// 0.7; called once per SysEnter.
    /// </summary>
    private void LoadNoteSound()
    {
        mLeftSoundSource = this.gameObject.AddComponent<AudioSource>();
        mLeftSoundSource.playOnAwake = false;
        mLeftSoundSource.loop = false;
        AudioClip tLeftNote = Resources.Load("MainGame/RhythmMode/NoteSound/leftnote") as AudioClip;
        mLeftSoundSource.clip = tLeftNote;
        mLeftSoundSource.volume = 0.7f;

        mRightSoundSource = this.gameObject.AddComponent<AudioSource>();
        mRightSoundSource.playOnAwake = false;
        mRightSoundSource.loop = false;
        AudioClip tRightNote = Resources.Load("MainGame/RhythmMode/NoteSound/rightnote") as AudioClip;
        mRightSoundSource.clip = tRightNote;
        mRightSoundSource.volume = 0.7f;

        mDoubleSoundSource = this.gameObject.AddComponent<AudioSource>();
        mDoubleSoundSource.playOnAwake = false;
        mDoubleSoundSource.loop = false;
        AudioClip tDoubleNote = Resources.Load("MainGame/RhythmMode/NoteSound/doublenote") as AudioClip;
        mDoubleSoundSource.clip = tDoubleNote;
        mDoubleSoundSource.volume = 0.7f;

        mLongSoundSource = this.gameObject.AddComponent<AudioSource>();
        mLongSoundSource.playOnAwake = false;
        mLongSoundSource.loop = false;
        AudioClip tLongNote = Resources.Load("MainGame/RhythmMode/NoteSound/longnote") as AudioClip;
        mLongSoundSource.clip = tLongNote;
        mLongSoundSource.volume = 0.7f;
    }

    /// <summary>
    /// Unloads each clip asset and destroys its AudioSource; no note sound may play after this
    /// until LoadNoteSound runs again.
    /// </summary>
    private void UnLoadNoteSound()
    {
        Resources.UnloadAsset(mLeftSoundSource.clip);
        mLeftSoundSource.clip = null;
        Destroy(mLeftSoundSource);

        Resources.UnloadAsset(mRightSoundSource.clip);
        mRightSoundSource.clip = null;
        Destroy(mRightSoundSource);

        Resources.UnloadAsset(mDoubleSoundSource.clip);
        mDoubleSoundSource.clip = null;
        Destroy(mDoubleSoundSource);

        Resources.UnloadAsset(mLongSoundSource.clip);
        mLongSoundSource.clip = null;
        Destroy(mLongSoundSource);
    }

    /// <summary>
    /// Each play rewinds its source to 0, so a new hit restarts the sound. Doubles use the double
    /// sound, other singles the right sound, and long notes the long sound.
    /// </summary>
    public void PlayNoteSound(CNoteBase note)
    {
        if (note.NoteType == EPaPaNoteType.Single)
        {
            if (note.mIsDouble)
            {
                mDoubleSoundSource.time = 0;
                mDoubleSoundSource.Play();
            }
            else
            {
                mRightSoundSource.time = 0;
                mRightSoundSource.Play();
            }
        }
        else if (note.NoteType == EPaPaNoteType.LongCircle)
        {
            mLongSoundSource.time = 0;
            mLongSoundSource.Play();
        }
    }

    /// <summary>
    /// Called when a long note closes, whether through its last tick or an early release.
    /// </summary>
    public void StopLongNoteSound()
    {
        mLongSoundSource.Stop();
    }
    #endregion
}
