/*
 * Compares notes with a fixed time, looking only at the second argument's EndTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRhyNoteBinarySeachComparer : IComparer<CRhyNoteBase>
{
    public float mTime;
    public CRhyNoteBinarySeachComparer(float time)
    {
        mTime = time;
    }
    /// <summary>
    /// x is never read; the result is -1, 0 or 1 as y's EndTime is above, equal to or below mTime,
    /// e.g. mTime 2 and EndTime 2.5 gives -1.
    /// </summary>
    public int Compare(CRhyNoteBase x, CRhyNoteBase y)
    {
        if (y.EndTime > mTime)
        {
            return -1;               
        }
        else if (y.EndTime == mTime)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
}
