/*
 * Runs an open-ended behaviour. Start plays the first clips and goes straight to Last. It stays
 * there until BehavLeave ends it immediately with Idle, which the container does once another
 * behaviour is queued.
 */
using UnityEngine;

public class CBehavLast:CBehavBase
{
	public override EBehavClass BehavClass {
		get { return EBehavClass.Last; }
	}
	
	public override void BehavStart ()
	{
		if (AniPaths.Count > 0) mCharacter.PlayAni (AniPaths [0]);
		if (ExpPaths.Count > 0) mCharacter.PlayHeadAni (ExpPaths [0]);
		
		SendEvt (ESysEvent.BehavLast);
		mStatus = EBehavStatus.Last;
		mStartTime = Time.time;
		mLastTime = Time.time;
	}
	
	public override void BehavLeave ()
	{
		SendEvt (ESysEvent.BehavEnd);
		mStatus = EBehavStatus.Idle;
	}
}
