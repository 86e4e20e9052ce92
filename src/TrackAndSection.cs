/*
 * Holds a song's timing data and converts between time, grid index and horizontal position. Time
 * is split into grids at cGridPerBeat per beat and four beats per section. Tempo starts at mBPM
 * and changes at each CBPMData entry; the list is kept sorted by grid, and each entry caches its
 * start time and x position. The conversions walk the sorted list adding up segment lengths, so
 * after edits _SortBPMs and _OnBPMDataModify must run before the cached values match. The class
 * round-trips through XML, and controller references are left out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

[System.Serializable]
public class CTrackInfo
{
    public const int cGridPerBeat = 24;

    public string mSongName;
    public float mStartDelay;
    public float mLength;

    /// <summary>
    /// At 100 BPM one grid lasts 60 / 100 / 24 = 0.025 s.
    /// </summary>
    public float mBPM = 100;
    public List<CBPMData> mBPMList = new List<CBPMData>();
    public List<CSectionData> mSectionList = new List<CSectionData>();

    public EVisualGridType mVisualGridType = EVisualGridType.G4;

    /// <summary>
    /// Writes UTF-8 XML; fields marked XmlIgnore, such as the controllers and the Time property,
    /// are not written.
    /// </summary>
    public static void Serialize(System.IO.Stream stream, CTrackInfo data)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(CTrackInfo));
        TextWriter textWriter = new StreamWriter(stream, System.Text.Encoding.UTF8);
        serializer.Serialize(textWriter, data);
    }

    public static CTrackInfo Deserialize(System.IO.Stream stream)
    {
        XmlSerializer deserializer = new XmlSerializer(typeof(CTrackInfo));
        return (CTrackInfo)deserializer.Deserialize(stream);
    }

    public int BeatPerSection
    {
        get { return 4; }
    }

    /// <summary>
    /// Grid index at the song's end, mLength seconds.
    /// </summary>
    public int MaxGrid
    {
        get { return GetGridFromTime(mLength); }
    }

    public int VisualGridPerBeat
    {
        get { return (int)mVisualGridType; }
    }

    /// <summary>
    /// Integer division of 24 by the visual grid type's numeric value; a value of 4 gives 6 grids
    /// per visual grid.
    /// </summary>
    public int GridPerVisualGrid
    {
        get { return cGridPerBeat / (int)mVisualGridType; }
    }

    /// <summary>
    /// Walks the tempo segments and stops at the first change that starts after time; a change
    /// starting exactly at time is taken. With mStartDelay 1, mBPM 100 and a change to 120 BPM at
    /// grid 40, the first segment spans 1.0 s, so grid 40 starts at 2.0 s. Time 2.51 then gives 40
    /// + (int)(0.51 / 0.0208) = 64. A negative time returns -1.
    /// </summary>
    public int GetGridFromTime(float time)
    {
        if (time < 0) return -1;

        float preBPM = mBPM;
        float beginTimeByBPM = mStartDelay;
        int beginGrid = 0;
        for (int i = 0; i < mBPMList.Count; ++i)
        {
            float gridTimeLength = (mBPMList[i].mGrid - beginGrid) * 60.0f / preBPM / cGridPerBeat;
            if (beginTimeByBPM + gridTimeLength > time)
            {
                break;
            }
            else
            {
                beginTimeByBPM += gridTimeLength;
                beginGrid = mBPMList[i].mGrid;
                preBPM = mBPMList[i].mBPM;
            }
        }
        return beginGrid + (int)((time - beginTimeByBPM) / (60.0f / preBPM / cGridPerBeat));
    }

    /// <summary>
    /// Tempo in force at a grid; a change placed exactly on that grid already counts.
    /// </summary>
    public float GetBPMFromGrid(int grid)
    {
        float bpm = mBPM;
        for (int i = 0; i < mBPMList.Count; ++i)
        {
            if (mBPMList[i].mGrid > grid) break;

            bpm = mBPMList[i].mBPM;
        }
        return bpm;
    }

    /// <summary>
    /// Compares against the cached mTick values in whole milliseconds, so it is only correct after
    /// _OnBPMDataModify has refreshed them; for example, 1.2345 s becomes 1234.
    /// </summary>
    public float GetBPMFromTime(float time)
    {
        int intTime = (int)(time * 1000);
        float bpm = mBPM;
        for (int i = 0; i < mBPMList.Count; ++i)
        {
            if (mBPMList[i].mTick > intTime) break;

            bpm = mBPMList[i].mBPM;
        }
        return bpm;
    }

    /// <summary>
    /// Inverse of GetGridFromTime, but changes are selected by grid: with the example data, grid 64
    /// gives 2.0 + 24 × 0.0208 ≈ 2.5 s.
    /// </summary>
    public float GetTimeFromGrid(int grid)
    {
        float preBPM = mBPM;
        float beginTimeByBPM = mStartDelay;
        int beginGrid = 0;
        for (int i = 0; i < mBPMList.Count; ++i)
        {
            float gridTimeLength = (mBPMList[i].mGrid - beginGrid) * 60.0f / preBPM / cGridPerBeat;
            if (mBPMList[i].mGrid > grid)
            {
                break;
            }
            else
            {
                beginTimeByBPM += gridTimeLength;
                beginGrid = mBPMList[i].mGrid;
                preBPM = mBPMList[i].mBPM;
            }
        }

        return beginTimeByBPM + (grid - beginGrid) * 60.0f / preBPM / cGridPerBeat; ;
    }

    /// <summary>
    /// Rounds up to a visual grid. With 6 grids per visual grid, a time at grid 40 gives visual
    /// grid 6, whose start at grid 36 lies earlier, so 7 is returned. A time exactly on a visual
    /// grid returns that grid.
    /// </summary>
    public int GetBiggerVisualGridFromTime(float time)
    {
        int curGrid = GetGridFromTime(time);
        // 保证时间对齐
        int curVisualGrid = curGrid / GridPerVisualGrid;
        float time2 = GetTimeFromGrid(curVisualGrid * GridPerVisualGrid);
        if (time2 >= time)
            return curVisualGrid;
        else return curVisualGrid + 1;
    }

    /// <summary>
    /// 按照BPM平铺至time时间处，获得该时刻的位置
    /// </summary>
    public float GetPosXFromTime(float time)
    {
        // Interpolates linearly between the cached (Time, mPosX) pairs, starting from (0, 0), and
        // past the last change extends at bpm units per second. With mBPM 100 and a change at 2.0
        // s and x 200 to 120 BPM, time 1 gives 100 and time 3 gives 200 + 1 × 120 = 320. Because x
        // grows by bpm per second, every beat is 60 units wide whatever the tempo.
        float lastPosX = 0;
        float lastTime = 0;
        float bpm = mBPM;
        for (int i = 0, imax = mBPMList.Count; i < imax; ++i)
        {
            if (mBPMList[i].Time > time)
            {
                return Mathf.Lerp(lastPosX, mBPMList[i].mPosX, (time - lastTime) / (mBPMList[i].Time - lastTime));
            }
            else
            {
                bpm = mBPMList[i].mBPM;
                lastPosX = mBPMList[i].mPosX;
                lastTime = mBPMList[i].Time;
            }
        }
        return (time - lastTime) * bpm + lastPosX;
    }

    /// <summary>
    /// Inverse of GetPosXFromTime using the same cached pairs: x 320 with the data above gives (320
    /// − 200) / 120 + 2 = 3 s.
    /// </summary>
    public float GetTimeFromX(float x)
    {
        float lastPosX = 0;
        float lastTime = 0;
        float bpm = mBPM;
        for (int i = 0, imax = mBPMList.Count; i < imax; ++i)
        {
            if (mBPMList[i].mPosX > x)
            {
                return Mathf.Lerp(lastTime, mBPMList[i].Time, (x - lastPosX) / (mBPMList[i].mPosX - lastPosX));
            }
            else
            {
                bpm = mBPMList[i].mBPM;
                lastPosX = mBPMList[i].mPosX;
                lastTime = mBPMList[i].Time;
            }
        }
        return (x - lastPosX) / bpm + lastTime;
    }

    public void _AddBPM(CBPMData data)
    {
        mBPMList.Add(data);
        _SortBPMs();
    }

    /// <summary>
    /// Orders changes by grid and renumbers mIdx; cached Time and mPosX are not recomputed here,
    /// which is left to _OnBPMDataModify.
    /// </summary>
    public void _SortBPMs()
    {
        mBPMList.Sort(
            delegate(CBPMData bpm1, CBPMData bpm2)
            {
                if (bpm1.mGrid > bpm2.mGrid) return 1;
                else if (bpm1.mGrid == bpm2.mGrid) return 0;
                else return -1;
            });
        _UpdateIdx();
    }

    void _UpdateSectionIdx()
    {
        for (int i = 0; i < mSectionList.Count; ++i)
        {
            mSectionList[i].mIdx = i;
        }
    }

    /// <summary>
    /// List.Sort is not stable, so two sections on the same grid may swap places; mIdx is
    /// reassigned afterwards either way.
    /// </summary>
    void _SortSectionList()
    {
        mSectionList.Sort(
            delegate(CSectionData note1, CSectionData note2)
            {
                if (note1.mGrid > note2.mGrid) return 1;
                else if (note1.mGrid == note2.mGrid) return 0;
                else return -1;
            });
        _UpdateSectionIdx();
    }

    public void _AddSection(CSectionData data)
    {
        mSectionList.Add(data);
        _SortSectionList();
    }

    public void _UpdateIdx()
    {
        for (int i = 0; i < mBPMList.Count; ++i)
        {
            mBPMList[i].mIdx = i;
        }
    }

    /// <summary>
    /// Walks tempo segments from the one containing startTime up to endTime. For each segment it
    /// first yields a BPMChange entry, then one entry per grid, so a segment's first grid appears
    /// twice. Listing begins at that segment's first grid, not at startTime. Grids are classified
    /// in order: every 96th is Section, every 24th Beat, every visual-grid step VisualGrid, and the
    /// rest Grid. With 6 per visual grid, grids 96, 48, 30 and 31 become Section, Beat, VisualGrid
    /// and Grid.
    /// </summary>
    public IEnumerator<SEnumGridData> GetGridEnumerator(float startTime, float endTime)
    {
        SEnumGridData ret = new SEnumGridData();
        int endGrid = GetGridFromTime(endTime);

        float curBPM = mBPM;
        float curBPMStartTime = mStartDelay;
        int curBPMIdx = -1;

        int curStartGrid = 0;

        int i = 0;
        for (; i < mBPMList.Count; ++i)
        {
            float curDeltaTime = (mBPMList[i].mGrid - curStartGrid) * 60.0f / (float)curBPM / cGridPerBeat;
            if (curBPMStartTime + curDeltaTime > startTime)
            {
                break;
            }
            else
            {
                curBPMStartTime += curDeltaTime;
                curStartGrid = mBPMList[i].mGrid;
                curBPM = mBPMList[i].mBPM;
                curBPMIdx = i;
            }
        }

        int nextBPMGrid = endGrid;
        // Upper bound of the first listed segment: the next change's grid, or endGrid when none
        // follows.
        if (curBPMIdx + 1 < mBPMList.Count)
        {
            nextBPMGrid = mBPMList[curBPMIdx + 1].mGrid;
        }

        while (curStartGrid < endGrid)
        {
            int grid = 0;
            int totolGrid = grid;
            if (curBPMIdx >= 0 && curBPMIdx < mBPMList.Count)
            {
                totolGrid += mBPMList[curBPMIdx].mGrid;
            }
            float gridTimeLength = 60.0f / curBPM / cGridPerBeat;
            float gridTime = curBPMStartTime + gridTimeLength * grid;
            ret.mGridType = EEnumGridType.BPMChange;

            ret.mGridTime = gridTime;
            ret.mGrid = totolGrid;
            ret.mSection = totolGrid / cGridPerBeat / BeatPerSection;
            ret.mCurBPM = curBPM;
            yield return ret;

            while (totolGrid < nextBPMGrid)
            {
                ret.mGridType = EEnumGridType.Grid;

                if (totolGrid % (cGridPerBeat * BeatPerSection) == 0)
                {
                    ret.mGridType = EEnumGridType.Section;
                }
                else if (totolGrid % cGridPerBeat == 0)
                {
                    ret.mGridType = EEnumGridType.Beat;
                }
                else if (totolGrid % (cGridPerBeat / VisualGridPerBeat) == 0)
                {
                    ret.mGridType = EEnumGridType.VisualGrid;
                }

                ret.mGridTime = gridTime;
                ret.mGrid = totolGrid;
                ret.mSection = totolGrid / cGridPerBeat / BeatPerSection;
                ret.mCurBPM = curBPM;
                yield return ret;

                grid += 1;
                gridTime = curBPMStartTime + gridTimeLength * grid;
                totolGrid = grid;
                if (curBPMIdx >= 0 && curBPMIdx < mBPMList.Count)
                {
                    totolGrid += mBPMList[curBPMIdx].mGrid;
                }
                if (totolGrid > endGrid) break;
            }

            // Advances to the next change; its start time is the previous start plus the finished
            // segment's length at the old tempo. Past the last change, enumeration stops.
            curBPMIdx++;
            if (curBPMIdx < mBPMList.Count)
            {
                curBPMStartTime += (mBPMList[curBPMIdx].mGrid - curStartGrid) * 60.0f / (float)(curBPM) / cGridPerBeat;
                curBPM = mBPMList[curBPMIdx].mBPM;
                curStartGrid = mBPMList[curBPMIdx].mGrid;

                nextBPMGrid = endGrid;
                if (curBPMIdx + 1 < mBPMList.Count)
                {
                    nextBPMGrid = mBPMList[curBPMIdx + 1].mGrid;
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Destroys the change's scene object, removes it, then re-sorts and renumbers; cached times of
    /// later changes still need _OnBPMDataModify.
    /// </summary>
    public void _DelBPMData(CBPMData bpmData)
    {
        if (bpmData.mCtrl != null)
        {
            GameObject.Destroy(bpmData.mCtrl.gameObject);
        }
        mBPMList.Remove(bpmData);
        _SortBPMs();
    }

    /// <summary>
    /// Does nothing for a section that is not in the list.
    /// </summary>
    public void _DelSec(CSectionData data)
    {
        if(mSectionList.Contains(data))
        {
            if (data.mCtrl != null)
            {
                GameObject.Destroy(data.mCtrl.gameObject);
            }
            mSectionList.Remove(data);
        }
    }

    /// <summary>
    /// Refreshes cached times and positions so the saved mTick and mPosX agree with the grids and
    /// tempos.
    /// </summary>
    public void PreSave()
    {
        _OnBPMDataModify();
    }

    /// <summary>
    /// Recomputes each change's start time and x position from the grids and tempos in list order,
    /// so the list must already be sorted. With mStartDelay 1, mBPM 100 and a change at grid 40,
    /// the first segment lasts 1.0 s, giving Time 2.0 and mPosX 100 + 1.0 × 100 = 200. Each section
    /// then updates itself from the refreshed data.
    /// </summary>
    public void _OnBPMDataModify()
    {
        float preBPM = mBPM;
        float beginTimeByBPM = mStartDelay;
        int beginGrid = 0;
        float beginPosX = mStartDelay * preBPM;
        for (int i = 0; i < mBPMList.Count; ++i)
        {
            float gridTimeLength = (mBPMList[i].mGrid - beginGrid) * 60.0f / preBPM / cGridPerBeat;
            beginTimeByBPM += gridTimeLength;
            beginPosX += gridTimeLength * preBPM;
            beginGrid = mBPMList[i].mGrid;
            preBPM = mBPMList[i].mBPM;
            mBPMList[i].Time = beginTimeByBPM;
            mBPMList[i].mPosX = beginPosX;
        }

        foreach (var section in mSectionList)
        {
            section._OnBPMDataModify(this);
        }
    }
}

/// <summary>
/// Lets List.BinarySearch find a change by time in the grid-sorted list. Each probe converts a grid
/// with GetTimeFromGrid, which walks the list. Only an exactly equal float time counts as a hit;
/// otherwise BinarySearch returns the bitwise complement of the insertion point.
/// </summary>
public class CBPMDataBinarySeachComparer : IComparer<CBPMData>
{
    public float mTime;
    public CTrackInfo mTrackInfo;

    public CBPMDataBinarySeachComparer(float time,CTrackInfo trackInfo)
    {
        mTime = time;
        mTrackInfo = trackInfo;
    }

    /// <summary>
    /// Ranks the list element x by its time against mTime and ignores the search value y, for use
    /// with BinarySearch over a grid-sorted list.
    /// </summary>
    public int Compare(CBPMData x, CBPMData y)
    {
        float time = mTrackInfo.GetTimeFromGrid(x.mGrid);
        if (time < mTime)
            return -1;
        else if (time == mTime)
            return 0;
        return 1;
    }
}

/// <summary>
/// One tempo change: from grid mGrid onward the tempo is mBPM. mTick and mPosX cache its start time
/// and x position as filled by _OnBPMDataModify, and mIdx is its position after the last sort.
/// </summary>
[System.Serializable]
public class CBPMData
{
    public int mIdx;

    public int mGrid;
    public float mBPM;
    public int mTick;
    public float mPosX;

    [XmlIgnore]
    public CBPMChangeCtrl mCtrl;

    /// <summary>
    /// Seconds view over mTick, excluded from XML so only mTick is saved. The setter truncates to
    /// whole milliseconds, so 2.0025 s is stored as 2002.
    /// </summary>
    [XmlIgnore]
    public float Time
    {
        get { return mTick / 1000.0f; }
        set { mTick = (int)(value * 1000); }
    }
    
}
