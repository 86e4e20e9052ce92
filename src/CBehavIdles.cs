/*
 * Keeps the character in the Last state while it picks a random animation index, plays the
 * matching body and expression clips, and re-picks after that index's duration. An index with no
 * duration lasts 1 second.
 */
using UnityEngine;
using System;

public class CBehavIdles:CBehavLast
{
	int mCount;
	int mCurIdx;
	float mLastRandomTime;
	float mLastDuration;

	public override EBehavClass BehavClass {
		get { return EBehavClass.Idles; }
	}
	
	public override void BehavStart ()
	{
		mCount = AniPaths.Count;
		DoRandom ();
		
		SendEvt (ESysEvent.BehavLast);
		mStatus = EBehavStatus.Last;
		mStartTime = Time.time;
		mLastTime = Time.time;
	}

	void DoRandom ()
	{
		// The integer Range excludes its upper bound, so with 3 animations the index is 0, 1 or 2;
		// with none it is 0, and the count checks below skip playback.
		mCurIdx = UnityEngine.Random.Range (0, mCount);
		if (mCurIdx < AniPaths.Count)
			mCharacter.PlayAni (AniPaths [mCurIdx]);
		if (mCurIdx < ExpPaths.Count)
			mCharacter.PlayHeadAni (ExpPaths [mCurIdx]);

		mLastRandomTime = Time.time;
		if (mCurIdx < mBehavData.mDurations.Count)
			mLastDuration = mBehavData.mDurations [mCurIdx];
		else
			mLastDuration = 1;
	}
	
	public override void BehavUpdate ()
	{
		base.BehavUpdate ();
		if (Time.time - mLastRandomTime >= mLastDuration) DoRandom ();
	}
}
