using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Loads the data of the song to play (set by SetSong) through the resource system and keeps it
/// for the game systems: the track info; note/camera/animation streams with the BGM for rhythm and
/// PaPa songs; MIDI, lyrics, the beat track and the AAC BGM for singing (MIDI and lyrics only when
/// PlaybackFlag is set, the recording being played instead). The load starts in SysEnter, or in
/// the next SysUpdate after SetSong while enabled; listeners get OnNewData when data comes in.
/// The learn states, which nothing gives a song, enter it again to load their lesson's song before
/// the lesson's systems.
/// </summary>
public class CTrackDataLoader : CGameSystem
{
    public const uint cRhythmLearnSongId = 100002;
    public const uint cSoundLearnSongId = 1;

    public List<IDataEditSupportor> mTrankInfoListener = new List<IDataEditSupportor>();
    public List<IDataEditSupportor> mRhythmStreamListener = new List<IDataEditSupportor>();
    public List<IDataEditSupportor> mPaPaStreamListener = new List<IDataEditSupportor>();
    public List<IDataEditSupportor> mCameraStreamListener = new List<IDataEditSupportor>();

    public SongRank.PlayerData GuiderSongInfo;
    /// <summary>
    /// Set by CLoadingSys before the sound loading state: true for playing back a recording.
    /// </summary>
    public bool PlaybackFlag;

    private Song mSong;
    private bool mLoadPending;
    private bool mLoadDone;
    private CLoadReqList mLoadReqList;

    private CTrackInfo mTrackInfo;
    private CRhythmStream mRhythmStream;
    private CPaPaStream mPaPaStream;
    private CCameraStream mCameraStream;
    private CAnimationStream mAnimationStream;
    private AudioClip mBGM;
    private byte[] mMidiData;
    private byte[] mLyricData;
    private byte[] mAACData;

    public Song Song { get { return mSong; } }
    public bool LoadDone { get { return mLoadDone; } }
    public CTrackInfo TrackInfo { get { return mTrackInfo; } }
    public CRhythmStream RhythmStream { get { return mRhythmStream; } }
    public CPaPaStream PaPaStream { get { return mPaPaStream; } }
    public CCameraStream CameraStream { get { return mCameraStream; } }
    public CAnimationStream AnimationStream { get { return mAnimationStream; } }
    public AudioClip BGM { get { return mBGM; } }
    public byte[] MidiData { get { return mMidiData; } }
    public byte[] LyricData { get { return mLyricData; } }
    public byte[] AACData { get { return mAACData; } }

    /// <summary>
    /// Song paths of the BGM and beat mp3, for CResourceSys.GetCacheRealPath(SongAudio, …).
    /// </summary>
    public string BGMPath { get { return CResPathMgr.GetBGMFilePath(mSong.songNamePinyin); } }
    public string BGMBeatPath { get { return CResPathMgr.GetBGMBeatFilePath(mSong.songNamePinyin); } }

    /// <summary>
    /// Selects the song from the song table; its data is loaded anew.
    /// </summary>
    public void SetSong(uint songId)
    {
        mSong = Song.GetSong(songId);
        mLoadDone = false;
        mLoadReqList = null;
        mLoadPending = true;
    }

    public override bool SysEnter()
    {
        if (EnableInState != EStateType.RhythmLearn && EnableInState != EStateType.SoundGamingLearn)
        {
            return false;
        }
        PlaybackFlag = false;
        SetSong(EnableInState == EStateType.RhythmLearn ? cRhythmLearnSongId : cSoundLearnSongId);
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        StartLoad();
        while (!mLoadDone && mLoadReqList != null && !mLoadReqList.mHaveError)
        {
            yield return null;
        }
    }

    public override void SysUpdate()
    {
        if (mLoadPending)
        {
            StartLoad();
        }
    }

    /// <summary>
    /// 0 to 1, the mean progress of the song's requests.
    /// </summary>
    public float GetLoadProgress()
    {
        if (mLoadDone)
        {
            return 1.0f;
        }
        if (mLoadReqList == null || mLoadReqList.mList.Count == 0)
        {
            return 0.0f;
        }
        float progress = 0.0f;
        for (int i = 0; i < mLoadReqList.mList.Count; ++i)
        {
            progress += mLoadReqList.mList[i].mProgress;
        }
        return progress / mLoadReqList.mList.Count;
    }

    /// <summary>
    /// True when every file a play of the song needs is in the local cache.
    /// </summary>
    public bool IsSongInCache(ushort songId)
    {
        Song song = Song.GetSong(songId);
        if (song == null)
        {
            return false;
        }
        return ResourceSys.IsAllInCache(CreateLoadReqList(song, false));
    }

    void StartLoad()
    {
        mLoadPending = false;
        if (mSong == null)
        {
            Log(ELogLevel.Error, ELogTag.TrackDataLoader, "StartLoad: no song");
            return;
        }

        Log(ELogLevel.Verbose, ELogTag.TrackDataLoader, "StartLoad: " + mSong.id);
        mLoadReqList = CreateLoadReqList(mSong, PlaybackFlag);
        mLoadReqList.mCallback = OnLoadDone;
        ResourceSys.AddLoadRequestList(mLoadReqList);
    }

    /// <summary>
    /// The requests of one song, in the order OnLoadDone reads them back.
    /// </summary>
    CLoadReqList CreateLoadReqList(Song song, bool playback)
    {
        CLoadReqList loadReqList = new CLoadReqList("TrackData");
        string name = song.songNamePinyin;
        ESongType songType = song.songType;

        loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetTrackInfoFilePath(name)));
        if (songType == ESongType.Rhythm || songType == ESongType.PaPa)
        {
            loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetCameraStreamFilePath(name)));
            if (songType == ESongType.Rhythm)
            {
                loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetRhythmFilePath(name, song.diff)));
            }
            else
            {
                loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetPaPaFilePath(name, song.diff)));
            }
            loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongAudio, CResPathMgr.GetBGMFilePath(name)));
            loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetAnimationStreamFilePath(name)));
        }
        else
        {
            loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetMidiFilePath(name)));
            loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongText, CResPathMgr.GetLyricFilePath(name)));
            if (!playback)
            {
                loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongAudio, CResPathMgr.GetBGMBeatFilePath(name)));
                loadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.SongAudioAAC, CResPathMgr.GetAACBGMFilePath(name)));
            }
        }
        return loadReqList;
    }

    /// <summary>
    /// Ignores a list replaced by a later SetSong. On error nothing is replaced and LoadDone stays
    /// false.
    /// </summary>
    void OnLoadDone(CLoadReqList loadReqList)
    {
        if (loadReqList != mLoadReqList)
        {
            return;
        }
        if (loadReqList.mHaveError)
        {
            Log(ELogLevel.Error, ELogTag.TrackDataLoader, "Load track data error: " + mSong.id);
            return;
        }

        List<CLoadReq> reqs = loadReqList.mList;
        ESongType songType = mSong.songType;
        mTrackInfo = CTrackInfo.Deserialize(new MemoryStream((byte[])reqs[0].mObject));
        if (songType == ESongType.Rhythm || songType == ESongType.PaPa)
        {
            mCameraStream = Deserialize<CCameraStream>((byte[])reqs[1].mObject);
            if (songType == ESongType.Rhythm)
            {
                mRhythmStream = Deserialize<CRhythmStream>((byte[])reqs[2].mObject);
            }
            else
            {
                mPaPaStream = Deserialize<CPaPaStream>((byte[])reqs[2].mObject);
            }
            mBGM = reqs[3].mObject as AudioClip;
            mAnimationStream = Deserialize<CAnimationStream>((byte[])reqs[4].mObject);
        }
        else
        {
            mMidiData = (byte[])reqs[1].mObject;
            mLyricData = (byte[])reqs[2].mObject;
            if (reqs.Count > 3)
            {
                // AAC from the cache is not turned into an object; its bytes are in the cache file.
                mAACData = reqs[4].mObject as byte[];
                if (mAACData == null)
                {
                    mAACData = File.ReadAllBytes(reqs[4].mCachePath);
                }
            }
        }
        loadReqList.Release();
        mLoadDone = true;

        NotifyNewData(mTrankInfoListener);
        NotifyNewData(mRhythmStreamListener);
        NotifyNewData(mPaPaStreamListener);
        NotifyNewData(mCameraStreamListener);
    }

    static T Deserialize<T>(byte[] data)
    {
        using (MemoryStream ms = new MemoryStream(data))
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            return (T)deserializer.Deserialize(ms);
        }
    }

    static void NotifyNewData(List<IDataEditSupportor> listeners)
    {
        for (int i = 0; i < listeners.Count; ++i)
        {
            listeners[i].OnNewData();
        }
    }
}
