/*
 * Provides the base component for one character behaviour. Initial binds the character and its
 * config record, loads that behaviour's animations for the character's gender, and resets the
 * status to Idle. Subclasses override BehavStart, BehavUpdate and BehavLeave to move mStatus
 * through its phases. SendEvt broadcasts each phase change through the event manager, with this
 * component as sender. BehavFinalize unloads the resources when the behaviour is detached.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBehavBase:MonoBehaviour
{
	protected CCharacter mCharacter;
	protected CBehavData mBehavData;
	protected object mParam;
	
	/// <summary>
	/// Time.time stamps that subclasses compare against the configured durations to decide when a
	/// phase is over.
	/// </summary>
	protected float mStartTime;
	protected float mLastTime;
	protected float mLeaveTime;
	protected EBehavStatus mStatus = EBehavStatus.Idle;
	
	public CCharacter Character {
		get { return mCharacter; }
	}
	
	public virtual EBehavClass BehavClass {
		get { return EBehavClass.Base; }
	}
	
	public uint BehavID {
		get { return mBehavData.mID; }
	}
	
	public EBehavStatus BehavStatus {
		get { return mStatus; }
	}
	
	/// <summary>
	/// Must run before AniPaths, ExpPaths or BehavID are read, because they dereference mCharacter
	/// and mBehavData.
	/// </summary>
	public virtual void Initial (CCharacter character, CBehavData behavData)
	{
		mCharacter = character;
		mBehavData = behavData;
		AttachRes ();
		mStatus = EBehavStatus.Idle;
	}
	
	public object Param {
		get { return mParam; }
	}
	
	public void SetParam (object param)
	{
		mParam = param;
	}
	
	protected virtual void AttachRes ()
	{
		// Skips loading if Initial got a null character or data, which keeps the gender lookup in
		// AniPaths from failing.
		if (mCharacter == null || mBehavData == null)
			return;
		
		for (int i = 0; i < AniPaths.Count; ++i) {
			mCharacter.LoadAnimation (AniPaths [i]);
		}
		for (int i = 0; i < ExpPaths.Count; ++i) {
			mCharacter.LoadExpAnimation (ExpPaths [i]);
		}
	}
	
	public void BehavFinalize ()
	{
		UnAttachRes ();
	}
	
	protected virtual void UnAttachRes ()
	{
		if (mCharacter == null || mBehavData == null)
			return;
		
		for (int i = 0; i < AniPaths.Count; ++i) {
			mCharacter.UnLoadAnimation (AniPaths [i]);
		}
	}
	
	public void SendEvt (ESysEvent behavEvt)
	{
		CEventMgr entSys = CGameRoot.GetGameSystem<CEventMgr> ();
		entSys.TriggerEvent (new CSystemEvent (behavEvt, this, null));
	}
	
	public virtual void BehavStart ()
	{
	}
	
	public virtual void BehavLeave ()
	{
	}
	
	public virtual void BehavUpdate ()
	{
	}
	
	/// <summary>
	/// Jumps straight to Idle without sending any event or playing a leave animation, so that
	/// another behaviour can start at once.
	/// </summary>
	public virtual void ForceIdle ()
	{
		mStatus = EBehavStatus.Idle;
	}
	
	public List<string> AniPaths {
		// Any Gender other than Female gets the male list.
		get { return mCharacter.Gender==CommonEnum.Sex.Female ? mBehavData.mFemaleAniPaths : mBehavData.mMaleAniPaths; }
	}

	public List<string> ExpPaths {
		get { return mCharacter.Gender==CommonEnum.Sex.Female ? mBehavData.mFemaleExpPaths : mBehavData.mMaleExpPaths; }
	}
}
