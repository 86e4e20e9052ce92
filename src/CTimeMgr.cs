/*
 * Keeps one clock value that SysUpdate advances by Time.deltaTime only while playing, without
 * telling anyone; the CurTime setter, Play and Pause push each change to every registered object,
 * and Play hands over the current time for them to start from.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game clock. Setting CurTime seeks every registered ITimingable; Play and Pause start and
/// stop them together.
/// </summary>
public class CTimeMgr : CGameSystem
{
    private List<ITimingable> mTimingables = new List<ITimingable>();
    private float mCurTime = 0.0f;
    private bool mPlaying = false;

    public float CurTime
    {
        get { return mCurTime; }
        set
        {
            mCurTime = value;
            // The loop runs over a copy, so a timingable may register or unregister during the
            // call without breaking it.
            foreach (ITimingable timingable in mTimingables.ToArray())
            {
                timingable.CurTime = value;
            }
        }
    }

    public void Play()
    {
        mPlaying = true;
        foreach (ITimingable timingable in mTimingables.ToArray())
        {
            timingable.Play(mCurTime);
        }
    }

    public void Pause()
    {
        mPlaying = false;
        foreach (ITimingable timingable in mTimingables.ToArray())
        {
            timingable.Pause();
        }
    }

    public void RegisterTimingable(ITimingable timingable)
    {
        // Duplicates are skipped, so each object gets one call per change.
        if (!mTimingables.Contains(timingable))
        {
            mTimingables.Add(timingable);
        }
    }

    public void UnRegisterTimingable(ITimingable timingable)
    {
        mTimingables.Remove(timingable);
    }

    public override void SysUpdate()
    {
        if (mPlaying)
        {
            mCurTime += Time.deltaTime;
        }
    }
}
