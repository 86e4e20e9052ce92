/*
 * Holds timed sections, each with a start and end stored both as grid positions and as millisecond
 * ticks. The Grid and EndGrid setters keep the ticks in step through the track info. CSectionCtrl
 * compares the current grid with a section's start and end and calls the begin and end delegates
 * as beat countdowns.
 */
using UnityEngine;
using System.Xml.Serialization;


public class CSectionCtrl : MonoBehaviour
{
    public CSectionData mData;

    [XmlIgnoreAttribute]
    protected CTrackInfo TrackInfo
    {
        get
        {
            CTrackDataLoader dataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return dataLoader.TrackInfo;
        }

    }
    public float CurTime
    {
        set
        {
        }
    }

    /// <summary>
    /// Countdown state for the start (from 8 beats out) and the end (from 4 beats out). Nothing
    /// here resets them, so each controller counts down once.
    /// </summary>
    int mPreBeatNum = 8;
    int mEndPreBeatNum = 4;
    //根据时间设定通知
    public void CheckNotify(float time, DSectionNotify beginNotify, DSectionNotify endNotify)
    {
        int gridPerBeat = TrackInfo.GridPerVisualGrid * TrackInfo.VisualGridPerBeat;
        int curGrid = TrackInfo.GetGridFromTime(time);

        if (mPreBeatNum > -2 && mData.mGrid - curGrid < mPreBeatNum * gridPerBeat)
        {
            if (mData.mGrid > curGrid)
            {
                mPreBeatNum = (mData.mGrid - curGrid) / gridPerBeat;
                beginNotify(mData.mSectionType, mData.mIdx, mPreBeatNum + 1);
            }
            else
            {
                mPreBeatNum = -((curGrid - mData.mGrid) / gridPerBeat) - 1;
                beginNotify(mData.mSectionType, mData.mIdx, mPreBeatNum + 1);
            }
        }
        if (mEndPreBeatNum > -2 && mData.mEndGrid - curGrid < mEndPreBeatNum * gridPerBeat)
        {
            if (mData.mEndGrid > curGrid)
            {
                mEndPreBeatNum = (mData.mEndGrid - curGrid) / gridPerBeat;
                endNotify(mData.mSectionType, mData.mIdx, mEndPreBeatNum + 1);
            }
            else
            {
                mEndPreBeatNum = -((curGrid - mData.mEndGrid) / gridPerBeat) - 1;
                endNotify(mData.mSectionType, mData.mIdx, mEndPreBeatNum + 1);
            }
        }
    }
}

[System.Serializable]
public class CSectionData
{
    public const int cSectionTypeCnt = 2;//暂时只有拍手和跺脚
    public int mIdx;
    public int mGrid;
    public int mTick;
    public int mEndGrid;
    public int mEndTick;
    public ESectionType mSectionType;

    //游戏显示相关
    [XmlIgnoreAttribute]
    public CSectionCtrl mCtrl;

    [XmlIgnoreAttribute]
    protected CTrackInfo TrackInfo
    {
        get
        {
            CTrackDataLoader dataLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
            return dataLoader.TrackInfo;
        }

    }

    [XmlIgnoreAttribute]
    public float Time
    {
        get
        {
            // The tick is milliseconds; the setter truncates, so 1.2345 s gives tick 1234 and
            // reads back as 1.234.
            return (float)mTick / 1000;
        }
        set
        {
            mTick = (int)(value * 1000);
        }
    }

    [XmlIgnoreAttribute]
    public virtual int Grid
    {
        get
        {
            return mGrid;
        }
        // The grid is the source value; setting it recomputes the tick from the current track
        // timing.
        set
        {
            mGrid = value;
            Time = TrackInfo.GetTimeFromGrid(value);
        }
    }

    [XmlIgnoreAttribute]
    public float EndTime
    {
        get
        {
            return (float)mEndTick / 1000;
        }
        set
        {
            mEndTick = (int)(value * 1000);
        }
    }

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
    /// Recomputes both times from the stored grids using the given track info, so the grids stay
    /// fixed while the times follow it.
    /// </summary>
    public void _OnBPMDataModify(CTrackInfo trackInfo)
    {
        Time = trackInfo.GetTimeFromGrid(mGrid);
        EndTime = trackInfo.GetTimeFromGrid(mEndGrid);
    }
}
