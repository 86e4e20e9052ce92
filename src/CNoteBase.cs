/*
 * Holds one note's timing and position, serialized with XmlSerializer, which writes only the
 * public members not marked XmlIgnore. Times are stored as integer milliseconds. They are
 * recomputed from grid positions through the track info, both for the hit time and for the earlier
 * show time. Subclasses extend copying, moving and the validity window through the virtual
 * members.
 */
using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// Lets lists typed as the base class serialize and restore each listed subclass.
/// </summary>
[XmlInclude(typeof(CNoteSingle))]
[XmlInclude(typeof(CNoteLong))]
[XmlInclude(typeof(CNoteSlide))]
[XmlInclude(typeof(CNoteLongCircle))]
[XmlInclude(typeof(CNoteLongSlide))]
public class CNoteBase {
	[XmlIgnore] public static readonly Vector2 mStartPos = Vector2.zero;
	
	[XmlIgnore] protected CTrackInfo TrackInfo
	{
		get {return (CGameRoot.GetGameSystem<CTrackDataLoader>()).TrackInfo;}
	}
	[XmlIgnore] public CPaPaStream PaPaStream
	{
		get {return (CGameRoot.GetGameSystem<CTrackDataLoader>()).PaPaStream;}
	}
	[XmlIgnore] public virtual EPaPaNoteType NoteType {get {return EPaPaNoteType.None;}}
	
	public int mIdx;
	public int mGrid;
	public int mTick;
	public int mShowNoteTick;
	public Vector2 mPos;
	public bool mDrawLink;
	public Vector2 mLinkPos;
	/// <summary>
	/// Number of grids before the hit grid at which the note starts showing.
	/// </summary>
	public int mShowNoteGridLength = 72;
	public float mStartScale = 3.0f;
	public int mLinkNoteIdx = -1;
	public bool mNoteInCurve = true;
	public int mSamePosPreNoteIdx = -1;
	public bool mIsDouble;
	
	[XmlIgnore] public CNoteCtrl mNoteCtrl;
	
	/// <summary>
	/// Converts seconds to milliseconds with truncation, so 1.2345 becomes 1234.
	/// </summary>
	[XmlIgnore] public float Time {get {return 1.0f * mTick / 1000;} set {mTick = (int)(value * 1000);}}
    [XmlIgnore] public virtual int Grid
    {
        get { return mGrid; }
        // mGrid is set first because the show time is computed from it.
        set 
		{ 
			mGrid = value;
			Time = TrackInfo.GetTimeFromGrid(value);
			ShowNoteTime = TrackInfo.GetTimeFromGrid(mGrid - mShowNoteGridLength);
		}
    }
    [XmlIgnore] public float ShowNoteTime { get { return 1.0f * mShowNoteTick / 1000; } set { mShowNoteTick = (int)(value * 1000); } }
	[XmlIgnore] public int ShowNoteGridLength 
	{
		get {return mShowNoteGridLength;}
		set {
			mShowNoteGridLength = value;
			ShowNoteTime = TrackInfo.GetTimeFromGrid(mGrid - mShowNoteGridLength);
		}
	}
	public float StartScale
	{
		get {return mStartScale;}
		set {mStartScale = value;}
	}
	[XmlIgnore] public float StartDistance
	{
		get{return mStartDistance;}
		set {}
	}
	
	[XmlIgnore] public EPaPaNoteJudeState mJudeState;
	[XmlIgnore] public virtual float VaildTimeBegin
	{
		get {return ShowNoteTime;}
	}
	[XmlIgnore] public virtual float VaildTimeEnd
	{
		// The judging window closes one second after the hit time.
		get {return Time + 1.0f;}
	}
	[XmlIgnore] public float mHalfHitTime;
	[XmlIgnore] public EPaPaHitResult[] mHitResult;
	
	public const float cAlphaFadeInTime = 0.0f;
	public const float cAlphaFadeOutTime = 1.0f;
	[XmlIgnore] public const float mStartDistance = 0f;
	[XmlIgnore] public const EDirection mStartDirection = EDirection.Up;
	[XmlIgnore] public EDirection StartDirection
	{
		get {return mStartDirection;}
		set {}
	}
	
	/// <summary>
	/// Recomputes both times from the unchanged grids after tempo data changes.
	/// </summary>
	public virtual void _OnBPMDataModify()
	{
		Time = TrackInfo.GetTimeFromGrid(mGrid);
		ShowNoteTime = TrackInfo.GetTimeFromGrid(mGrid - mShowNoteGridLength);
	}
	
	public virtual void MoveGrid(int grid)
	{
		Grid = grid;
	}
	
	public virtual CNoteBase NewCopy()
	{
		return null;
	}
	
	/// <summary>
	/// Index, link, scale and double fields keep their defaults in the copy.
	/// </summary>
	protected virtual void CopyFrom(CNoteBase noteBase)
	{
		mPos = noteBase.mPos;
		mGrid = noteBase.mGrid;
		mShowNoteTick = noteBase.mShowNoteTick;
		mShowNoteGridLength = noteBase.mShowNoteGridLength;
		mTick = noteBase.mTick;
		mNoteInCurve = noteBase.mNoteInCurve;
	}
	
	public virtual void MovePos(Vector2 move)
	{
		mPos += move;
	}
	
	public virtual void Initial()
	{
	}
}
