/*
 * Holds one song's camera shots and trigger points. Each list is kept ordered by grid, and each
 * element's mIdx matches its list position after every add or sort. Time-window queries
 * binary-search a list with a reusable comparer that holds the query time, then walk forward until
 * a start time passes the window's end. When the tempo changes, every stored time is recomputed
 * from its grid through the track info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Xml.Serialization;

[System.Serializable]
public class CCameraStream : CTimeStream
{
    public string mSongName; 
    /// <summary>
    /// Public so it is serialized along with the stream; kept sorted by mGrid by _SortCams.
    /// </summary>
    public List<CCamData> mCamList = new List<CCamData>();
    public List<CTriggerData> mTriggerList = new List<CTriggerData>();

    /// <summary>
    /// One instance is shared by every camera query, and each call to GetCamEnumerator overwrites
    /// its mTime before searching.
    /// </summary>
    private CCameraBinarySeachComparer mBinarySeachSomparer = new CCameraBinarySeachComparer(0.0f);

    public class CCameraBinarySeachComparer : IComparer<CCamData>
    {
        public float mTime;
        public CCameraBinarySeachComparer(float time)
        {
            mTime = time;
        }

        /// <summary>
        /// BinarySearch is called with a null key and hands the list element as x, so y is ignored
        /// and only x is compared with mTime. The list is sorted by grid, so this only searches
        /// correctly while EndTime rises with grid.
        /// </summary>
        public int Compare(CCamData x, CCamData y)
        {
            if (x.EndTime < mTime)
            {
                return -1;
            }
            else if (x.EndTime == mTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    public class CTriggerBinarySeachComparer : IComparer<CTriggerData>
    {
        public float mTime;
        public CTriggerBinarySeachComparer(float time)
        {
            mTime = time;
        }

        /// <summary>
        /// Uses the same null-key convention as the camera comparer, but compares the trigger's
        /// start Time.
        /// </summary>
        public int Compare(CTriggerData x, CTriggerData y)
        {
            if (x.Time < mTime)
            {
                return -1;
            }
            else if (x.Time == mTime)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
    }

    private CTriggerBinarySeachComparer mTriggerBinarySeachSomparer = new CTriggerBinarySeachComparer(0.0f);

    public CCameraStream(){}

    public CCameraStream(string songName)
    {
        mSongName = songName;
    }

    /// <summary>
    /// Appends the shot, re-sorts the list by grid and renumbers it, so the new shot's mIdx
    /// reflects where it landed.
    /// </summary>
    public void _AddCamera(CCamData data)
    {
        mCamList.Add(data);
        _SortCams();
        _UpdateCamIdx();
    }

    public void _SortCams()
    {
        // List.Sort is not stable, so shots with equal grids may swap order; the renumbering
        // afterwards keeps mIdx equal to the position.
        mCamList.Sort(   delegate(CCamData data1, CCamData data2)
        {
            if (data1.mGrid > data2.mGrid)
            {
                return 1;
            }
            else if (data1.mGrid == data2.mGrid)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
        _UpdateCamIdx();
    }

    public void _UpdateCamIdx()
    {
        for (int i = 0; i < mCamList.Count; ++i)
        {
            mCamList[i].mIdx = i;
        }
    }

    /// <summary>
    /// Yields every shot that overlaps [startTime, endTime]: it finds the first shot whose EndTime
    /// reaches startTime, then stops at the first shot starting after endTime. Example: starts 0,
    /// 5, 10 with EndTimes 4, 8, 13 and window 6..11 give the shots at 5 and 10. The search only
    /// runs on the first MoveNext.
    /// </summary>
    public IEnumerator<CCamData> GetCamEnumerator(float startTime, float endTime)
    {
        mBinarySeachSomparer.mTime = startTime;
        int startIdx = mCamList.BinarySearch(null, mBinarySeachSomparer);
        if (startIdx < 0)
        {
            // A miss returns the complement of the first element that compares greater; an exact
            // hit returns any element that compares equal.
            startIdx = ~startIdx;
        }
        for (int i = startIdx; i < mCamList.Count; ++i)
        {
            // Breaking here relies on start times rising through the list, so later shots cannot
            // fall inside the window.
            if (mCamList[i].Time > endTime)
            {
                break;
            }
            yield return mCamList[i];
        }
    }

    public void _AddTrigger(CTriggerData data)
    {
        mTriggerList.Add(data);
        _SortTriggers();
        _UpdateCamIdx();
    }
    public void _SortTriggers()
    {
        mTriggerList.Sort(delegate(CTriggerData data1, CTriggerData data2)
        {
            if (data1.mGrid > data2.mGrid)
            {
                return 1;
            }
            else if (data1.mGrid == data2.mGrid)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
        _UpdateTriggerIdx();
    }

    public void _UpdateTriggerIdx()
    {
        for (int i = 0; i < mTriggerList.Count; ++i)
        {
            mTriggerList[i].mIdx = i;
        }
    }
    /// <summary>
    /// Works the same way for triggers, but it searches by trigger Time rather than an end time, so
    /// a trigger exactly at startTime is included.
    /// </summary>
    public IEnumerator<CTriggerData> GetTriggerEnumerator(float startTime, float endTime)
    {
        mTriggerBinarySeachSomparer.mTime = startTime;
        int startIdx = mTriggerList.BinarySearch(null, mTriggerBinarySeachSomparer);
        if (startIdx < 0)
        {
            startIdx = ~startIdx;
        }
        for (int i = startIdx; i < mTriggerList.Count; ++i)
        {
            if (mTriggerList[i].Time > endTime)
            {
                break;
            }
            yield return mTriggerList[i];
        }
    }

    /// <summary>
    /// Cam and trigger times are recomputed from grids.
    /// </summary>
    public void _OnBPMDataModify(CTrackInfo trackInfo)
    {
        // Only the times change here. List order and mIdx stay as they were, because sorting is
        // done by grid.
        for (int i = 0; i < mCamList.Count; ++i)
        {
            mCamList[i].Time = trackInfo.GetTimeFromGrid(mCamList[i].mGrid);
        }
        for (int i = 0; i < mTriggerList.Count; ++i)
        {
            mTriggerList[i].Time = trackInfo.GetTimeFromGrid(mTriggerList[i].mGrid);
        }
    }

    public void ClearAllData()
    {

    }
}
