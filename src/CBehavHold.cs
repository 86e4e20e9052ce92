/*
 * Runs a three-phase behaviour. On start it plays the first animations. After mDurations[0]
 * seconds it plays the second ones and enters Last. On leave it plays the third ones and returns
 * to Idle after mDurations[1] seconds. An optional parameter places and orients the object first.
 */
using UnityEngine;

public class CBehavHold :CBehavBase
{
	public override EBehavClass BehavClass {
		get { return EBehavClass.Hold; }
	}
	
	public override void BehavStart ()
	{
		if (mParam != null) {
			// The parameter must be an object[] holding a Vector3 position at 0 and a Vector3
			// facing direction at 1; any other shape throws on the cast.
			object[] aryArg = (object[])mParam;
			this.gameObject.transform.position = (Vector3)aryArg [0];
			this.gameObject.transform.rotation = Quaternion.LookRotation ((Vector3)aryArg [1]);
		}
		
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
				if (AniPaths.Count > 1) mCharacter.PlayAni (AniPaths [1]);
				if (ExpPaths.Count > 1) mCharacter.PlayHeadAni (ExpPaths [1]);
	
				SendEvt (ESysEvent.BehavLast);
				mStatus = EBehavStatus.Last;
				mLastTime = Time.time;
			}
		}
		if (mStatus == EBehavStatus.Leave) {
			// For example, with durations [0.5, 1.2] the status becomes Idle 1.2 seconds after
			// BehavLeave.
			if (Time.time - mLeaveTime > mBehavData.mDurations [1]) {
				SendEvt (ESysEvent.BehavEnd);
				mStatus = EBehavStatus.Idle;
			}
		}
	}
	
	public override void BehavLeave ()
	{
		// With a single duration there is no leave phase, so the behaviour ends at once.
		if (mBehavData.mDurations.Count > 1) {
			if (AniPaths.Count > 2) mCharacter.PlayAni (AniPaths [2]);
			if (ExpPaths.Count > 2) mCharacter.PlayHeadAni (ExpPaths [2]);

			SendEvt (ESysEvent.BehavLeave);
			mStatus = EBehavStatus.Leave;
			mLeaveTime = Time.time;
		} else {
			SendEvt (ESysEvent.BehavEnd);
			mStatus = EBehavStatus.Idle;
		}
	}
}
