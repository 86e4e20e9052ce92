/*
 * Runs one rhythm-game track: on entry it loads the note and board prefabs, builds the board and a
 * note camera, creates a controller object for every note in the loader's stream, and registers
 * with the time manager. Each frame while mPlaying is set, SysUpdate advances mCurTime, scrolls
 * the note root, recomputes the visible time window, extends and trims the list of visible notes,
 * judges input against that list, moves the note controllers and updates the beat pulse. Judging
 * turns timing offsets into hit results, and UpdateScoreAndCombo and AddLive turn those into
 * combo, score and HP. TrackOver grades the run and raises the end event. Setting CurTime is the
 * seek path: it re-derives the window and every note's visibility from scratch, and
 * GetSubmitNoteData packs the per-note results into a bit stream.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A game system that also implements IDataEditSupportor and ITimingable; SysEnter adds it to the
/// loader's mRhythmStreamListener list and to CTimeMgr's timing list, and SysLeave removes it from
/// both.
/// </summary>
public class CRhythmGamingCore : CGameSystem, IDataEditSupportor, ITimingable
{
    /// <summary>
    /// Used in UpdateVisualTime, where subtracting this negative value extends the visible window
    /// 10 units past BoardEndX, so notes get shown and listed slightly before they reach the
    /// board's end.
    /// </summary>
    const float cShowNoteDisFromBoardEnd = -10.0f;

    #region 判定时用到的各类参数
    /// <summary>
    /// AddLive applies -950 per Miss and +38 per any other result, then clamps HP to 0..cMaxHP;
    /// from full HP, ten straight misses leave 500 and the eleventh clamps to 0.
    /// </summary>
    const int cMissHP = -950;
    const int cHitHP = 38;
    public const int cMaxHP = 10000;

    // 判定系数
    const float cJudgeAmazing = 0.034f;
    /// <summary>
    /// GetHitResult compares the absolute offset in seconds against these values: up to 0.034 is
    /// Amazing, up to 0.12 is Prefect, up to 0.2 is Great, and past 0.2 it is Miss if late or None
    /// (not judgeable yet) if early.
    /// </summary>
    const float cJudgePerfect = 0.12f;
    const float cJudgeGreat = 0.2f;
    /// <summary>
    /// Holds the same 0.2 as cJudgeGreat, which is the lateness after which GetHitResult reports
    /// Miss, so the two must stay equal.
    /// </summary>
    public const float cJudgeMissTime = 0.2f; // 绝对值，与上强相关
    /// <summary>
    /// After one side of a Double note is pressed (HalfHit state), a lone press of the other side
    /// completes the note only within 0.1 s of mHalfHitTime; pressing both sides in one frame
    /// completes it at any time inside the window.
    /// </summary>
    const float cDoubleJudge = 0.1f;
    public const float cMissScaleTime = 0.5f; 
    #endregion

    #region 各类音符资源路径
    /// <summary>
    /// Loaded with Resources.Load in SysEnter; CreateNoteGameObj chooses among the six note prefabs
    /// by note type and key type.
    /// </summary>
    public const string cLeftSinglePrefabPath = "MainGame/RhythmMode/NoteSingle/SingleLeft";
    public const string cRightSinglePrefabPath = "MainGame/RhythmMode/NoteSingle/SingleRight";
    public const string cDoubleSinglePrefabPath = "MainGame/RhythmMode/NoteSingle/SingleDouble";

    public const string cLeftLongPrefabPath = "MainGame/RhythmMode/NoteLong/LongLeft";
    public const string cRightLongPrefabPath = "MainGame/RhythmMode/NoteLong/LongRight";
    public const string cDoubleLongPrefabPath = "MainGame/RhythmMode/NoteLong/LongDouble";

    public const string cShowTimePrefabPath = "MainGame/RhythmMode/NoteShowTime/NoteShowTime";

    /// <summary>
    /// Instantiated once by InitialBoard, and its CRhyBoardCtrl then supplies the judge transform,
    /// the board coordinates and all hit effects.
    /// </summary>
    public const string cBoardPrefabPath = "MainGame/RhythmMode/Board/Board2";
    #endregion

    #region 歌曲数据内容
    /// <summary>
    /// Both are taken from CTrackDataLoader in SysEnter and OnNewData; UpdateVisualList stops at
    /// the first note past the window, so it relies on mNotes being ordered by BeginTime.
    /// </summary>
    CTrackInfo mTrackInfo;
    CRhythmStream mRhythmStream;

    AudioSource mLeftSoundSource; // 放左击音
    AudioSource mRightSoundSource; // 放右击音
    AudioSource mDoubleSoundSource; // 放双击音
    AudioSource mLongSoundSource; // 放长按音
    /// <summary>
    /// Counts long notes whose hold sound has started: PlayNoteSound increments it,
    /// StopLongNoteSound decrements it, and the shared source only stops at zero, so overlapping
    /// holds don't cut each other off; LoadSong resets it.
    /// </summary>
    int mLongSoundReferCnt; 

    /// <summary>
    /// CurNoteTime adds this to mCurTime unless the build is the editor loading from editor
    /// resources; at mCurTime 10.0 notes are judged and drawn as if the time were 10.33.
    /// </summary>
    public float mStreamAudioNoteTimeAjust = 0.33f; // 音频文件音符对时补偿
    #endregion

    #region 歌曲进度数据
    /// <summary>
    /// mCurTime is song time driving the BGM; the two window bounds are note times derived from the
    /// left screen edge and the board end, in UpdateVisualTime.
    /// </summary>
    float mCurTime; // 当前播放时间
    float mVisualTimeBegin; // 视线上，最小的时间
    float mVisualTimeEnd; // 视线上，最大的时间
    /// <summary>
    /// Gates all per-frame work in SysUpdate; Play, Pause and TrackOver are the only code here that
    /// changes it.
    /// </summary>
    public bool mPlaying; // 是否正在播放中
    #endregion

    #region 数据结果
    /// <summary>
    /// Stored as TssSdtInt and read through explicit (int) casts; InitalJudge resets them at system
    /// entry.
    /// </summary>
    TssSdtInt mHP;
    TssSdtInt mCombo;
    TssSdtInt mMaxCombo;
    TssSdtInt mScore;
    /// <summary>
    /// Indexed by (int)ERhyHitResult; a single note adds one count when judged, while a long note
    /// adds one per judge tick, so a long note can add several.
    /// </summary>
    TssSdtInt[] mHitResultCnt = new TssSdtInt[5];
    /// <summary>
    /// When true, UpdateJudge takes synthetic input from GetAutoPlayInput instead of touches;
    /// SysEnter resets it to false.
    /// </summary>
    public bool mAutoPlay;
    ERhythmEvalType mEval;
    #endregion

    #region 关于视线上音符
    /// <summary>
    /// Notes whose BeginTime has entered the window, kept in stream order; UpdateVisualList appends
    /// at the back and removes from the front only once a note is judged and has ended before the
    /// window start.
    /// </summary>
    LinkedList<CRhyNoteBase> mVisialList = new LinkedList<CRhyNoteBase>(); // 视线上的元素
    /// <summary>
    /// Stream index of the last note appended to mVisialList, or -1 for none; UpdateVisualList
    /// resumes from it when the list is empty.
    /// </summary>
    int mVisialListIdx;
    #endregion

    #region Unity資源管理
    // 音符相关的Asset
    GameObject mLeftSinglePrefab;
    GameObject mRightSinglePrefab;
    GameObject mDoubleSinglePrefab;

    GameObject mLeftLongPrefab;
    GameObject mRightLongPrefab;
    GameObject mDoubleLongPrefab;

    GameObject mShowTimePrefab;
    GameObject mBoardPrefab;

    /// <summary>
    /// Every note object is parented here; UpdateNoteRootPos shifts its local x each frame so the
    /// whole chart scrolls past the judge line as one unit.
    /// </summary>
    GameObject mNoteObjRoot; // 音符Ctrl的根节点

    AudioSource mBGMSource;
    AudioClip mBGMClip;

    /// <summary>
    /// One slot per key-sound id; ids outside 0..127 are skipped when loading and ignored when
    /// playing, and slots whose clip failed to load stay null.
    /// </summary>
    AudioSource[] mKeySoundSource = new AudioSource[128]; // 每个AudioClip对应一个AudioSource
    #endregion

    // 打点板
    GameObject mBoardObj;
    /// <summary>
    /// Set by InitialBoard; CleanObjs and UpdateVisualTime use it, so the board must exist before
    /// either runs.
    /// </summary>
    CRhyBoardCtrl mBoardCtrl;
    
    // ==============================================================================
    // BPM
    float mCurBpm; // 当前BPM
    /// <summary>
    /// Reset to -1 by the CurTime setter and SysEnter, so after a seek UpdateBPM rescans the BPM
    /// list from the first entry.
    /// </summary>
    int mCurBpmIdx; // 当前BPM Idx, 当前时间大于bpm[idx]的时间使用bpm[idx]的值
    float mCurBpmStartTime; // 当前bpm指定的开始时间
    float mCurBpmScale; // 当前bpm指定的缩放值
    float mCurBpmAlpha; // 当前bpm指定的alpha值
    /// <summary>
    /// Beat index last accepted by UpdateBPM; it only moves forward once the time inside the new
    /// beat passes mJudgeEffStartTime.
    /// </summary>
    int mCurBeatCnt; // 记录当前是第几拍
    public float mJudgeEffStartTime; // 判定线colider 动画起始时间
    public float mJudgeEffSpeed; // 判定线colider 动画起始时间
    // ==============================================================================

    float mNoteSpeedScale = 3.0f;// 音符流速，越大越快

    /// <summary>
    /// Owned here: created in SysEnter and destroyed in SysLeave; NoteCamera exposes its Camera
    /// component.
    /// </summary>
    GameObject mNoteCamera;

    /// <summary>
    /// Per-hit score tables indexed by (int)ERhyHitResult, with the first and last entries worth 0;
    /// UpdateScoreAndCombo picks a table by the combo after the hit: up to 30 uses cHitScore, up to
    /// 60 cHitScore1, up to 100 cHitScore2, above that cHitScore3.
    /// </summary>
    public static readonly int[] cHitScore =   {       0,  430,    351,    177,    0   };
    public static readonly int[] cHitScore1 =  {       0,  451,    368,    189,    0   };
    public static readonly int[] cHitScore2 =  {       0,  473,    386,    195,    0   };
    public static readonly int[] cHitScore3 =  {       0,  495,    403,    204,    0   };
    /// <summary>
    /// Reaching exactly 30, 60 or 100 combo raises a ComboEffect event with stage 0, 1 or 2; a miss
    /// at 30 combo or more raises it with -1.
    /// </summary>
    public static readonly int[] cComboStage = {30, 60, 100};

    #region IDataEditSupportor
    /// <summary>
    /// Reloads the track and stream from the loader, then rebuilds everything; CleanObjs must run
    /// before _UpdateNoteObjs because new note objects are parented to the fresh root.
    /// </summary>
    public void OnNewData()
    {
        CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = loader.TrackInfo;
        mRhythmStream = loader.RhythmStream;

        CleanObjs();
        _UpdateNoteObjs();
        LoadSong(mTrackInfo.mSongName);
    }
    /// <summary>
    /// Requires mBoardCtrl, since the new root is parented under its judge transform; destroying
    /// the old root also destroys the note objects that are its children.
    /// </summary>
    void CleanObjs()
    {
        if (mRhythmStream != null)
        {
            mRhythmStream.CleanCtrls();
        }
        if (mNoteObjRoot != null)
        {
            Object.Destroy(mNoteObjRoot);
        }

        // A fresh root starts at local x 0 and z 5; UpdateNoteRootPos later sets x from the
        // current time and z to -1.
        mNoteObjRoot = new GameObject("_NoteObjRoot");
        mNoteObjRoot.transform.parent = mBoardCtrl.mJudge.transform;
        mNoteObjRoot.transform.localPosition = new Vector3(0.0f, 0.0f, 5.0f);
    }
    /// <summary>
    /// Unlike OnNewData, this keeps the root and, outside the Game config, refreshes the existing
    /// controllers in place rather than recreating them.
    /// </summary>
    public void OnChangeData()
    {
        _UpdateNoteObjs();
    }
    public void SaveData()
    {
    }
    #endregion

    /// <summary>
    /// Adds one AudioSource to this GameObject for each key-sound id the stream uses and loads its
    /// clip by the name CRhythmStream gives for that id.
    /// </summary>
    private void LoadKeySound()
    {
        for (int i = 0; i < mRhythmStream.mUsedKeySounds.Count; i++)
        {
            int key = mRhythmStream.mUsedKeySounds[i];
            // Ids that can't index mKeySoundSource are skipped, so PlayKeySound later ignores them
            // too.
            if (key < 0 || key >= mKeySoundSource.Length)
                continue;

            // When the clip isn't found the slot stays null and that key plays nothing.
            AudioClip audioClip = (AudioClip)Resources.Load(string.Format("MainGame/RhythmMode/KeySound/{0}", CRhythmStream.GetKeySoundName(key)));
            if (audioClip != null)
            {
                mKeySoundSource[key] = gameObject.AddComponent<AudioSource>();
                mKeySoundSource[key].clip = audioClip;
                mKeySoundSource[key].playOnAwake = false;
                mKeySoundSource[key].loop = false;
            }
        }
    }
    /// <summary>
    /// Unloads every clip that was loaded and destroys its AudioSource component.
    /// </summary>
    private void UnLoadKeySound()
    {
        for (int idx = 0; idx < mKeySoundSource.Length; idx++)
        {
            if (mKeySoundSource[idx] != null)
            {
                Resources.UnloadAsset(mKeySoundSource[idx].clip);
                mKeySoundSource[idx].clip = null;
                Destroy(mKeySoundSource[idx]);
            }
        }
    }
    #region 放击打声音
    /// <summary>
    /// Rewinding to 0 before Play makes a repeated key restart its clip instead of resuming it.
    /// </summary>
    public void PlayKeySound(int keyValue)
    {
        if (keyValue < 0 || keyValue >= mKeySoundSource.Length) return;

        if (mKeySoundSource[keyValue] != null)
        {
            // The first check rejects ids outside the array, and the second skips ids whose clip
            // never loaded.
            mKeySoundSource[keyValue].time = 0.0f;
            mKeySoundSource[keyValue].Play();
        }
    }
    /// <summary>
    /// Creates four one-shot sources at volume 0.7 for the default hit sounds used when a note has
    /// no key sounds; UnLoadNoteSound expects all four to exist.
    /// </summary>
    private void LoadNoteSound()
    {
        // 左击的声音
        mLeftSoundSource = gameObject.AddComponent<AudioSource>();
        mLeftSoundSource.playOnAwake = false;
        mLeftSoundSource.loop = false;
        AudioClip audioClip = (AudioClip)Resources.Load("MainGame/RhythmMode/NoteSound/leftnote");
        mLeftSoundSource.clip = audioClip;
        mLeftSoundSource.volume = 0.7f;
        // 右击的声音
        mRightSoundSource = gameObject.AddComponent<AudioSource>();
        mRightSoundSource.playOnAwake = false;
        mRightSoundSource.loop = false;
        audioClip = (AudioClip)Resources.Load("MainGame/RhythmMode/NoteSound/rightnote");
        mRightSoundSource.clip = audioClip;
        mRightSoundSource.volume = 0.7f;
        // 双击时候的声音
        mDoubleSoundSource = gameObject.AddComponent<AudioSource>();
        mDoubleSoundSource.playOnAwake = false;
        mDoubleSoundSource.loop = false;
        audioClip = (AudioClip)Resources.Load("MainGame/RhythmMode/NoteSound/doublenote");
        mDoubleSoundSource.clip = audioClip;
        mDoubleSoundSource.volume = 0.7f;
        // 长按的声音
        mLongSoundSource = gameObject.AddComponent<AudioSource>();
        mLongSoundSource.playOnAwake = false;
        mLongSoundSource.loop = false;
        audioClip = (AudioClip)Resources.Load("MainGame/RhythmMode/NoteSound/longnote");
        mLongSoundSource.clip = audioClip;
        mLongSoundSource.volume = 0.7f;
    }
    /// <summary>
    /// Unloads each clip before destroying its source, mirroring LoadNoteSound.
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
    /// Single notes pick the left or right source by key, and any other key (Double) plays the
    /// double sound; every Long call bumps mLongSoundReferCnt and must be paired with
    /// StopLongNoteSound.
    /// </summary>
    public void PlayNoteSound(ERhyNoteType noteType, ERhyKeyType keyType)
    {
        if (noteType == ERhyNoteType.Single)
        {
            if (keyType == ERhyKeyType.Left)
            {
                mLeftSoundSource.time = 0.0f;
                mLeftSoundSource.Play();
            }
            else if (keyType == ERhyKeyType.Right)
            {
                mRightSoundSource.time = 0.0f;
                mRightSoundSource.Play();
            }
            else
            {
                mDoubleSoundSource.time = 0.0f;
                mDoubleSoundSource.Play();
            }
        }
        else if (noteType == ERhyNoteType.Long)
        {
            // Rewinding restarts the shared hold sound even if another long note is already
            // holding it.
            mLongSoundSource.time = 0.0f;
            mLongSoundSource.Play();
            mLongSoundReferCnt++;
        }
    }
    /// <summary>
    /// The sound stops only when the last overlapping hold ends; for example, two holds started and
    /// one finished leaves the count at 1 and the sound playing.
    /// </summary>
    public void StopLongNoteSound()
    {
        mLongSoundReferCnt--;
        if (mLongSoundReferCnt == 0)
        {
            mLongSoundSource.Stop();
        }
    }
    #endregion

    #region ITimingable实现 & Time改变时刷新音符显示的逻辑（OnChangeTime）
    /// <summary>
    /// The time used for judging and for note controllers; song time plus the audio offset, except
    /// in the editor when loading from editor resources.
    /// </summary>
    public float CurNoteTime
    {
        get
        {
            // In the editor path no offset is added, so CurNoteTime equals mCurTime.
            if (Application.isEditor && CGameSystem.ResourceSys.IsLoadFromEditor)
            {
                return mCurTime;
            }
            else
            {
                return mCurTime + mStreamAudioNoteTimeAjust;
            }
        }
    }
    /// <summary>
    /// Seeking: the root is moved first because UpdateVisualTime reads its x; the window, the BGM
    /// position and every note's visibility are then derived again from the new time.
    /// </summary>
    public float CurTime
    {
        get { return mCurTime; }
        set 
        {
            mCurTime = value;
            // Forces UpdateBPM to rescan from the first BPM entry, because the new time may be
            // earlier than the current entry.
            mCurBpmIdx = -1;

            // 更新视线上的音符
            UpdateNoteRootPos();
            // In the rhythm editor the visible list is emptied, so the next UpdateVisualList
            // rebuilds it from stream index 0 at the new time.
            if (CGameRoot.ConfigType == EGameRootCfgType.EditorRhythm)
            {
                mVisialListIdx = -1;
                mVisialList.Clear();
            }
            UpdateVisualTime();
            
            // 根据CurTime 控制BGM的播放位置
            if (mBGMSource != null && mBGMClip != null)
            {
                // mCurTime can be negative before the song starts, and the clamp keeps the
                // AudioSource time at 0 or later.
                mBGMSource.time = Mathf.Max(0.0f, mCurTime);
                CGameSystem.Log(ELogLevel.Verbose, ELogTag.RhythmPlay, string.Format("mBGMSource.time = {0}", mCurTime));
            }

            // A seek can jump past notes, so visibility is refreshed over the whole stream here
            // rather than through mVisialList.
            UpdateNotes();
        }
    }
    /// <summary>
    /// Walks every note, not only the visible list; notes without a controller are skipped, and the
    /// rest are shown and moved to CurNoteTime when their span overlaps the window, and hidden
    /// otherwise.
    /// </summary>
    private void UpdateNotes()
    {
        for (int i = 0; i < mRhythmStream.mNotes.Count; ++i)
        {
            CRhyNoteBaseCtrl noteCtrl = mRhythmStream.mNotes[i].mCtrl;
            if (noteCtrl == null)
            {
                continue;
            }
            // A note is outside when it ends before the window starts or begins after it ends; for
            // a window of 10..14 s, a note spanning 9..11 s stays shown.
            if (noteCtrl.mNoteData.EndTime < mVisualTimeBegin || noteCtrl.mNoteData.BeginTime > mVisualTimeEnd)
            {
                noteCtrl.Hide();
            }
            else
            {
                noteCtrl.Show();
                noteCtrl.CurTime = CurNoteTime;
            }
        }
    }
    #endregion
    /// <summary>
    /// Converts two points relative to the judge line into note times; root x equals minus the
    /// current scroll distance, so subtracting it adds that distance and gives the absolute track x
    /// under each point.
    /// </summary>
    private void UpdateVisualTime()
    {
        float noteRootPosX = mNoteObjRoot.transform.localPosition.x;
        // The left bound uses half the screen width, taken with integer division, as the left
        // screen edge.
        mVisualTimeBegin = GetTimeFromX(-Screen.width / 2 - mBoardCtrl.JudgeX - noteRootPosX);
        // The right bound is 10 units past the board end, from cShowNoteDisFromBoardEnd.
        mVisualTimeEnd = GetTimeFromX(mBoardCtrl.BoardEndX - cShowNoteDisFromBoardEnd - mBoardCtrl.JudgeX - noteRootPosX);
    }

    #region Play & Pause & DoPlay & GetCurTimeProg
    /// <summary>
    /// Sets mPlaying and resumes the BGM from whatever position the CurTime setter last gave it; a
    /// BGM is only touched when both the source and the clip exist.
    /// </summary>
    public void Play(float curTime)
    {
        mPlaying = true;
        if (mBGMSource != null && mBGMClip != null)
        {
            CGameSystem.Log(ELogLevel.Verbose, ELogTag.RhythmPlay, "mBGMSource.Play()");
            mBGMSource.Play();
        }
    }
    /// <summary>
    /// Stops per-frame updates and pauses the BGM, keeping its position.
    /// </summary>
    public void Pause()
    {
        mPlaying = false;
        if (mBGMSource != null && mBGMClip != null)
        {
            CGameSystem.Log(ELogLevel.Verbose, ELogTag.RhythmPlay, "mBGMSource.Pause()");
            mBGMSource.Pause();
        }
    }
    /// <summary>
    /// Pushes this system's own time into CTimeMgr before telling it to play, so the time manager
    /// resumes from here.
    /// </summary>
    public void DoPlay()
    {
        CGameRoot.GetGameSystem<CTimeMgr>().CurTime = mCurTime;
        CGameRoot.GetGameSystem<CTimeMgr>().Play();
    }
    /// <summary>
    /// Song progress as a fraction of the track length; for example 60 s into a 120 s track gives
    /// 0.5.
    /// </summary>
    public float GetCurTimeProg()
    {
        return mCurTime / mTrackInfo.mLength;
    }
    #endregion

    /// <summary>
    /// Builds or refreshes one controller per note; Initial() is called on every note after its
    /// controller is set.
    /// </summary>
    private void _UpdateNoteObjs()
    {
        if (mRhythmStream == null)
            throw new System.Exception();

        // In the Game config every controller is destroyed and recreated; other configs create
        // missing ones and rebind existing ones to the current note data.
        if (CGameRoot.ConfigType == EGameRootCfgType.Game)
        {
            for (int i = 0; i < mRhythmStream.mNotes.Count; i++)
            {
                if (mRhythmStream.mNotes[i].mCtrl != null)
                    Destroy(mRhythmStream.mNotes[i].mCtrl.gameObject);

                mRhythmStream.mNotes[i].mCtrl = CreateNoteGameObj(mRhythmStream.mNotes[i], i);
                mRhythmStream.mNotes[i].Initial();
            }
        }
        else
        {
            for (int i = 0; i < mRhythmStream.mNotes.Count; i++)
            {
                if (mRhythmStream.mNotes[i].mCtrl == null)
                {
                    mRhythmStream.mNotes[i].mCtrl = CreateNoteGameObj(mRhythmStream.mNotes[i], i);
                }
                else
                {
                    mRhythmStream.mNotes[i].mCtrl.mNoteData = mRhythmStream.mNotes[i];
                    mRhythmStream.mNotes[i].mCtrl.UpdateObjByData();
                }
                mRhythmStream.mNotes[i].Initial();
            }
        }
    }

    /// <summary>
    /// The step order matters: root position, then the window (it reads root x), then the visible
    /// list (it uses the window end), then judging (it walks the list), then controller positions
    /// and the beat pulse.
    /// </summary>
    public override void SysUpdate()
    {
        if (mPlaying)
        {
            mCurTime += Time.deltaTime; // 没加速的情况下,一帧的时间
            // Ends half a second before the track length and is measured on mCurTime, not
            // CurNoteTime; with mLength 120 the track ends on the first frame past 119.5 s.
            if (mCurTime > mTrackInfo.mLength - 0.5) // 歌曲放完了
            {
                TrackOver();
                return;
            }

            UpdateNoteRootPos();
            UpdateVisualTime();
            UpdateVisualList();
            UpdateJudge();
            UpdateVisualNotes();
            UpdateBPM();
        }
    }

    /// <summary>
    /// Grades the run from the final score, stops updates and raises RhythmEnd.
    /// </summary>
    public void TrackOver()
    {
        CalcEval();
        mPlaying = false;

        // 触发音乐结束
        CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ETriggerEvent.RhythmEnd));
    }
    /// <summary>
    /// Moves every listed note controller to the current note time; the next node is taken before
    /// the current one is used.
    /// </summary>
    private void UpdateVisualNotes()
    {
        var node = mVisialList.First;
        while (node != null)
        {
            CRhyNoteBase note = node.Value;
            node = node.Next;
            CRhyNoteBaseCtrl noteCtrl = note.mCtrl;
            noteCtrl.CurTime = CurNoteTime;
        }
    }

    #region 输入判定逻辑
    /// <summary>
    /// Called once from SysEnter: clears combo, max combo, score and result counts, fills HP, and
    /// marks the visible list as starting before index 0.
    /// </summary>
    private void InitalJudge()
    {
        mVisialListIdx = -1;
        mCombo = 0;
        mMaxCombo = 0;
        mScore = 0;
        mHP = cMaxHP;

        for (int i = 0; i < mHitResultCnt.Length; i++)
        {
            mHitResultCnt[i] = 0;
        }
    }
    /// <summary>
    /// Grades the score as a fraction of the stream's total score, with each threshold strictly
    /// exceeded; 93,500 of 100,000 gives 0.935, which is above 0.93, so SS.
    /// </summary>
    private void CalcEval()
    {
        // 根据一定的逻辑计算Eval
        int totalScore = mRhythmStream.mTotolScore;
        // Casting the numerator to float makes this a float division; an int division would yield
        // 0 for any score below the total.
        float ret = (float)(int)mScore / totalScore;
        if (ret > 0.98f)
        {
            mEval = ERhythmEvalType.SSS;
        }
        else if (ret > 0.93f)
        {
            mEval = ERhythmEvalType.SS;
        }
        else if (ret > 0.9f)
        {
            mEval = ERhythmEvalType.S;
        }
        else if (ret > 0.8f)
        {
            mEval = ERhythmEvalType.A;
        }
        else if (ret > 0.7f)
        {
            mEval = ERhythmEvalType.B;
        }
        else if (ret > 0.2f)
        {
            mEval = ERhythmEvalType.C;
        }
        else
        {
            mEval = ERhythmEvalType.D;
        }
    }
    public int HP
    {
        get { return (int)mHP; }
    }
    /// <summary>
    /// Logs the old HP and the change before applying it, clamps the result to 0..cMaxHP, and
    /// raises RhythmResFaield on every call that leaves HP at 0, so each further miss at zero HP
    /// raises it again.
    /// </summary>
    private void AddLive(int delta)
    {
        CRhythmLog rhyLog = CGameRoot.GetGameSystem<CRhythmLog>();
        if (rhyLog != null)
            rhyLog.AddLive(mHP, delta);

        mHP = mHP + delta;
        mHP = Mathf.Max(0, Mathf.Min(cMaxHP, mHP));
        if (mHP == 0)
        {
            CGameSystem.EventMgr.TriggerEvent(new CGameEvent((int)ETriggerEvent.RhythmResFaield));
        }
    }
    /// <summary>
    /// Refills HP only; combo, score and result counts are kept.
    /// </summary>
    public void Relive()
    {
        mHP = cMaxHP;
    }

    public int MaxCombo
    {
        get { return (int)mMaxCombo; }
    }
    public int Score
    {
        get { return (int)mScore; }
    }
    /// <summary>
    /// Reads the count for one result, indexed by its enum value as in mHitResultCnt.
    /// </summary>
    public int GetHitResultCnt(ERhyHitResult result)
    {
        return (int)mHitResultCnt[(int)result];
    }
    public ERhythmEvalType Eval
    {
        get { return mEval; }
    }
    public int TotalJudge
    {
        get { return mRhythmStream.mJudgeCnt; }
    }
    public int TotalScore
    {
        get { return mRhythmStream.mTotolScore; }
    }

    /// <summary>
    /// Collects held flags and this-frame press flags, plays the matching board animation, then
    /// judges visible notes in list order; the press flags are passed by ref so a press used by an
    /// earlier note can't also count for a later one in the same frame.
    /// </summary>
    private void UpdateJudge()
    {
        // 获取按键
        bool input_leftThumb = false;
        bool input_rightThumb = false;
        bool input_leftDown = false;
        bool input_rightDown = false;

        // Autoplay and touch input fill the same four flags, so the judging below works the same
        // way for both.
        if (mAutoPlay)
        {
            GetAutoPlayInput(ref input_leftThumb, ref input_rightThumb, ref input_leftDown, ref input_rightDown);
        }
        else
        {
            GetPlayerInput(ref input_leftThumb, ref input_rightThumb, ref input_leftDown, ref input_rightDown);
        }
        mBoardCtrl.BtnDown(input_leftThumb, input_rightThumb);
        // Board animation index 2 is both sides, 0 is left and 1 is right; only fresh presses
        // animate, not holds.
        if (input_leftDown && input_rightDown)
        {
            mBoardCtrl.PlayBoardHitAni(2);
        }
        else if (input_leftDown)
        {
            mBoardCtrl.PlayBoardHitAni(0);
        }
        else if (input_rightDown)
        {
            mBoardCtrl.PlayBoardHitAni(1);
        }

        // 判定
        LinkedListNode<CRhyNoteBase> node = mVisialList.First;
        // Notes in any state are visited; the judge methods themselves ignore notes that are
        // already Hit or Miss, apart from the hold phase of long notes.
        while (node != null)
        {
            CRhyNoteBase note = node.Value;
            node = node.Next;
            if (note.NoteType == ERhyNoteType.Single)
            {
                UpdateJudgeSingle(note, ref input_leftDown, ref input_rightDown);
            }
            else if (note.NoteType == ERhyNoteType.Long)
            {
                UpdateJudgeLong(note, input_leftThumb, input_rightThumb, ref input_leftDown, ref input_rightDown);
            }
        }
    }

    /// <summary>
    /// Finds the first visible note that is unjudged and whose time has passed, presses its keys,
    /// and stops, so at most one note drives input per frame; a long note in LongStartHit only
    /// holds its keys.
    /// </summary>
    void GetAutoPlayInput(ref bool left, ref bool right, ref bool leftDown, ref bool rightDown)
    {
        LinkedListNode<CRhyNoteBase> node = mVisialList.First;
        while(node != null)
        {
            CRhyNoteBase note = node.Value;
            node = node.Next;

            if(note.NoteType == ERhyNoteType.Single)
            {
                // The note's time is checked against CurNoteTime, so the press lands within about
                // a frame after the note time, usually inside the Amazing window.
                if(note.mJudeState == ERhyNoteJudeState.None && note.Time < CurNoteTime)
                {
                    if (note.mKeyType == ERhyKeyType.Left)
                    {
                        leftDown = true;
                        left = true;
                    }
                    else if (note.mKeyType == ERhyKeyType.Right)
                    {
                        rightDown = true;
                        right = true;
                    }
                    else if (note.mKeyType == ERhyKeyType.Double)
                    {
                        leftDown = true;
                        rightDown = true;
                        left = true;
                        right = true;
                    }
                    break;
                }
            }
            else if (note.NoteType == ERhyNoteType.Long)
            {
                if (note.mJudeState == ERhyNoteJudeState.None && note.Time < CurNoteTime)
                {
                    if (note.mKeyType == ERhyKeyType.Left)
                    {
                        leftDown = true;
                        left = true;
                    }
                    else if (note.mKeyType == ERhyKeyType.Right)
                    {
                        rightDown = true;
                        right = true;
                    }
                    else if (note.mKeyType == ERhyKeyType.Double)
                    {
                        leftDown = true;
                        rightDown = true;
                        left = true;
                        right = true;
                    }
                    break;
                }
                else if (note.mJudeState == ERhyNoteJudeState.LongStartHit)
                {
                    // No press flags here: holding keeps the long note in its hold phase without
                    // using up a press that another note could take.
                    if (note.mKeyType == ERhyKeyType.Left)
                    {
                        left = true;
                    }
                    else if (note.mKeyType == ERhyKeyType.Right)
                    {
                        right = true;
                    }
                    else if (note.mKeyType == ERhyKeyType.Double)
                    {
                        left = true;
                        right = true;
                    }
                    break;
                }
            }
            
        }
    }

    /// <summary>
    /// Splits touches by screen half; Began, Moved and Stationary count as held, and only Began
    /// counts as a press this frame.
    /// </summary>
    private static void GetPlayerInput(ref bool left, ref bool right, ref bool leftDown, ref bool rightDown)
    {
        int touchCnt = TouchSimulator.TouchesLen;
        for (int i = 0; i < touchCnt; i++)
        {
            TouchPhase phase = TouchSimulator.Touches[i].phase;
            Vector3 pos = TouchSimulator.Touches[i].position;
            if (phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
            {
                // Screen.width / 2 is an integer division; on a 1080-wide screen a touch at x 540
                // counts as right.
                if (pos.x < Screen.width / 2)
                {
                    left = true;
                }
                else
                {
                    right = true;
                }
            }
            if (phase == TouchPhase.Began)
            {
                if (pos.x < Screen.width / 2)
                {
                    leftDown = true;
                }
                else
                {
                    rightDown = true;
                }
            } 
        }
    }

    /// <summary>
    /// Long notes have two phases: the start judged like a single note, then a hold phase in
    /// LongStartHit that credits judge ticks while the right keys stay held.
    /// </summary>
    private void UpdateJudgeLong(CRhyNoteBase note, bool left, bool right, ref bool leftDown, ref bool rightDown)
    {
        CRhyNoteLong longNote = (CRhyNoteLong)note;

        // Hold phase: for a Double long note both sides must be held.
        if (note.mJudeState == ERhyNoteJudeState.LongStartHit)
        {
            // 音符被接下去，判断是否继续判定
            bool curInput = false;
            if (note.mKeyType == ERhyKeyType.Double && left && right ||
                note.mKeyType == ERhyKeyType.Left && left ||
                note.mKeyType == ERhyKeyType.Right && right)
            {
                curInput = true;
            }

            if (curInput)
            {
                // Ticks reached so far, truncated; for BeginTime 10, EndTime 12 and mJudgeCnt 5,
                // at note time 11 this is 1 + 1 * 4 / 2 = 3, so ticks up to count 3 are credited.
                int hitCnt = (int)(1.0f + (CurNoteTime - note.BeginTime) * (longNote.mJudgeCnt - 1) / (note.EndTime - note.BeginTime));
                // The cap lets a frame that overshoots EndTime still finish the note with exactly
                // mJudgeCnt ticks.
                hitCnt = Mathf.Min(hitCnt, longNote.mJudgeCnt);

                // while cnt小于当前已击打的计数
                int oldCnt = longNote.mHitedCnt;
                // Credits each tick not yet counted, passing None so HiteResultLong reuses the
                // start result for it.
                for (int i = oldCnt; i < hitCnt; ++i)
                {
                    HiteResultLong(longNote, ERhyHitResult.None, 0.0f);
                }
                // hitCnt is capped at mJudgeCnt above, so the note reaches Hit even when a frame
                // passes the last tick.
                if (hitCnt == longNote.mJudgeCnt)
                {
                    // With all ticks counted the note is done: the loop effect stops, the end
                    // effect and board animation play and the hold sound reference is released.
                    longNote.mJudeState = ERhyNoteJudeState.Hit;

                    // 停止循环的击打特效
                    mBoardCtrl.StopHitEffLongLoop();
                    mBoardCtrl.PlayHitEffLongEnd(note.mCtrl.transform.position);
                    mBoardCtrl.PlayBoardHitAni((int)note.mKeyType);
                    StopLongNoteSound();
                }
            }
            else
            {
                // Letting go early only marks the note Miss and stops its effects; ticks already
                // credited stay counted, and no Miss result is scored here.
                note.mJudeState = ERhyNoteJudeState.Miss;

                // 停止循环的击打特效
                mBoardCtrl.StopHitEffLongLoop();
                StopLongNoteSound();
            }
        }
        else
        {
            // A positive offset means the press is early and a negative one late; the start phase
            // follows the same rules as UpdateJudgeSingle.
            float delta = note.Time - CurNoteTime;
            ERhyHitResult result = GetHitResult(delta);
            // Too early to judge: the note is left untouched and no press is used up.
            if (result == ERhyHitResult.None)
            {
                // 时间还未到，不能点击
                return;
            }
            // An unjudged note that has drifted past the late window is missed even without input;
            // otherwise the keys decide.
            if (note.mJudeState == ERhyNoteJudeState.None)
            {
                // 杯具了，直接miss了
                if (result == ERhyHitResult.Miss)
                {
                    note.mJudeState = ERhyNoteJudeState.Miss;
                    HiteResultLong(longNote, result, 0.0f);
                }
                else if (note.mKeyType == ERhyKeyType.Left && leftDown && !rightDown)
                {
                    // A Left note needs a left press without a right press in the same frame, so a
                    // two-sided tap doesn't start it.
                    leftDown = false; // 用掉输入
                    note.mJudeState = ERhyNoteJudeState.LongStartHit;
                    HiteResultLong(longNote, result, delta);
                }
                else if (note.mKeyType == ERhyKeyType.Right && rightDown && !leftDown)
                {
                    rightDown = false; // 用掉输入
                    note.mJudeState = ERhyNoteJudeState.LongStartHit;
                    HiteResultLong(longNote, result, delta);
                }
                else if (note.mKeyType == ERhyKeyType.Double)
                {
                    // Both sides in one frame start the hold; one side alone records HalfHit and
                    // the time, and waits for the other side within cDoubleJudge.
                    if (leftDown && rightDown)
                    {
                        leftDown = false; // 用掉输入
                        rightDown = false; // 用掉输入
                        note.mJudeState = ERhyNoteJudeState.LongStartHit;
                        HiteResultLong(longNote, result, delta);
                    }
                    else if (leftDown)
                    {
                        leftDown = false; // 用掉输入
                        note.mJudeState = ERhyNoteJudeState.HalfHitLeft;
                        note.mHalfHitTime = CurNoteTime;
                    }
                    else if (rightDown)
                    {
                        rightDown = false; // 用掉输入
                        note.mJudeState = ERhyNoteJudeState.HalfHitRight;
                        note.mHalfHitTime = CurNoteTime;
                    }
                }
            }
            else if (note.mJudeState == ERhyNoteJudeState.HalfHitLeft)
            {
                // Once a note is half-hit, running past the late window misses it and the second
                // press is never counted.
                if (result == ERhyHitResult.Miss)
                {
                    note.mJudeState = ERhyNoteJudeState.Miss;
                    HiteResultLong(longNote, result, 0.0f);
                }
                else if (leftDown && rightDown)
                {
                    // A fresh press on both sides completes the note regardless of how long ago
                    // the half hit was.
                    leftDown = false;
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.LongStartHit;
                    HiteResultLong(longNote, result, delta);
                }
                else if (rightDown && CurNoteTime - note.mHalfHitTime <= cDoubleJudge)
                {
                    // The lone second press must fall within 0.1 s of the first; a later one is
                    // left unused for other notes.
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.LongStartHit;
                    HiteResultLong(longNote, result, delta);
                }
            } // end if HalfHitLeft
            else if (note.mJudeState == ERhyNoteJudeState.HalfHitRight)
            {
                if (result == ERhyHitResult.Miss)
                {
                    note.mJudeState = ERhyNoteJudeState.Miss;
                    HiteResultLong(longNote, result, 0.0f);
                }
                else if (leftDown && rightDown)
                {
                    leftDown = false;
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.LongStartHit;
                    HiteResultLong(longNote, result, delta);
                }
                else if (leftDown && CurNoteTime - note.mHalfHitTime <= cDoubleJudge)
                {
                    leftDown = false;
                    note.mJudeState = ERhyNoteJudeState.LongStartHit;
                    HiteResultLong(longNote, result, delta);
                }
            }// end if HalfHitRight
        }
    }
    /// <summary>
    /// Same state machine as the start phase of a long note, but a completed press goes straight to
    /// Hit.
    /// </summary>
    private void UpdateJudgeSingle(CRhyNoteBase note, ref bool leftDown, ref bool rightDown)
    {
        // Judged on CurNoteTime, so mStreamAudioNoteTimeAjust shifts every hit window.
        float delta = note.Time - CurNoteTime;
        ERhyHitResult result = GetHitResult(delta);
        if (result == ERhyHitResult.None)
        {
            // 时间还未到，不能点击
        }
        else
        {
            // States other than None and the two HalfHit states (Hit, Miss) fall through with
            // nothing done.
            if (note.mJudeState == ERhyNoteJudeState.None)
            {
                // 杯具了，直接miss了
                if (result == ERhyHitResult.Miss)
                {
                    // Unlike the long note path, the Miss passes its real offset on to
                    // HiteResultSingle.
                    note.mJudeState = ERhyNoteJudeState.Miss;
                    HiteResultSingle(note, result, delta);
                }
                else if (note.mKeyType == ERhyKeyType.Left && leftDown && !rightDown)
                {
                    leftDown = false;
                    note.mJudeState = ERhyNoteJudeState.Hit;
                    HiteResultSingle(note, result, delta);
                }
                else if (note.mKeyType == ERhyKeyType.Right && rightDown && !leftDown)
                {
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.Hit;
                    HiteResultSingle(note, result, delta);
                }
                else if (note.mKeyType == ERhyKeyType.Double)
                {
                    if (leftDown && rightDown)
                    {
                        leftDown = false;
                        rightDown = false;
                        note.mJudeState = ERhyNoteJudeState.Hit;
                        HiteResultSingle(note, result, delta);
                    }
                    else if (leftDown)
                    {
                        leftDown = false;
                        note.mJudeState = ERhyNoteJudeState.HalfHitLeft;
                        note.mHalfHitTime = CurNoteTime;
                    }
                    else if (rightDown)
                    {
                        rightDown = false;
                        note.mJudeState = ERhyNoteJudeState.HalfHitRight;
                        note.mHalfHitTime = CurNoteTime;
                    }
                }
            }
            else if (note.mJudeState == ERhyNoteJudeState.HalfHitLeft)
            {
                if (result == ERhyHitResult.Miss)
                {
                    note.mJudeState = ERhyNoteJudeState.Miss;
                    HiteResultSingle(note, result, delta);
                }
                else if (leftDown && rightDown)
                {
                    leftDown = false;
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.Hit;
                    HiteResultSingle(note, result, delta);
                }
                else if (rightDown && CurNoteTime - note.mHalfHitTime <= cDoubleJudge)
                {
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.Hit;
                    HiteResultSingle(note, result, delta);
                }
            } // end if HalfHitLeft
            else if (note.mJudeState == ERhyNoteJudeState.HalfHitRight)
            {
                if (result == ERhyHitResult.Miss)
                {
                    note.mJudeState = ERhyNoteJudeState.Miss;
                    HiteResultSingle(note, result, delta);
                }
                else if (leftDown && rightDown)
                {
                    leftDown = false;
                    rightDown = false;
                    note.mJudeState = ERhyNoteJudeState.Hit;
                    HiteResultSingle(note, result, delta);
                }
                else if (leftDown && CurNoteTime - note.mHalfHitTime <= cDoubleJudge)
                {
                    leftDown = false;
                    note.mJudeState = ERhyNoteJudeState.Hit;
                    HiteResultSingle(note, result, delta);
                }
            }// end if HalfHitRight
        }
    }

    /// <summary>
    /// Lets CGamingAttrSys adjust the result first, then counts it, stores it as the note's only
    /// result and updates score and combo; only non-Miss results play effects, hide the note, play
    /// a sound and add log stats.
    /// </summary>
    private void HiteResultSingle(CRhyNoteBase note, ERhyHitResult hitResult, float deltaTime)
    {
        // hook了属性系统的配置以后，对判定结果进行修改
        CGamingAttrSys gamingAttr = CGameRoot.GetGameSystem<CGamingAttrSys>();
        if (gamingAttr != null)
        {
            gamingAttr.HiteResultModify(ref hitResult);
        }

        // The adjusted result, not the raw one, is what gets counted and stored.
        mHitResultCnt[(int)hitResult]++;
        note.mHitResult[0] = hitResult;
        UpdateScoreAndCombo(hitResult, note);

        // A missed note stays visible until UpdateVisualList hides and removes it once it is
        // behind the window.
        if (hitResult != ERhyHitResult.Miss)
        {
            // 播放击打特效
            mBoardCtrl.PlayHitEffBegin(note.mCtrl.transform.position, note.mKeyType);

            // 隐藏物体
            note.mCtrl.Hide();
            
            // 播放音效
            if (note.mKeySounds != null && note.mKeySounds.Length > 0)
                note.mCtrl.PlayFirstKeySound();
            else
                PlayNoteSound(note.NoteType, note.mKeyType);

            // 数据统计
            CRhythmLog rhyLog = CGameRoot.GetGameSystem<CRhythmLog>();
            if (rhyLog != null)
            {
                rhyLog.AddCountTime(deltaTime);
                rhyLog.AddShortCnt();
            }
        }
    }

    /// <summary>
    /// The first call (mHitedCnt 0) is the start judgment, Miss included, and may be adjusted by
    /// CGamingAttrSys; later calls are ticks that must pass None and copy the start result.
    /// </summary>
    private void HiteResultLong(CRhyNoteLong note, ERhyHitResult hitResult, float deltaTime)
    {
        if (note.mHitedCnt == 0)
        {
            // hook了属性系统的配置以后，对判定结果进行修改
            CGamingAttrSys gamingAttr = CGameRoot.GetGameSystem<CGamingAttrSys>();
            if (gamingAttr != null)
            {
                gamingAttr.HiteResultModify(ref hitResult);
            }

            note.mHitResult[note.mHitedCnt] = hitResult;
            if (hitResult != ERhyHitResult.Miss)
            {
                // 播放击打特效
                mBoardCtrl.PlayHitEffBegin(note.mCtrl.transform.position, note.mKeyType);
                // 播放循环的击打特效
                mBoardCtrl.PlayHitEffLongLoop(note.mCtrl.transform.position);
                // 播放音效
                if (note.mKeySounds != null && note.mKeySounds.Length > 0)
                    note.mCtrl.PlayFirstKeySound();
                else
                    PlayNoteSound(note.NoteType, note.mKeyType);

                // 数据统计
                CRhythmLog rhyLog = CGameRoot.GetGameSystem<CRhythmLog>();
                if (rhyLog != null)
                {
                    rhyLog.AddCountTime(deltaTime);
                    rhyLog.AddLongCnt();
                }
            }
        }
        else
        {
            // hit后 mHit 设置为none
            if (hitResult == ERhyHitResult.None)
            {
                // 会有谱面数据，所以这里统一以第一个为判定准值
                hitResult = note.mHitResult[0];
                // Each tick repeats the start result, so a Great start on a five-tick note counts
                // five Greats and adds five to the combo.
                note.mHitResult[note.mHitedCnt] = hitResult;
            }
            else
            {
                // Any later call with a result other than None throws.
                throw new System.Exception();
            }
        }
        // Counting happens after storing, so a Miss at the start still takes slot 0 and counts
        // once.
        note.mHitedCnt += 1;
        mHitResultCnt[(int)hitResult]++;

        // 生命值等的刷新
        UpdateScoreAndCombo(hitResult, note);
    }

    /// <summary>
    /// Shared by single and long notes: a Miss resets the combo and costs HP, any other result
    /// extends the combo and restores HP; the score then comes from the combo tier after the
    /// update.
    /// </summary>
    private void UpdateScoreAndCombo(ERhyHitResult hitResult, CRhyNoteBase note)
    {
        CRhythmLog rhyLog = CGameRoot.GetGameSystem<CRhythmLog>();
        // Carries the -1 stage argument of the combo-break ComboEffect event.
        int[] parm = new int[1];
        if (hitResult == ERhyHitResult.Miss)
        {
            // Breaking a combo of 50 or more also vibrates the device.
            if (mCombo >= 50)
            {
                Handheld.Vibrate();
            }
            // The break effect only fires once the first stage (30) was reached.
            if (mCombo >= cComboStage[0])
            {
                parm[0] = -1;
                CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ComboEffect, 0, false, 0, parm));
                mBoardCtrl.SetComboEff(-1);
            }

            if (rhyLog != null)
            {
                rhyLog.LoseCombo(mCombo);
            }
            
            mCombo = 0;
            mBoardCtrl.LoseCombo();
            mBoardCtrl.PlayMissEff();
            
            AddLive(cMissHP);
        }
        else
        {
            // The log receives the combo before the increment.
            if (rhyLog != null)
            {
                rhyLog.AddCombo(mCombo);
            }
            mCombo++;

            CGamingAttrSys gamingAttr = CGameRoot.GetGameSystem<CGamingAttrSys>();
            if (gamingAttr != null)
            {
                gamingAttr.AddCombo(mCombo);
            }

            mBoardCtrl.AddCombo(mCombo);
            AddLive(cHitHP);

            // 判断是否达到Combo阶段
            int stageIdx = -1;
            // Stages fire only on exact equality, so each stage fires once per combo run.
            if (cComboStage[0] == mCombo)
            {
                stageIdx = 0;
            }
            else if (cComboStage[1] == mCombo)
            {
                stageIdx = 1;
            }
            else if (cComboStage[2] == mCombo)
            {
                stageIdx = 2;
            }
            if (stageIdx >= 0)
            {
                CGameSystem.EventMgr.TriggerEvent(new CTriggerEvent(ETriggerEvent.ComboEffect, 0, false, 0, new int[] { stageIdx }));
                mBoardCtrl.SetComboEff(stageIdx);
            }
        }
        // Max combo is updated after both branches, so a miss never lowers it.
        mMaxCombo = Mathf.Max(mCombo, mMaxCombo);

        // After a miss the combo is 0, so the first table is read; a hit that brings the combo to
        // 31 reads cHitScore1, while exactly 30 still reads cHitScore.
        int score = 0;
        if (mCombo <= cComboStage[0])
        {
            score = cHitScore[(int)hitResult];
        }
        else if (mCombo <= cComboStage[1])
        {
            score = cHitScore1[(int)hitResult];
        }
        else if(mCombo <= cComboStage[2])
        {
            score = cHitScore2[(int)hitResult];
        }
        else
        {
            score = cHitScore3[(int)hitResult];
        }
        if (rhyLog != null)
        {
            rhyLog.AddScore(mScore, score);
        }
        mScore = mScore + score;

        // The flag passed to ShowEvalEffect is set for long notes and for any Double note, single
        // ones included.
        bool isLong = false; // 如果是长按音符 或 同时击打音符，则增加目标值
        if (note.NoteType == ERhyNoteType.Long || note.mKeyType == ERhyKeyType.Double)
        {
            isLong = true;
        }

        mBoardCtrl.ShowEvalEffect(hitResult, isLong);
    }

    /// <summary>
    /// Boundaries are inclusive: offset 0.05 gives Prefect, -0.15 (late) gives Great, 0.25 (early)
    /// gives None, and -0.25 gives Miss.
    /// </summary>
    private ERhyHitResult GetHitResult(float delta)
    {
        float deltaAbs = Mathf.Abs(delta);
        if (deltaAbs <= cJudgeAmazing)
        {
            return ERhyHitResult.Amazing;
        }
        else if (deltaAbs <= cJudgePerfect)
        {
            return ERhyHitResult.Prefect;
        }
        else if (deltaAbs <= cJudgeGreat)
        {
            return ERhyHitResult.Great;
        }
        else if (delta < -cJudgeGreat)
        {
            // Only lateness produces Miss; an early press beyond the window returns None and is
            // ignored by both judge methods.
            return ERhyHitResult.Miss;
        }
        return ERhyHitResult.None;
    }

    /// <summary>
    /// Overwrites the result fields with fixed values; combo, the visible list and the stored note
    /// results stay as they are.
    /// </summary>
    public void SetFakeResult()
    {
        mHP = 8001;
        mScore = 123456;
        mMaxCombo = 641;
        mHitResultCnt[(int)ERhyHitResult.Prefect] = 99;
        mHitResultCnt[(int)ERhyHitResult.Great] = 11;
        mHitResultCnt[(int)ERhyHitResult.Amazing] = 19;
        mHitResultCnt[(int)ERhyHitResult.Miss] = 9;
        mEval = ERhythmEvalType.SSS;
    }
    #endregion

    #region ITimingable实现 & Time改变时刷新音符显示的逻辑（OnChangeTime）
    /// <summary>
    /// Appends stream notes that have entered the window, then pops judged notes from the front
    /// once they end before the window start.
    /// </summary>
    private void UpdateVisualList()
    {
        // When the list has notes, the next index comes from the last note's mIdx, so mIdx has to
        // equal its position in mNotes.
        int idx = mVisialListIdx;
        if (mVisialList.Count > 0)
        {
            idx = mVisialList.Last.Value.mIdx;
        }
        idx++;

        // Stops at the first note beyond the window end, relying on mNotes being ordered by
        // BeginTime.
        for (int cnt = mRhythmStream.mNotes.Count; idx < cnt && mRhythmStream.mNotes[idx].BeginTime <= mVisualTimeEnd; ++idx)
        {
            // 显示音符，并添加到列表里
            mRhythmStream.mNotes[idx].mCtrl.Show();
            mRhythmStream.mNotes[idx].mCtrl.CurTime = CurNoteTime;

            mVisialList.AddLast(mRhythmStream.mNotes[idx]);
        }
        // Keeps the last appended index so an empty list can resume after it.
        mVisialListIdx = idx - 1;

        var node = mVisialList.First;
        // Trimming stops at the first note that is still visible or unjudged, so an unjudged early
        // note keeps the notes behind it in the list.
        while (node != null && node.Value.EndTime < mVisualTimeBegin && (node.Value.mJudeState == ERhyNoteJudeState.Hit || node.Value.mJudeState == ERhyNoteJudeState.Miss))
        {
            mVisialList.First.Value.mCtrl.Hide();
            mVisialList.RemoveFirst();
            node = mVisialList.First;
        }
    }
    #endregion


    /// <summary>
    /// Instantiates the prefab for the note's type and key under the note root, names it, and binds
    /// the controller to the note data; a note that is neither Single nor Long gets null.
    /// </summary>
    private CRhyNoteBaseCtrl CreateNoteGameObj(CRhyNoteBase note, int idx)
    {
        CRhyNoteBaseCtrl ret = null;
        if (note.NoteType == ERhyNoteType.Single)
        {
            CRhyNoteSingle singleNote = (CRhyNoteSingle)note;

            GameObject obj;
            if (singleNote.mKeyType == ERhyKeyType.Double)
            {
                obj = (GameObject)Instantiate(mDoubleSinglePrefab);
            }
            else if (singleNote.mKeyType == ERhyKeyType.Left)
            {
                obj = (GameObject)Instantiate(mLeftSinglePrefab);
            }
            else if (singleNote.mKeyType == ERhyKeyType.Right)
            {
                obj = (GameObject)Instantiate(mRightSinglePrefab);
            }
            else
            {
                // Key types other than Double, Left and Right throw, and the same holds for long
                // notes.
                throw new System.Exception();
            }
            obj.transform.parent = mNoteObjRoot.transform;
            obj.name = GetNoteObjName(note.NoteType, idx);

            ret = obj.GetComponent<CRhyNoteSingleCtrl>();
            ret.mNoteData = singleNote;
            ret.UpdateObjByData();
        }
        else if (note.NoteType == ERhyNoteType.Long)
        {
            CRhyNoteLong longNote = (CRhyNoteLong)note;

            GameObject obj;
            if (longNote.mKeyType == ERhyKeyType.Double)
            {
                obj = (GameObject)Instantiate(mDoubleLongPrefab);
            }
            else if (longNote.mKeyType == ERhyKeyType.Left)
            {
                obj = (GameObject)Instantiate(mLeftLongPrefab);
            }
            else if (longNote.mKeyType == ERhyKeyType.Right)
            {
                obj = (GameObject)Instantiate(mRightLongPrefab);
            }
            else
            {
                throw new System.Exception();
            }
            obj.transform.parent = mNoteObjRoot.transform;
            obj.name = GetNoteObjName(note.NoteType, idx);

            ret = obj.GetComponent<CRhyNoteLongCtrl>();
            ret.mNoteData = longNote;
            ret.UpdateObjByData();
        }
        return ret;
    }

    /// <summary>
    /// The enum is formatted by name; index 12 of a Long note gives "12_Long".
    /// </summary>
    public static string GetNoteObjName(ERhyNoteType noteType, int idx)
    {
        return string.Format("{0}_{1}", idx, noteType);
    }

    #region 歌曲声音相关
    /// <summary>
    /// 设置播放的音乐
    /// </summary>
    public void LoadSong(string songName)
    {
        // An empty song name returns at once, leaving the previous clip and the long-sound count
        // untouched.
        if (string.IsNullOrEmpty(songName))
        {
            return;
        }
        // The BGM source is created once and reused across reloads.
        if (mBGMSource == null)
        {
            mBGMSource = gameObject.AddComponent<AudioSource>();
        }
        mBGMSource.playOnAwake = false;
        mBGMSource.volume = 0.8f;

        CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        // The clip comes from the loader; songName only decides whether loading happens at all.
        mBGMClip = loader.BGM;
        mBGMSource.clip = mBGMClip;

        // Each newly loaded song starts with no hold sounds referenced.
        mLongSoundReferCnt = 0;
    }
    #endregion

    public void ShowBoard()
    {
        mBoardCtrl.DoShow();
    }
    public void HideBoard()
    {
        mBoardCtrl.DoHide();
    }

    public float BoardBeginX
    {
        get { return mBoardCtrl.BoardBeginX; }
    }

    /// <summary>
    /// Must run before CleanObjs, which parents the note root under this board's judge transform.
    /// </summary>
    private void InitialBoard()
    {
        mBoardObj = (GameObject)Instantiate(mBoardPrefab);
        mBoardCtrl = mBoardObj.GetComponent<CRhyBoardCtrl>();
        mBoardCtrl.Initial();
    }

    #region 根据Time计算位置的相关函数

    /// <summary>
    /// Applies the same speed and scale factors as UpdateNoteRootPos, so note positions and root
    /// scrolling stay in the same units.
    /// </summary>
    public float GetNotePosX(CRhyNoteBase noteData)
    {
        return noteData.mPosX * mNoteSpeedScale * CRhyBoardCtrl.AjustScale;
    }

    /// <summary>
    /// Sets root x to minus the scaled track position of the current note time, so a note whose x
    /// matches that time sits on the judge line; y is kept and z is forced to -1.
    /// </summary>
    private void UpdateNoteRootPos()
    {
        mNoteObjRoot.transform.localPosition = new Vector3(-mTrackInfo.GetPosXFromTime(CurNoteTime) * mNoteSpeedScale * CRhyBoardCtrl.AjustScale, mNoteObjRoot.transform.localPosition.y, -1);
    }

    /// <summary>
    /// GetXFromTime and GetTimeFromX are inverses, dividing by the same two factors they multiply
    /// by.
    /// </summary>
    public float GetXFromTime(float time)
    {
        return mTrackInfo.GetPosXFromTime(time) * mNoteSpeedScale * CRhyBoardCtrl.AjustScale;
    }
    public float GetTimeFromX(float x)
    {
        return mTrackInfo.GetTimeFromX(x / mNoteSpeedScale / CRhyBoardCtrl.AjustScale);
    }
    #endregion

    public float GetJudgePos()
    {
        return mBoardCtrl.JudgeX;
    }

    /// <summary>
    /// Starts from the track's base BPM and start delay, switches to the latest BPM entry whose
    /// time has been reached, and derives the position inside the current beat for the judge-arrow
    /// pulse.
    /// </summary>
    private void UpdateBPM()
    {
        mCurBpm = mTrackInfo.mBPM;
        mCurBpmStartTime = mTrackInfo.mStartDelay;

        List<CBPMData> bpms = mTrackInfo.mBPMList;
        // Advances past every BPM entry already reached. The base BPM and start delay apply until
        // the first entry's time.
        if (mCurBpmIdx + 1 >= 0)
        {
            // Advances over every entry already reached; mCurBpmIdx is reset to -1 on seek, so a
            // backward seek rescans from the start.
            while (mCurBpmIdx + 1 < bpms.Count && mCurTime >= bpms[mCurBpmIdx + 1].Time)
            {
                mCurBpmIdx++;
            }
            if (mCurBpmIdx >= 0)
            {
                mCurBpm = bpms[mCurBpmIdx].mBPM;
                mCurBpmStartTime = bpms[mCurBpmIdx].Time;
            }
        }

        // 求周期，（秒/拍）
        float period = 60.0f / mCurBpm;
        // Seconds per beat is 60 / BPM, so 120 BPM gives 0.5 s; deltaTime is the time since the
        // active BPM segment began.
        float deltaTime = mCurTime - mCurBpmStartTime;
        // The int cast truncates toward zero, so before the segment starts deltaTime is negative,
        // beatCnt is 0 and tmpTime stays negative.
        int beatCnt = (int)(deltaTime / period);
        /*
         * 判定线的scale 先缩小，再放大
         * 透明度
         *
         */
        // 最大曲线
        float period1_8 = period / 8.0f;
        // Time within the current beat; at 120 BPM, 1.03 s into the segment gives beat 2 and
        // tmpTime 0.03.
        float tmpTime = deltaTime - beatCnt * period;
        // Scale falls from 1.2 to 1.0 over the first eighth of the beat and rises back over the
        // last eighth; at 120 BPM the eighth is 0.0625 s, so tmpTime 0.03125 gives 1.1.
        if (tmpTime < period1_8)
        {
            mCurBpmScale = (1.0f - 1.2f) * (tmpTime) / period1_8 + 1.2f;
        }
        else if (period - tmpTime < period1_8)
        {
            mCurBpmScale = (1.0f - 1.2f) * (period - tmpTime) / period1_8 + 1.2f;
        }
        else
        {
            mCurBpmScale = 1.0f;
        }

        // tagAlpha曲线
        float period1_5 = period / 5.0f;
        // Alpha fades from 1 to 0 over the first fifth of the beat and back to 1 over the last
        // fifth, and stays 0 in between.
        if (tmpTime < period1_5)
        {
            mCurBpmAlpha = 1.0f - (tmpTime) / period1_5;
        }
        else if (period - tmpTime < period1_5)
        {
            mCurBpmAlpha = 1.0f - (period - tmpTime) / period1_5;
        }
        else
        {
            mCurBpmAlpha = 0.0f;
        }

        // 记录当前是第几拍
        if (mCurBeatCnt != beatCnt)
        {
            // A new beat is accepted only after mJudgeEffStartTime seconds into it.
            if (tmpTime > mJudgeEffStartTime)
            {
                mCurBeatCnt = beatCnt;
            }
        }

        // Only the alpha curve is passed to the board here.
        mBoardCtrl.SetJudgeArrowAlpha(mCurBpmAlpha);
    }

    /// <summary>
    /// Uses the legacy GameObject.camera accessor, so it needs the Camera component that
    /// CreateNoteCamera adds.
    /// </summary>
    public Camera NoteCamera
    {
        get { return mNoteCamera.camera; }
    }
    /// <summary>
    /// An orthographic camera that renders only layer 9 (cullingMask 1 &lt;&lt; 9), 640 units tall
    /// at size 320, and clears only depth, so it draws over cameras with lower depth.
    /// </summary>
    private void CreateNoteCamera()
    {
        mNoteCamera = new GameObject("_NoteCamera");
        mNoteCamera.transform.position = new Vector3(0.0f, 0.0f , -100);
        Camera cameraComp = mNoteCamera.AddComponent<Camera>();
        cameraComp.cullingMask = 1 << 9;
        cameraComp.orthographic = true;
        cameraComp.orthographicSize = 320;
        // Depth 10 puts this camera after one at depth 9.
        cameraComp.depth = 10; // gui在9
        cameraComp.clearFlags = CameraClearFlags.Depth;
        cameraComp.useOcclusionCulling = false;
        cameraComp.farClipPlane = 1000;
        cameraComp.nearClipPlane = 0.3f;
    }

    private void DeleteNoteCamera()
    {
        GameObject.Destroy(mNoteCamera);
        // GuiCamera 如果要显示 Note 之类的，只要把他的 layer 设置为 notelayer 即可
    }

    /// <summary>
    /// Order matters: the prefabs and the board come before CleanObjs and the note objects, and the
    /// stream is initialised after its controllers exist; timing registration, judge reset and
    /// sound loading follow.
    /// </summary>
    public override bool  SysEnter()
    {
        // 初始化预设
        mLeftSinglePrefab = (GameObject)Resources.Load(cLeftSinglePrefabPath);
        mRightSinglePrefab = (GameObject)Resources.Load(cRightSinglePrefabPath);
        mDoubleSinglePrefab = (GameObject)Resources.Load(cDoubleSinglePrefabPath);
        mLeftLongPrefab = (GameObject)Resources.Load(cLeftLongPrefabPath);
        mRightLongPrefab = (GameObject)Resources.Load(cRightLongPrefabPath);
        mDoubleLongPrefab = (GameObject)Resources.Load(cDoubleLongPrefabPath);
        mShowTimePrefab = (GameObject)Resources.Load(cShowTimePrefabPath);
        mBoardPrefab = (GameObject)Resources.Load(cBoardPrefabPath);

        // The camera is created per entry and destroyed in SysLeave.
        CreateNoteCamera();// 为了解决 SafeDestory 的问题，把 NoteCamera 拿到这里来
        InitialBoard();

        // Reads the same loader fields that OnNewData reads, so entry and reload build notes the
        // same way.
        CTrackDataLoader loader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        mTrackInfo = loader.TrackInfo;
        mRhythmStream = loader.RhythmStream;
        CleanObjs();
        _UpdateNoteObjs();
        // Called after every note already has a controller.
        mRhythmStream.Initial();

        // 注册监听第一次初始化的数据
        loader.mRhythmStreamListener.Add(this);

        CTimeMgr tm = CGameRoot.GetGameSystem<CTimeMgr>();
        // The time manager is registered, paused and rewound to 0 before the judge state is reset.
        tm.RegisterTimingable(this);
        tm.Pause();
        tm.CurTime = 0.0f;
        InitalJudge();

        LoadSong(mTrackInfo.mSongName);
        LoadNoteSound();
        LoadKeySound();

        mAutoPlay = false;
        // Makes the first UpdateBPM scan from the start of the BPM list.
        mCurBpmIdx = -1;

        // Only the AudioTest config starts playing on entry; the others wait for an explicit play.
        if (CGameRoot.ConfigType == EGameRootCfgType.AudioTest)
        {
            tm.Play();
        }

        return false;
    }

    /// <summary>
    /// Undoes SysEnter: it unregisters from the loader and time manager, destroys the camera, the
    /// sound sources and the board, and drops the prefab references.
    /// </summary>
    public override void SysLeave()
    {
        CGameRoot.GetGameSystem<CTrackDataLoader>().mRhythmStreamListener.Remove(this);
        DeleteNoteCamera();
        UnLoadNoteSound();
        UnLoadKeySound();

        Destroy(mBoardObj);
        mBoardObj = null;
        mBoardCtrl = null;

        mLeftSinglePrefab = null;
        mRightSinglePrefab = null;
        mDoubleSinglePrefab = null;

        mLeftLongPrefab = null;
        mRightLongPrefab = null;
        mDoubleLongPrefab = null;

        mShowTimePrefab = null;
        mBoardPrefab = null;

        CTimeMgr tm = CGameRoot.GetGameSystem<CTimeMgr>();
        if (tm != null)
            tm.UnRegisterTimingable(this);

        // The BGM source stays on the GameObject with its clip cleared, so LoadSong reuses it next
        // time.
        if (mBGMSource != null)
            mBGMSource.clip = null;

        // Clearing the list and index makes the next UpdateVisualList start again from note 0.
        mVisialList.Clear();
        mVisialListIdx = -1;
    }

    // 获得每个音符对应的谱面数据，并且计入score系统
    public int GetSubmitNoteData(byte[] noteData)
    {
        // Writes each note in stream order as 2 bits holding 4 minus its first result's enum
        // value; long notes with a non-Miss start and more than one tick also write their hit
        // count.
        CBitWriter wr = new CBitWriter(noteData);
        foreach (CRhyNoteBase note in mRhythmStream.mNotes)
        {
            if (note is CRhyNoteSingle)
            {
                // Single notes store only their first result slot.
                byte ret = (byte)(4 - (byte)note.mHitResult[0]);

                wr.WriteBits(ret, 2);
            }
            else if (note is CRhyNoteLong)
            {
                CRhyNoteLong longNote = note as CRhyNoteLong;
                byte ret = (byte)(4 - (byte)note.mHitResult[0]);
                wr.WriteBits(ret, 2);

                // A missed or one-tick long note writes only its 2-bit result.
                if (note.mHitResult[0] != ERhyHitResult.Miss && longNote.mJudgeCnt > 1)
                {
                    byte cnt = (byte)longNote.mHitedCnt;
                    // The width grows with mJudgeCnt so it always holds any count up to mJudgeCnt:
                    // under 8 ticks uses 3 bits, so mJudgeCnt 10 uses 4 bits; 128 or more throws.
                    if (longNote.mJudgeCnt < 8)
                    {
                        wr.WriteBits(cnt, 3);
                    }
                    else if (longNote.mJudgeCnt < 16)
                    {
                        wr.WriteBits(cnt, 4);
                    }
                    else if (longNote.mJudgeCnt < 32)
                    {
                        wr.WriteBits(cnt, 5);
                    }
                    else if (longNote.mJudgeCnt < 64)
                    {
                        wr.WriteBits(cnt, 6);
                    }
                    else if (longNote.mJudgeCnt < 128)
                    {
                        wr.WriteBits(cnt, 7);
                    }
                    else
                    {
                        throw new System.Exception();
                    }
                }
            }
        }
        // Closes the writer before reading its length, which is the value returned.
        wr.WriteEnd();

        return wr.Length;
    }
}
