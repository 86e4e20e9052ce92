/*
 * Holds the chart data for a long-hold circle note: the start grid from the base class, an end
 * grid, the end time in whole milliseconds and how many judgements a full hold takes. Changing the
 * start or end grid recomputes the end time, the judgement count and the per-judgement result
 * array. An attached control is then refreshed through UpdateObjByData.
 */
using System.Xml.Serialization;

/// <summary>
/// 长按圆圈按键
/// </summary>
public class CNoteLongCircle : CNoteBase
{
    public int mEndGrid; // 长按结尾Grid
    public int mEndTick; // 长按结尾时间
    public int mJudgeCnt; // 一次完整的长按判定的此数
    [XmlIgnoreAttribute]
    public int mHitedCnt; // 到目前已击打次数
    public CNoteLongCircle()
    {
    }

    /// <summary>
    /// 当前 按键的动态类型
    /// </summary>
    [XmlIgnoreAttribute]
    public override EPaPaNoteType NoteType
    {
        get
        {
            return EPaPaNoteType.LongCircle;
        }
    }

    [XmlIgnoreAttribute]
    public override int Grid
    {
        get
        {
            return mGrid;
        }
        set
        {
            // The shift is read before base.Grid changes mGrid, so the end moves by the same
            // amount as the start; e.g. start 8, end 20, new start 12 gives end 24. If base.Grid
            // ran first, the delta would be zero.
            EndGrid = EndGrid + value - Grid;          
            base.Grid = value;
            // EndGrid's setter already counted judgements using the old start, so the count and
            // the hit array are rebuilt with the new one.
            CalcJudgeCnt();
            Initial();
        }
    }


    /// <summary>
    /// 按键结束时间
    /// </summary>
    [XmlIgnoreAttribute]
    public float EndTime
    {
        get
        {
            return mEndTick / 1000f;
        }
        set
        {
            // Stored as truncated milliseconds: 1.2345 s becomes 1234 ticks and reads back as
            // 1.234.
            mEndTick = (int)((value) * 1000);
        }
    }

    /// <summary>
    /// 按键结束网格
    /// </summary>
    [XmlIgnoreAttribute]
    public virtual int EndGrid
    {
        get
        {
            return mEndGrid;
        }
        set
        {
            mEndGrid = value;
            EndTime = TrackInfo.GetTimeFromGrid(value);
            CalcJudgeCnt();
            Initial();

            // 更新Obj
            if (mNoteCtrl != null)
            {
                mNoteCtrl.mNoteData = this;
                mNoteCtrl.UpdateObjByData();
            }
        }
    }

    /// <summary>
    /// 播放结束后按键消失
    /// </summary>
    [XmlIgnoreAttribute]
    public override float VaildTimeEnd
    {
        get
        {
            return EndTime + 1.0f;
        }        
    }


    /// <summary>
    /// 修改本按键所在的网格Grid
    /// </summary>
    /// <param name="grid"></param>
    public override void MoveGrid(int grid)
    {
        int oldGrid = Grid;
        base.MoveGrid(grid);
        this.EndGrid = EndGrid + grid - oldGrid;
    }

    public override void _OnBPMDataModify()
    {
        base._OnBPMDataModify();
        EndTime = TrackInfo.GetTimeFromGrid(mEndGrid);
    }

    /// <summary>
    /// 计算需要击打的次数
    /// </summary>
    /// <returns></returns>
    public int CalcJudgeCnt()
    {
        // One judgement per visual grid step plus one for the start, with integer division
        // dropping a partial step; with GridPerVisualGrid 4, grids 4 to 20 give 16/4+1 = 5 and
        // grids 4 to 18 give 14/4+1 = 4.
        mJudgeCnt = (mEndGrid - mGrid) / TrackInfo.GridPerVisualGrid + 1;
        return mJudgeCnt;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Initial()
    {
        mJudeState = EPaPaNoteJudeState.None;
        // The result array is sized from mJudgeCnt, so CalcJudgeCnt has to run first, as both
        // setters do.
        mHitResult = new EPaPaHitResult[mJudgeCnt];
        mHitedCnt = 0;
    }
    public override CNoteBase NewCopy()
    {
        CNoteLongCircle newNote = new CNoteLongCircle();
        newNote.CopyFrom(this);
        return newNote;
    }
    protected override void CopyFrom(CNoteBase noteBase)
    {
        base.CopyFrom(noteBase);
        CNoteLongCircle newNote = (CNoteLongCircle)noteBase;
        // The fields are written directly, so a copy skips the EndGrid setter's time recompute,
        // judgement recount and control refresh.
        this.mEndGrid = newNote.mEndGrid;
        this.mEndTick = newNote.mEndTick;
    }
}
