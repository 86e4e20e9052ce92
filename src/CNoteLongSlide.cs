/*
 * Holds the chart data for a long-hold slide note: key points in mPoints, start and end grids with
 * the end time in milliseconds, and a tail path derived from the points. BuildTailPoints turns the
 * key points into a polyline: a CCircleSpline circle, a straight segment for two points, or a
 * CQuasiBSpline curve. It also records the cumulative length at each polyline point. GetPosAtRate
 * walks that polyline by fraction of total length, and MovePos and CopyFrom call UpdateTail after
 * changing the points so those lengths match them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine;

/// <summary>
/// 长按滑动紫色按键 对象
/// </summary>
[Serializable]
public class CNoteLongSlide : CNoteBase
{
    const float cTailMeshDensity = 10; // 尾巴的贯键点密度（单个关键点 多少 网格 Grid）
    const float cCicleTailMeshDensity = 20; // 圆轨迹尾巴的贯键点密度（单个关键点 多少 网格 Grid）

    /// <summary>
    /// While a note is being created, 10 units of path count as one grid when turning tail length
    /// into a grid span.
    /// </summary>
    public const float cTailMinPixelPerGrid = 10; // 长按轨迹上 1 个 Grid 最少占 10 个像素点

    public bool mIsCircleTail; // 长按轨迹是否是圆
    public float mTailLength; // 轨迹的长度
    public int mEndGrid; // 长按结尾Grid
    public int mEndTick; // 长按结尾时间
    [XmlIgnoreAttribute]
    public bool mIsCreating; // 是否编辑创建中
    [XmlIgnoreAttribute]
    public Vector2 mCreatingPoint; // 编辑创建中，最后一个点，也叫：预判点（但点拖出来的时候，才有用）
    public int mJudgeCnt; // 需要成功击打(成功跟随或成功滑动)多少次
    public bool mIsCircleClockwise = true; // 长按轨迹是否是顺时针圆
    /// <summary>
    /// These are the serialized key points; index 0 is the start position and is kept equal to mPos
    /// through Pos.
    /// </summary>
    public List<Vector2> mPoints = new List<Vector2>(); // 关键点(曲线构成算法A)
    [XmlIgnoreAttribute]
    public List<Vector2> mTailPoints = new List<Vector2>(); // 完整的尾巴轨迹
    [XmlIgnoreAttribute]
    public List<float> mTailLengths = new List<float>(); // 完整的尾巴轨迹长度

    public CNoteLongSlide()
    {

    }
    public CNoteLongSlide(Vector2 pos)
    {
        mPoints.Add(pos);
        this.mPos = pos;
    }

    /// <summary>
    /// 当前 按键的动态类型
    /// </summary>
    [XmlIgnoreAttribute]
    public override EPaPaNoteType NoteType
    {
        get
        {
            return EPaPaNoteType.LongSlide;
        }
    }

    /// <summary>
    /// Begin Graph Pos Proxy
    /// </summary>
    [XmlIgnoreAttribute]
    public Vector2 Pos
    {
        get
        {
            // This needs at least one key point, and the parameterless constructor leaves the list
            // empty.
            return mPoints[0];
        }
        set
        {
            mPoints[0] = value;
            this.mPos = value;
        }
    }

    /// <summary>
    /// 添加点
    /// </summary>
    /// <param name="point"></param>
    public void AddPoint(Vector2 point)
    {
        mPoints.Add(point);
        // 更新Obj
        if (mNoteCtrl != null)
        {
            mNoteCtrl.mNoteData = this;
            mNoteCtrl.UpdateObjByData();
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
            // The shift is read before base.Grid changes mGrid, so the end moves with the start;
            // no judgement count is recomputed here.
            EndGrid = EndGrid + value - Grid;
            base.Grid = value;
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
    /// 刷新尾巴关键点(在编辑过程中，尾巴轨迹，几乎是实时刷新的)
    /// </summary>
    public void UpdateTail()
    {
        BuildTailPoints();
    }

    /// <summary>
    /// 计算尾巴关键点(曲线构成算法A)
    /// </summary>
    void BuildTailPoints()
    {
        mTailPoints.Clear();
        // This is the spline step as a fraction of the key-point spans; three key points give
        // 1/2/10 = 0.05.
        float tailPointDensity = 1f / (mPoints.Count - 1) / cTailMeshDensity;
        if (mIsCreating) // 编辑器创建中
        {
            // The preview runs on a copy that also holds the dragged point, so mPoints itself is
            // unchanged while creating.
            List<Vector2> pointList = new List<Vector2>(mPoints);
            pointList.Add(mCreatingPoint);
            if (mIsCircleTail)
            { //圆
                CCircleSpline.DrawCircle(pointList, cCicleTailMeshDensity, mIsCircleClockwise, mTailPoints);
            }
            else if (pointList.Count == 2)
            { // 平滑
                mTailPoints.Clear();
                mTailPoints.AddRange(pointList);
            }
            else
            { // 贯序
                pointList.Add(mCreatingPoint);
                CQuasiBSpline.DrawQuasiB3(pointList, tailPointDensity, mTailPoints);
            }
        }
        else
        {
            if (mIsCircleTail)
            { // 圆
                CCircleSpline.DrawCircle(mPoints, cCicleTailMeshDensity, mIsCircleClockwise, mTailPoints);
            }
            else if (mPoints.Count == 2)
            { // 平滑
                mTailPoints.Clear();
                mTailPoints.AddRange(mPoints);
            }
            else
            { // 贯序
                CQuasiBSpline.DrawQuasiB3(mPoints, tailPointDensity, mTailPoints);
            }
        }
        // mTailLengths[i] is the path length up to mTailPoints[i], starting at 0, so both lists
        // have the same count when the tail is not empty; e.g. (0,0), (3,4), (3,10) give 0, 5, 11.
        mTailLength = 0;
        mTailLengths.Clear();
        mTailLengths.Add(0);
        // 记录一下轨迹长度
        for (int i = 0; i < mTailPoints.Count; ++i)
        {
            if (i < mTailPoints.Count - 1)
            {
                mTailLength += (mTailPoints[i + 1] - mTailPoints[i]).magnitude;
                mTailLengths.Add(mTailLength);
            }
        }
    }

    /// <summary>
    /// 计算 编辑器创建中的结束点（此时，数据结尾点方法直接返回的是数据值）
    /// </summary>
    public void CalcEndGridOnCreating()
    {
        // Path length is turned into whole grids and then rounded down to whole visual steps; 250
        // units gives 25 grids, and with GridPerVisualGrid 4 the end becomes Grid + 24.
        int length = (int)(mTailLength / cTailMinPixelPerGrid); // 计算尾巴
        int endCnt = length / TrackInfo.GridPerVisualGrid;
        // Setting EndGrid through the setter also updates EndTime.
        EndGrid = endCnt * TrackInfo.GridPerVisualGrid + Grid;
    }

    /// <summary>
    /// 刷新Obj
    /// </summary>
    public void UpdateObjByData()
    {
        // 更新Obj
        if (mNoteCtrl != null)
        {
            mNoteCtrl.mNoteData = this;
            mNoteCtrl.UpdateObjByData();
        }
    }

    /// <summary>
    /// 按 进度 ∈[0, 1]，得到黑色框移动的坐标
    /// </summary>
    /// <param name="rate"></param>
    /// <returns></returns>
    public Vector2 GetPosAtRate(float rate)
    {
        if (mTailPoints.Count <= 0)
        {
            return Vector2.zero;
        }
        float dis = rate * mTailLength; // 得到一个运行长度
        // The cumulative lengths ascend, so BinarySearch applies. A miss returns the complement of
        // the first larger entry's index, which the next step recovers.
        int index = mTailLengths.BinarySearch(dis); // 根据运行长度，得到点所在区间
        if (index < 0)
        {
            index = -index - 1;
        }
        // Index 0 means a distance at or before the start, and an index past the end means a
        // distance beyond the full length; both return an end point unchanged.
        if (index == 0)
        {
            return mTailPoints[0];
        }
        else if (index >= mTailPoints.Count)
        {
            return mTailPoints[mTailPoints.Count - 1];
        }
        else
        {
            Vector2 point1 = mTailPoints[index - 1];
            Vector2 point2 = mTailPoints[index];
            // With lengths 0, 5, 11 and rate 0.5, dis is 5.5 and index is 2, so the result lies
            // (5.5-5)/6 ≈ 0.083 of the way from point 1 to point 2.
            float rateVec = (dis - mTailLengths[index - 1]) / (mTailLengths[index] - mTailLengths[index - 1]);
            return Vector2.Lerp(point1, point2, rateVec);
        }
    }

    public override void _OnBPMDataModify()
    {
        base._OnBPMDataModify();
        // After a BPM change the end time is recomputed from the stored end grid.
        EndTime = TrackInfo.GetTimeFromGrid(EndGrid);
    }

    /// <summary>
    /// 计算需要击打的次数
    /// </summary>
    /// <returns></returns>
    public int CalcJudgeCnt()
    {
        // This is one judgement per visual grid step plus the start, with partial steps dropped;
        // grids 0 to 10 with GridPerVisualGrid 4 give 10/4+1 = 3.
        mJudgeCnt = (mEndGrid - mGrid) / TrackInfo.GridPerVisualGrid + 1;
        return mJudgeCnt;
    }

    public override CNoteBase NewCopy()
    {
        CNoteLongSlide newNote = new CNoteLongSlide();
        newNote.CopyFrom(this);
        return newNote;
    }
    protected override void CopyFrom(CNoteBase noteBase)
    {
        base.CopyFrom(noteBase);
        CNoteLongSlide newNote = (CNoteLongSlide)noteBase;
        this.mEndGrid = newNote.mEndGrid;
        this.mEndTick = newNote.mEndTick;
        this.mIsCircleClockwise = newNote.mIsCircleClockwise;
        this.mIsCircleTail = newNote.mIsCircleTail;
        // A new list is made so the copy's points can be edited without touching the source. The
        // tail is then rebuilt, because the derived lists are not copied.
        this.mPoints = new List<Vector2>(newNote.mPoints);
        UpdateTail();
    }

    /// <summary>
    /// 修改本结束点所在的位置点
    /// </summary>
    /// <param name="move"></param>
    public override void MovePos(Vector2 move)
    {
        base.MovePos(move);
        for (int i = 0; i < mPoints.Count; ++i)
        {
            // Every key point moves by the same offset, and the tail is then rebuilt from them.
            mPoints[i] += move;
        }
        UpdateTail();
    }
}
