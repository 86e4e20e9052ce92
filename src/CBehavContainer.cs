using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a character's behaviours by ID and runs one at a time, queuing one more until the current
/// one can end.
/// </summary>
public class CBehavContainer:MonoBehaviour
{
	private CCharacter mCharacter;
	private Dictionary<uint, CBehavBase> mBehavMap = new Dictionary<uint, CBehavBase> ();

	private CBehavBase mCurExcBehav = null;
	
	private CBehavBase mNextExcBehav = null;
	
	public CCharacter Character {
		get { return mCharacter; }
	}
	
	public CBehavBase CurExcBehav {
		get { return mCurExcBehav; }
	}
	
	public CBehavBase NextExcBehav {
		get { return mNextExcBehav; }
	}
	
	public void AttachBehav (CBehavBase behav)
	{
		// A second behaviour with the same ID is ignored and stays unregistered.
		if (!mBehavMap.ContainsKey (behav.BehavID)) {
			mBehavMap.Add (behav.BehavID, behav);
		}
	}
	
	public void UnAttachBehav (uint behavID)
	{
		// Cleared first so Update never touches a finalized current behaviour.
		if (mCurExcBehav != null && mCurExcBehav.BehavID == behavID)
			mCurExcBehav = null;
		if (mNextExcBehav != null && mNextExcBehav.BehavID == behavID)
			mNextExcBehav = null;
		
		if (mBehavMap.ContainsKey (behavID)) {
			mBehavMap [behavID].BehavFinalize ();
			mBehavMap.Remove (behavID);
		}
	}

	// if next behav already exist , will tobe overrided
	// if next behav is the same behav as cur behav , will replay cur behav
	// when replay cur behav, stop behav is not supported , action may look unnatural
	
	public void DoExcBehav (uint behavID, object param = null)
	{
		if (!mBehavMap.ContainsKey (behavID))
			return;
		
		//cover next behav if exist 
		mNextExcBehav = null;
		
		// Starts at once only when nothing runs; otherwise only the latest request waits as next.
		if (mCurExcBehav == null || mCurExcBehav.BehavStatus == EBehavStatus.Idle) {
			CBehavBase behav = mBehavMap [behavID];
			behav.SetParam (param);
			mCurExcBehav = behav;
			mCurExcBehav.BehavStart (); //do action
		} else {
			mNextExcBehav = mBehavMap [behavID];
			mNextExcBehav.SetParam (param);
			
			//delay until cur behav leaveable
		}
	}
	
	/// <summary>
	/// Starts immediately, forcing the current behaviour to Idle without leave handling or end
	/// event.
	/// </summary>
	public void DoExcBehavIme (uint behavID, object param)
	{
		if (!mBehavMap.ContainsKey (behavID))
			return;
		
		if (mCurExcBehav != null && mCurExcBehav.BehavStatus != EBehavStatus.Idle)
			mCurExcBehav.ForceIdle ();
		
		CBehavBase behav = mBehavMap [behavID];
		behav.SetParam (param);
		mCurExcBehav = behav;
		mCurExcBehav.BehavStart ();
	}

	public CBehavBase GetBehav(uint behavID)
	{
		if (mBehavMap.ContainsKey (behavID))
			return mBehavMap [behavID];
		return null;
	}
	
	public void Initial (CCharacter character)
	{
		mCharacter = character;
	}
	
	/// <summary>
	/// Every non-idle behaviour is updated, not only the current one.
	/// </summary>
	public void Update ()
	{
		//autodetect current behav status 
		foreach (CBehavBase behav in mBehavMap.Values) {
			//when behav leaveable, update
			if (behav.BehavStatus != EBehavStatus.Idle)
				behav.BehavUpdate ();
		}
		
		if (mNextExcBehav != null) {
			//leave cur behav when next behav exists and cur behav leaveable
			if (mCurExcBehav != null && mCurExcBehav.BehavStatus == EBehavStatus.Last) {
				mCurExcBehav.BehavLeave ();
			}
			
			//toggle cur behav only when next behav exist and cur behav idle or absent
			if (mCurExcBehav == null || mCurExcBehav.BehavStatus == EBehavStatus.Idle) {
				mCurExcBehav = mNextExcBehav;
				mCurExcBehav.BehavStart ();
				mNextExcBehav = null;
			}
		}
	}
}
