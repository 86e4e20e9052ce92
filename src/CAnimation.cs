/*
 * Drives a character's Animation component from a time-stamped list of clip entries, scaling
 * playback speed to the track's current BPM and switching to lose and fallback swing clips after a
 * miss. A caller passes an animation stream to BeginPlayAni, which copies it and preloads every
 * clip. Play, ResStart, Pause and Stop gate the per-frame Update through mPlay. Update reads BPM
 * and grid from the track loader, starts whichever entry's tick has just been reached, and
 * advances its own clock by frame time. PlayMissAnimation and PlayNextAnimationFlag set the miss
 * state that Update uses to decide when to leave the lose clip.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// mCurTime is this component's clock: Play, PlayEditor or the CurTime setter set it, and Update
/// advances it while mPlay is true.
/// </summary>
public class CAnimation : MonoBehaviour, ITimingable
{
	//角色动画播放速度是为了匹配 谱面制作时的速度而做的

	#region constants
    const float cbmpMax140 = 145;
    /// <summary>
    /// Band edges: Update and GetCurrentSpeed divide the track BPM by 140 at 145 and above, by 120
    /// from 121 up to 145, by 100 from 95 up to 121, and by 80 below 95.
    /// </summary>
    const float cbmpMax120 = 121;
    const float cbmpMax100 = 95;
    const float cbmp140 = 140;
    const float cbmp120 = 120;
    const float cbmp100 = 100;
    const float cbmp80 = 80;
    private string m_LastAnimstring = string.Empty;
    #endregion
    /// <summary>
    /// Resolved through the game root on every access, so it reflects whichever track the loader
    /// holds at that moment; the getter assumes the loader system exists.
    /// </summary>
    protected CTrackInfo TrackInfo
    {
		get 
		{
			CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

			return trackDataLoader.TrackInfo;
		}
    }
    #region Member variables
    /// <summary>
    /// 动作
    /// </summary>
    public AnimationClip m_CurAnimationClip;
    private int animId = 0;
    private int mCurrentidx = 0;// 记录当前播放的节奏块
    /// <summary>
    /// Index of the stream entry Update last started; BeginPlayAni resets it to -1 so that entry 0
    /// can fire again.
    /// </summary>
    private int mCurBpmIdxAni = -1;
    /// <summary>
    /// Update returns at once while this is false; Play and ResStart set it, Pause and Stop clear
    /// it.
    /// </summary>
    public bool mPlay = false;
    float lastcbpm = 140;
    /// <summary>
    /// Private copy filled by BeginPlayAni, so later edits to the caller's stream do not change
    /// playback.
    /// </summary>
    private CAnimationStream mStream;
    private float mCurTime;
    /// <summary>
    /// Time.time when Update last started an entry; mDeltaTime holds how far past that entry's tick
    /// it started.
    /// </summary>
    private float mStartPlayTime;
    private float mDeltaTime;
	
    #endregion

    private emotionControl m_EmotionCtr;
    /// <summary>
    /// Chooses between the m_ and f_ lose clips and blink files; set by AttachEmotion.
    /// </summary>
    private bool mBoy = false;
    public string playerid;
    /// <summary>
    /// Waits frame by frame for the game root to finish initialising, then for the time manager to
    /// exist, before registering; the lose clips are added here so that PlayMissAnimation and
    /// Update can index them by name later.
    /// </summary>
    IEnumerator Start()
    {
        // Keeps a stream that BeginPlayAni may already have filled before Start runs.
        if(mStream==null)
            mStream = new CAnimationStream();

        while (!CGameRoot.IsInitialed)
            yield return null;
        CTimeMgr timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        while (timeMgr == null)
        {
            yield return null;
            timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        }
       
        timeMgr.RegisterTimingable(this);
        mHasMiss = false;
       

        CAnimLoadSys aniLoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
        AnimationClip aniclipboy = aniLoadSys.LoadAnim("animation/ingame/m_lose");
        AnimationClip aniclipgirl = aniLoadSys.LoadAnim("animation/ingame/f_lose");
        if (aniclipboy != null)
        {
            animation.AddClip(aniclipboy, aniclipboy.name);
        }

        if (aniclipgirl != null)
        {
            animation.AddClip(aniclipgirl, aniclipgirl.name);
        }
    }

    /// <summary>
    /// Unregisters so the time manager keeps no reference to a destroyed component; skipped if the
    /// time manager is already gone.
    /// </summary>
    void OnDestroy()
    {
        CTimeMgr timeMgr = CGameRoot.GetGameSystem<CTimeMgr>();
        if (timeMgr != null)
            timeMgr.UnRegisterTimingable(this);
    }
	
    #region member properties


	public float CurTime
	{
		get{return mCurTime;}
        set { mCurTime = value; }
	}

    #endregion

    /// <summary>
    /// A clip that fails to load leaves m_CurAnimationClip as it was, so PlayEditor then plays the
    /// previous clip.
    /// </summary>
    public void SetCurrentAni(string name)
    {
       
        string path = GetAniPath(name);
        CAnimLoadSys aniLoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
        AnimationClip aniclip = aniLoadSys.LoadAnim(path);
        if (aniclip!=null)
        {
            animation.AddClip(aniclip, aniclip.name);
            m_CurAnimationClip = aniclip;
        }
    }

    /// <summary>
    /// Starts the entry's clip with the clock offset by its tick, e.g. time 12.5 and tick 10 give
    /// mCurTime 2.5; grididx must be a valid index into stream.mAniData.
    /// </summary>
    public void PlayAniInfo(int grididx,float time,CAnimationStream stream)
    {
        SetCurrentAni(stream.mAniData[grididx].mAniName);
        Play(time - stream.mAniData[grididx].mTick);
    }

    /// <summary>
    /// Same as PlayAniInfo but through PlayEditor, which plays at once without setting mPlay.
    /// </summary>
    public void PlayAniEditorInfo(int grididx, float time, CAnimationStream stream)
    {
        SetCurrentAni(stream.mAniData[grididx].mAniName);
        PlayEditor(time - stream.mAniData[grididx].mTick);
    }
	/// <summary>
	/// Preloading every entry's clip here lets Update switch clips by name with GetClip; a clip
	/// that fails to load is only logged, and Update later logs and stops its scan when it reaches
	/// that entry.
	/// </summary>
	public void BeginPlayAni(int gridindex, CAnimationStream stream, float currenttime = 0f)
	{
        if(mStream==null)
		    mStream = new CAnimationStream();
        mStream.Copy(stream);
        mCurrentidx = gridindex;
        mCurBpmIdxAni = -1;
        if (GetComponent<Animation>() == null)
            gameObject.AddComponent<Animation>();
            
         
         for (int i = 0; i < mStream.mAniData.Count; i++)
         {
            string path = GetAniPath(mStream.mAniData[i].mAniName);      
           
            CAnimLoadSys aniLoadSys = CGameRoot.GetGameSystem<CAnimLoadSys>();
            AnimationClip aniclip = aniLoadSys.LoadAnim(path);
            if (aniclip)
            {
                
                animation.AddClip(aniclip, aniclip.name);

            }
            else
            {
                Debug.Log("动画库" + path + " not in");
            }
         }
	}
    /// <summary>
    /// Finds an emotionControl on this object or a child, adding one to this object if none exists;
    /// PlayEmotion does nothing until this has run.
    /// </summary>
    public void AttachEmotion(bool bBoy)
    {
        m_EmotionCtr = GetComponentInChildren<emotionControl>();
        if (m_EmotionCtr == null)
        {
            m_EmotionCtr = gameObject.AddComponent<emotionControl>();       
        }
        mBoy = bBoy;
    }

    /// <summary>
    /// Only acts on clips already registered on the Animation component; looks for a facial XML
    /// named after the clip and falls back to the gender's blink file.
    /// </summary>
    void PlayEmotion(string anim)
    {
        if (animation && animation[anim])
        {
            string path = "animation/EmotionXml/" + anim;

            if (m_EmotionCtr)
            {
                // 查看主要动画是否有对应表情
                TextAsset textAsset = (TextAsset)Resources.Load(path);

                // 如果没有找到对应表情，默认使用眨眼表情
                if (textAsset == null)
                {
                    string defaultpath = "animation/EmotionXml/f_blink";
                    if (mBoy)
                        defaultpath = "animation/EmotionXml/m_blink";
                    textAsset = (TextAsset)Resources.Load(defaultpath);
                }
                if (textAsset)
                    m_EmotionCtr.SetXMLFile(textAsset);
            }
        }
    }
    /// <summary>
    /// With no entry started yet (mAniName empty) the component's default clip is played; otherwise
    /// the current entry's state is re-enabled.
    /// </summary>
    public void Play(float curTime)
    {
        mCurTime = curTime;
        Debug.Log("Play \t\t\t\t\t\t\t" +playerid + "\t\t\t\t\t time = " +mCurTime);
        mPlay = true;
        if (mAniName != string.Empty)
        {
            animation[mAniName].enabled = true;
        }
        else
        {
            animation.Play();
        }
    }
    /// <summary>
    /// Plays m_CurAnimationClip at full weight, registering it first if needed; mPlay stays
    /// untouched, so Update does not drive this playback.
    /// </summary>
    public void PlayEditor(float curTime)
    {
        mCurTime = curTime;
       
            if(m_CurAnimationClip!=null)
            {
                AnimationState state = animation[m_CurAnimationClip.name];
                if(state == null)
                {
                    animation.AddClip(m_CurAnimationClip, m_CurAnimationClip.name);
                    state = animation[m_CurAnimationClip.name];
                }
                state.enabled = true;
                state.weight = 1.0f;
                animation.Play(m_CurAnimationClip.name);
            }
    }
    /// <summary>
    /// Resumes like Play but keeps mCurTime where Pause left it.
    /// </summary>
    public void ResStart()
    {
        mPlay = true;
        if (mAniName != string.Empty)
        {
            animation[mAniName].enabled = true;
        }
        else
        {
            animation.Play();
        }
    }
    /// <summary>
    /// Disables the current state instead of stopping it, so ResStart continues from the same clip
    /// time.
    /// </summary>
    public void Pause()
    {
        mPlay = false;
        if (mAniName != string.Empty && animation.clip != null)
            animation[mAniName].enabled = false;      
    }
    public void Stop()
    {
        mPlay = false;
        animation.Stop();
    }
    public void Update()
    {
        if (!mPlay)
            return;

        if (TrackInfo == null)
            return;
        List<CBPMData> list = TrackInfo.mBPMList;
        float bpm = 0;
        bpm = TrackInfo.GetBPMFromTime(mCurTime);
        // Example: 130 BPM falls in the 121 to 145 band and gives 130/120 ≈ 1.08; 150 BPM gives
        // 150/140 ≈ 1.07; 90 BPM gives 90/80 = 1.125.
        float fspeed = bpm / cbmp120;
        if (bpm >= cbmpMax140)
        {
            float bpm140 = cbmp140;
            if (mAniName != string.Empty)
                bpm140 = GetAniBpm(mAniName);
            fspeed = bpm / cbmp140;
            lastcbpm = cbmp140;
        }
        else if (bpm < cbmpMax140 && bpm >= cbmpMax120)
        {
            fspeed = bpm / cbmp120;
            lastcbpm = cbmp120;
        }
        else if (bpm < cbmpMax120 && bpm >= cbmpMax100)
        {
            fspeed = bpm / cbmp100;
            lastcbpm = cbmp100;
        }
        else
        {
            fspeed = bpm / cbmp80;
            lastcbpm = cbmp80;
        }
        // Swing clips always divide by 100 whatever the band, e.g. 130 BPM gives speed 1.3.
        if (mAniName.StartsWith("swing") || mAniName.StartsWith("swing"))
        {
            fspeed = bpm / cbmp100;
        }
        // Re-applied every frame so that tempo changes take effect while a clip is already
        // playing.
        if (animation.isPlaying && mAniName != string.Empty && animation.clip != null)
            animation[mAniName].speed  = fspeed;

        // Entry ticks are measured from the end of the track's start delay.
        float localtime = mCurTime - TrackInfo.mStartDelay;

        int gridnum = TrackInfo.GetGridFromTime(localtime);


            for (int i = 0; i < mStream.mAniData.Count; i++)
            {
                 // An entry fires when localtime lies from 0.032 s before to 1 s after its tick
                 // and it is not the entry last started; e.g. tick 8.0 fires for localtime 7.968
                 // to 9.0. The scan starts the first matching entry in list order and then breaks.
                 if (localtime - mStream.mAniData[i].mTick >= -0.032f && localtime - mStream.mAniData[i].mTick <= 1 &&mCurBpmIdxAni != i)
                 {
                     mCurBpmIdxAni = i;
                     animation.clip = animation.GetClip(mStream.mAniData[i].mAniName);
                     if (animation.clip == null)
                     {                      
                         Debug.Log("no animation " + mStream.mAniData[i].mAniName);
                         break;
                     }
                     else
                     {
                         // Entry 0 stops every clip before fading in and also loads its facial
                         // track; later entries fade in only when no miss is pending or the clip
                         // is a showtime clip, so a playing lose clip is not cut off.
                         if (i == 0)
                         {
                             // 起跳的时候如果前积累了没有miss ，这里miss影响了起跳动作
                             animation.Stop();
                             animation.CrossFade(mStream.mAniData[i].mAniName, 0.5f);
                             PlayEmotion(mStream.mAniData[i].mAniName);
                         }
                         else
                         {
                             bool isshowtime = mStream.mAniData[i].mAniName.StartsWith("showtime");
                             if(mHasMiss == false || isshowtime == true)
                                animation.CrossFade(mStream.mAniData[i].mAniName, 0.5f);
                         }
                         // mLastAniName is set even when the fade was skipped during a miss, so
                         // miss recovery returns to the entry that should be playing now.
                         mLastAniName = mAniName = mStream.mAniData[i].mAniName;
                         // Swing clips play back and forth; other clips play once.
                         if (mAniName.StartsWith("swing") || mAniName.StartsWith("swing"))
                         {
                             animation[mAniName].wrapMode = WrapMode.PingPong;
                         }
                         else
                         {
                             animation[mAniName].wrapMode = WrapMode.Once;
                         }
                         if (mAniName != string.Empty)
                         {
                             animation[mAniName].speed  = fspeed;
                         }
                         // Example: localtime 8.02 with tick 8.0 gives 0.02.
                         mDeltaTime = localtime - mStream.mAniData[i].mTick;
                         mStartPlayTime = Time.time;

                         break;
                     }
                 }
            }

            // While a miss is pending and the clip is not showtime, the lose clip must first play
            // its full length. After that, on frames whose grid is a multiple of 96, the last
            // entry clip resumes if PlayNextAnimationFlag was called since the miss; otherwise the
            // fallback swing clip fades in.
            if(mHasMiss==true)
            {
              

                if (mAniName.StartsWith("showtime"))
                {
                    mHasMiss = true;
                }
                else
                {
                    string missani = "m_lose";
                    if (mBoy)
                    {
                        missani = "m_lose";
                    }
                    else
                    {
                        missani = "f_lose";
                    }
					if(mMissTime >= animation[missani].length)
					{
                    if (gridnum % 96 == 0)
                    {
                        if (mNextAniFlag)
                        {
                            mAniName = mLastAniName;
                            float sp = GetCurrentSpeed();
                            animation.Play(mAniName);
                            AnimationState state = animation[mAniName];
                            // Copies clip time and speed from the Animation on the object named
                            // "avatarcube12456" so the resumed clip lines up with it; that object
                            // must exist and hold a state with the same clip name.
                            GameObject  go = GameObject.Find("avatarcube12456");
                                Animation ani =  go.GetComponent<Animation>();
                                    state.time = ani[mAniName].time;
                                    state.speed = ani[mAniName].speed;
                            animation[mAniName].wrapMode = WrapMode.Once;
                            // Recovery on this path is the only place in Update that clears the
                            // miss.
                            mHasMiss = false;



                        }
                        else
                        {
                            mAniName = "swing_100bpm_8_001";

                            animation.CrossFade(mAniName, 0.5f);
                        }

                    }
                    else
                    {
                        mAniName = "swing_100bpm_8_001";

                        animation.CrossFade(mAniName, 0.5f);
                    }
					}
                }
            }
        mCurTime += Time.deltaTime;
        // mMissTime keeps growing between misses, so a later miss finds the lose clip finished.
        mMissTime += Time.deltaTime;
    }

	bool mHasMiss = false;
	string mAniName = string.Empty;
    string mLastAniName = string.Empty;

	/// <summary>
	/// Starts large so that the first miss always passes the lose-clip length check.
	/// </summary>
	float mMissTime = 10000f;
    bool mNextAniFlag = true;
    /// <summary>
    /// Showtime clips ignore misses. Otherwise, unless the fallback swing clip is current, this
    /// switches to the gender's lose clip, restarting it only if the previous lose clip has
    /// finished. It clears mNextAniFlag, so Update's recovery waits for PlayNextAnimationFlag.
    /// </summary>
    public void PlayMissAnimation()
    {
        if (mAniName.StartsWith("showtime"))
            return;
        if (mAniName != "swing_100bpm_8_001")
        {
            if (mBoy)
            {
                mAniName = "m_lose";
            }
            else
            {
                mAniName = "f_lose";
            }
            if (mMissTime >= animation[mAniName].length)
            {
                animation.CrossFade(mAniName, 0.5f);
                animation[mAniName].wrapMode = WrapMode.Once;
                mMissTime = 0;

            }
            mHasMiss = true;
        }
        mNextAniFlag = false;
    }
    public void PlayNextAnimationFlag()
    {
        mNextAniFlag = true;
    }
    
    /// <summary>
    /// Builds the resource path from the first three underscore-separated segments, e.g.
    /// "swing_100bpm_8_001" gives "animation/Anilibrary/swing/100bpm/8/swing_100bpm_8_001"; names
    /// ending in "learning" go to animation/ingame instead.
    /// </summary>
    public static string GetAniPath(string clipname)
    {
        string path = clipname;
        if (clipname.EndsWith("learning"))
        {
            path = "animation/ingame/"+clipname;
            return path;
        }

        // Names with fewer than three underscores make IndexOf return -1, and Substring then
        // throws ArgumentOutOfRangeException.
        string bpmcategory = path.Substring(0, path.IndexOf("_"));
        path = path.Substring(path.IndexOf("_") + 1, path.Length - bpmcategory.Length - 1);
        string beatcategory = path.Substring(0, path.IndexOf("_"));
        path = path.Substring(path.IndexOf("_") + 1, path.Length - beatcategory.Length - 1);
        string indexcategory = path.Substring(0, path.IndexOf("_"));
        path = path.Substring(path.IndexOf("_") + 1, path.Length - indexcategory.Length - 1);
        path = "animation/Anilibrary/" + bpmcategory + "/" + beatcategory + "/" + indexcategory + "/" + clipname;
        return path;
    }
    /// <summary>
    /// Reads the second segment, e.g. "swing_100bpm_8_001" gives 100; lose clips and unknown
    /// segments give 140.
    /// </summary>
    public float GetAniBpm(string clipname)
    {
        string path = clipname;
        if (path.EndsWith("lose"))
            return cbmp140;
        string bpmcategory = path.Substring(0, path.IndexOf("_"));
        path = path.Substring(path.IndexOf("_") + 1, path.Length - bpmcategory.Length - 1);
        string beatcategory = path.Substring(0, path.IndexOf("_"));

        if (beatcategory == "80bpm")
            return cbmp80;
        else if (beatcategory == "100bpm")
            return cbmp100;
        else if (beatcategory == "120bpm")
            return cbmp120;
        return cbmp140;
    }
    /// <summary>
    /// Uses the same band choice as Update, applies the speed to the current state when a clip is
    /// playing, and returns it.
    /// </summary>
    float GetCurrentSpeed()
    {
        float bpm = 0;
        bpm = TrackInfo.GetBPMFromTime(mCurTime);
        float fspeed = bpm / cbmp120;
        if (bpm >= cbmpMax140)
        {
            float bpm140 = cbmp140;
            if (mAniName != string.Empty)
                bpm140 = GetAniBpm(mAniName);
            fspeed = bpm / cbmp140;
            lastcbpm = cbmp140;
        }
        else if (bpm < cbmpMax140 && bpm >= cbmpMax120)
        {
            fspeed = bpm / cbmp120;
            lastcbpm = cbmp120;
        }
        else if (bpm < cbmpMax120 && bpm >= cbmpMax100)
        {
            fspeed = bpm / cbmp100;
            lastcbpm = cbmp100;
        }
        else
        {
            fspeed = bpm / cbmp80;
            lastcbpm = cbmp80;
        }
        if (mAniName.StartsWith("swing") || mAniName.StartsWith("swing"))
        {
            fspeed = bpm / cbmp100;
        }
        if (animation.isPlaying && mAniName != string.Empty && animation.clip != null)
            animation[mAniName].speed = fspeed;
        return fspeed;
    }
}


/// <summary>
/// One timed clip entry of an animation stream.
/// </summary>
public class CAnimationDataBase
{
	public int mIdx;                               // 动作索引
	public string mAniName;                        // 动作名字
	public int mGrid;                              // 播放动作位置（第几拍）
	public float mTick;                            // 播放动作位置（第几拍的第几时间单位）
    /// <summary>
    /// Resolved through the game root on every access, like CAnimation.TrackInfo.
    /// </summary>
    protected CTrackInfo TrackInfo
    {
        get
        {
            CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();

            return trackDataLoader.TrackInfo;
        }
    }

    public virtual void Initial()
    {

    }
	/// <summary>
	/// Copies only the four base fields.
	/// </summary>
	public virtual void CopyFrom(CAnimationDataBase animationData)// 拷贝数据
	{
		mIdx = animationData.mIdx;
		mAniName = animationData.mAniName;
		mGrid = animationData.mGrid;
		mTick = animationData.mTick;
	}
}

public class CAnimationStream : CTimeStream
{
	public string mSongName;
    /// <summary>
    /// Order matters: Update starts the first entry in range by list order and treats entry 0
    /// specially.
    /// </summary>
    public List<CAnimationDataBase> mAniData = new List<CAnimationDataBase>();
	public CAnimationStream()
	{
	}
	public CAnimationStream(string songName)
	{
		mSongName = songName;
	}
    public void Initial()
    {

    }
	/// <summary>
	/// A null source leaves this stream unchanged. Otherwise the list is rebuilt from new
	/// CAnimationDataBase objects, so no entry object is shared with the source, and entries of
	/// derived types become base entries with only the four fields.
	/// </summary>
	public void Copy (CAnimationStream anistream)
	{
		if (anistream == null)
			return;

		mAniData.Clear ();
		mSongName = anistream.mSongName;
		for (int i = 0; i < anistream.mAniData.Count; ++i) {
			CAnimationDataBase dataBase = new CAnimationDataBase();
			dataBase.CopyFrom(anistream.mAniData[i]);
			mAniData.Add(dataBase);
		}
	}
	/// <summary>
	/// Returns null instead of throwing for an index outside the list.
	/// </summary>
	public CAnimationDataBase GetmAniDataIdx(int idx)
	{
		if(idx < 0 || idx >= mAniData.Count)
			return null;
		return mAniData[idx];
	}
   
}
