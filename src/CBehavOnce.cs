/*
 * Plays the first clips once in the Start state, then after mDurations[0] seconds sends BehavEnd
 * and returns to Idle. It never enters Last, so the container never calls BehavLeave on it and
 * waits for it to idle before starting a queued behaviour.
 */
using UnityEngine;

public class CBehavOnce:CBehavBase
{
	public override EBehavClass BehavClass {
		get { return EBehavClass.Once; }
	}
	
	public override void BehavStart ()
	{
		if (AniPaths.Count > 0) mCharacter.PlayAni (AniPaths [0]);
		if (ExpPaths.Count > 0) mCharacter.PlayHeadAni (ExpPaths [0]);
		
		SendEvt (ESysEvent.BehavStart);
		mStatus = EBehavStatus.Start;
		mStartTime = Time.time;
	}
	
	public override void BehavUpdate ()
	{
		if (mStatus == EBehavStatus.Start) {
			if (Time.time - mStartTime > mBehavData.mDurations [0]) {
				SendEvt (ESysEvent.BehavEnd);
				mStatus = EBehavStatus.Idle;
			}
		}
	}
}
