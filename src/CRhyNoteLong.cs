/*
 * A held note with its own end grid and end tick. Moving its start shifts the end by the same
 * amount, and each end change refreshes the end time and any attached controller. The number of
 * judge points is derived from the grid span and sizes the hit-result array in Initial.
 */
using System.Xml.Serialization;
using UnityEngine;
//长按note
public class CRhyNoteLong : CRhyNoteBase
{
    public int mEndGrid;                           //终止游标位置
    public int mEndTick;
    public int mJudgeCnt;
    [XmlIgnore]
    public int mHitedCnt;

    [XmlIgnore]
    public override ERhyNoteType NoteType { get { return ERhyNoteType.Long; } }

    [XmlIgnore]
    public override int Grid
    {
        get
        {
            return base.Grid;
        }
        set
        {  
            // The old start is saved so the end moves by the same delta, e.g. start 10, end 30,
            // set Grid to 14 gives an end of 34.
            int oldGrid = mGrid;
            base.Grid = value;
            EndGrid = mEndGrid + value - oldGrid;
        }
    }

    [XmlIgnore]
    public override float EndTime
    {
        get
        {
            return mEndTick / 1000f;
        }
        set
        {
            mEndTick = (int)(value * 1000);
        }
    }
    [XmlIgnore]
    public override int EndGrid
    {
        get
        {
            return mEndGrid;
        }
        set
        {
            mEndGrid = value;
            // Only the end time is recomputed here; mPosX stays tied to the start. The controller
            // is then re-pointed at this note and told to rebuild its object.
            EndTime = TrackInfo.GetTimeFromGrid(value);
            if (mCtrl != null)
            {
                mCtrl.mNoteData = this;
                mCtrl.UpdateObjByData();
            }
        }
    }

    public int CalcJudgeCnt(CTrackInfo trackInfo)
    {
        // Integer division counts both ends. For example, grid 0 to 48 with 12 grids per visual
        // grid gives 48/12+1 = 5 judges, and a span of 0 still gives 1.
        mJudgeCnt = (mEndGrid - mGrid) / trackInfo.GridPerVisualGrid + 1;
        return mJudgeCnt;
    }

    public override void Initial()
    {
        mJudeState = ERhyNoteJudeState.None;
        // Uses whatever mJudgeCnt holds, so CalcJudgeCnt or loaded data must have set it first.
        mHitResult = new ERhyHitResult[mJudgeCnt];
        mHitedCnt = 0;
    }

    public override CRhyNoteBase NewCopy()
    {
        CRhyNoteLong noteLong = new CRhyNoteLong();
        noteLong.CopyFrom(this);
        return noteLong;
    }

    protected override void CopyFrom(CRhyNoteBase noteBase)
    {
        base.CopyFrom(noteBase);
        // The cast throws InvalidCastException if the source is not a CRhyNoteLong.
        CRhyNoteLong rhyNoteLong = (CRhyNoteLong)noteBase;
        mEndGrid = rhyNoteLong.mEndGrid;
        mEndTick = rhyNoteLong.mEndTick;
    }
}
