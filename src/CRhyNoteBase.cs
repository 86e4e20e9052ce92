/*
 * Holds one chart note's position and play-time state, and is serialized with XmlSerializer; the
 * XmlInclude list lets the long and single subclasses round-trip through a base-typed reference.
 * The note's place is kept three ways: mGrid, mTick and mPosX. Setting Grid derives the other two
 * through the track info. Fields marked XmlIgnore are runtime judge state and are rebuilt by
 * Initial rather than loaded.
 */
using System.Xml.Serialization;

[XmlInclude(typeof(CRhyNoteLong)),
 XmlInclude(typeof(CRhyNoteSingle)),]
public class CRhyNoteBase
{
    public int mIdx;                            //标记note的索引号
    public int mGrid;                           //遍游标位置
    /// <summary>
    /// Holds Time times 1000, truncated toward zero by the Time setter, e.g. Time 1.2345 becomes
    /// 1234 and reads back as 1.234.
    /// </summary>
    public int mTick;                           //绝对时间1000分,该note对应的音乐轴上的位置
    [XmlIgnore]
    public CRhyNoteBaseCtrl mCtrl;              //控制器
    [XmlIgnore]
    public ERhyNoteJudeState mJudeState;        //return note的判定状态
    [XmlIgnore]
    public float mHalfHitTime;                  //判定时间上限 return note用
    [XmlIgnore]
    public ERhyHitResult[] mHitResult;          //击中结果1个(short note)或者n个(long note)
    public ERhyKeyType mKeyType;                //note类型 目前有tab盘和key盘
    public ERhyTrackType mTrackType;            //track类型 0 return track, 1-6 key track
	public float mPosX;                         //位置
    public SKeySound[] mKeySounds;              //声音数据 数组

    /// <summary>
    /// Looks up the loader system on every read, so a CTrackDataLoader must already be registered
    /// with CGameRoot before Grid or EndGrid are set.
    /// </summary>
    protected CTrackInfo TrackInfo
    {
        get
        {
            CTrackDataLoader trackDataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return trackDataLoader.TrackInfo;
        }
    }

    [XmlIgnore]
    public virtual ERhyNoteType NoteType { get { return ERhyNoteType.None; } }
    [XmlIgnore]
    public float Time
    {
        get { return mTick / 1000f; }
        set { mTick = (int)(value * 1000); }
    }
    [XmlIgnore]
    public virtual int Grid
    {
        get
        {
            return mGrid;
        }
        set
        {
            // Time has to be set before mPosX, because the X position is computed from the new
            // Time.
            mGrid = value;
            Time = TrackInfo.GetTimeFromGrid(value);
            mPosX = TrackInfo.GetPosXFromTime(Time);
        }
    }

    /// <summary>
    /// BPM修改触发事件
    /// </summary>
    /// <param name="trackInfo"></param>
    public virtual void _OnBPMDataModify(CTrackInfo trackInfo)
    {
        // Uses the track info that is passed in rather than the TrackInfo property, and keeps
        // mGrid fixed, so only the time and X derived from the grid change.
        Time = trackInfo.GetTimeFromGrid(mGrid);
        mPosX = trackInfo.GetPosXFromTime(Time);
    }

    /// <summary>
    ///Grid改变事件
    /// </summary>
    /// <param name="grid"></param>
    public virtual void MoveGrid(int grid)
    {
        Grid = grid;
    }

    [XmlIgnore]
    public virtual float EndTime
    {
        get
        {
            return Time;
        }
        set
        {
            Time = value;
        }
    }
    [XmlIgnore]
    public virtual float BeginTime
    {
        get
        {
            return Time;
        }
        set
        {
            Time = value;
        }
    }
    
    // 初始化 return note判定状态等数据
    public virtual void Initial()
    {

    }

    /// <summary>
    /// The base returns null; each subclass overrides this to build an instance of its own type.
    /// </summary>
    public virtual CRhyNoteBase NewCopy()
    {
        return null;
    }

    /// <summary>
    /// Copies only grid, tick, key type and track type; mIdx, mPosX, mKeySounds, mCtrl and judge
    /// state are left at their defaults on the copy.
    /// </summary>
    protected virtual void CopyFrom(CRhyNoteBase noteBase)
    {
        mGrid = noteBase.mGrid;
        mTick = noteBase.mTick;
        mKeyType = noteBase.mKeyType;
        mTrackType = noteBase.mTrackType;
    }

    /// <summary>
    /// In the base a note ends where it starts; the setter discards the value, and only
    /// CRhyNoteLong stores an end grid.
    /// </summary>
    [XmlIgnore]
    public virtual int EndGrid 
    {
        get
        {
            return mGrid;
        }
        set
        { 
        }
    }
}
