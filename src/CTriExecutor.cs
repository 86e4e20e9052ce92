/*
 * Base component for trigger-driven behaviours: when enabled it waits until the event manager
 * exists, registers _OnTrigger for the chosen event, and filters incoming trigger events by avatar
 * and parameters before calling the subclass's OnTrigger. TriggerEvtStart acts as "no event", and
 * nothing is registered for it. mRegistedEvent records which event was last set up, so editor
 * re-registration and avatar-behaviour mode know what to detach.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class CTriExecutor : MonoBehaviour
{
	[System.NonSerialized]
	public bool mIsTriByAvatarBehav = false;
	[System.NonSerialized]
	public ulong mUin = 0;
	
    public ETriggerEvent mTrigerEvent = ETriggerEvent.TriggerEvtStart;
    public List<int> mSelectParams = new List<int>();

    /// <summary>
    /// The event this instance last registered for; it differs from mTrigerEvent only after an
    /// inspector edit, until ReRegisterEvt reconciles the two.
    /// </summary>
    private ETriggerEvent mRegistedEvent = ETriggerEvent.TriggerEvtStart;

    protected virtual void OnEnable()
    {
        StartCoroutine(Register());
    }
    /// <summary>
    /// Polls one frame at a time until CEventMgr is available and gives up at once if there is no
    /// game root; in avatar-behaviour mode it returns before registering and leaves mRegistedEvent
    /// untouched.
    /// </summary>
    IEnumerator Register()
    {
        if (CGameRoot.Instance == null)

        {
            yield break;
        }
        CEventMgr eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
        while (eventMgr == null)
        {
            yield return -1;
            eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
        }

		if( mIsTriByAvatarBehav )
			yield break;
		else if (mTrigerEvent != ETriggerEvent.TriggerEvtStart)
        {
            eventMgr.AddListener((int)mTrigerEvent, new DGameEventHandle(_OnTrigger), this.gameObject);
        }
        mRegistedEvent = mTrigerEvent;
    }
	
    public void SetAvatarUin(ulong uin)
    {
        mUin = uin;
    }
	
	/// <summary>
	/// Switches to avatar-behaviour mode and detaches any listener that Register already added, so
	/// later events of that type no longer reach _OnTrigger through the event manager.
	/// </summary>
	public void SetTriByAvatarBehav()
	{
		mIsTriByAvatarBehav = true;
		
		if (mRegistedEvent != ETriggerEvent.TriggerEvtStart)
        {
            CEventMgr eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
			if( eventMgr != null )
				eventMgr.DetachListener((int)mTrigerEvent, new DGameEventHandle(_OnTrigger));
        }
	}
	
    /// <summary>
    /// The game-root check avoids looking up the event manager once the root is gone.
    /// </summary>
    void OnDisable()
    {
        if (mTrigerEvent != ETriggerEvent.TriggerEvtStart
            && CGameRoot.Instance != null)
        {
            CEventMgr eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
            if (eventMgr != null)
                eventMgr.DetachListener((int)mTrigerEvent, new DGameEventHandle(_OnTrigger));
        }
    }

    #region Editor Related
    /// <summary>
    /// Moves the listener from the previously registered event to the one now set in the inspector;
    /// when the two are equal, or there is no event manager, it does nothing.
    /// </summary>
    public void ReRegisterEvt()
    {
        CEventMgr eventMgr = CGameRoot.GetGameSystem<CEventMgr>();
        if (CUtility.Assert(eventMgr != null, "Can not find EventMgr, Only used in playing mode")
            && mRegistedEvent != mTrigerEvent)
        {
            if (mRegistedEvent != ETriggerEvent.TriggerEvtStart)
            {
                eventMgr.DetachListener((int)mRegistedEvent, new DGameEventHandle(_OnTrigger));
            }
            if (mTrigerEvent != ETriggerEvent.TriggerEvtStart)
            {
                eventMgr.AddListener((int)mTrigerEvent, new DGameEventHandle(_OnTrigger), this.gameObject);
            }
            mRegistedEvent = mTrigerEvent;
            Debug.Log(string.Format("Re Register {0}", this));
        }
    }
    #endregion

    /// <summary>
    /// The avatar filter applies only when the event is marked relAvatarOnly and this executor has
    /// a nonzero uin. Parameters are then compared position by position over the shorter of the two
    /// lists: mSelectParams {2,5} against event params {2,7,9} fails at index 1, while an empty
    /// mSelectParams accepts any event. The handler returns false whether or not it fires.
    /// </summary>
    public bool _OnTrigger(IEvent evt)
    {
        CTriggerEvent triEvt = (CTriggerEvent)evt;
        bool doTrigger = true;
        if (triEvt.relAvatarOnly && mUin != 0 && triEvt.avatarUin != mUin)
        {
            doTrigger = false;
        }
        for (int i = 0; i < mSelectParams.Count && i < triEvt.param.Length; ++i)
        {
            if (mSelectParams[i] != triEvt.param[i])
            {
                doTrigger = false;
                break;
            }
        }
        if (doTrigger)
        {
            OnTrigger(triEvt);
        }
        return false;
    }

    /// <summary>
    /// Subclasses put their action here; it runs only for events that passed the filters in
    /// _OnTrigger.
    /// </summary>
    protected virtual void OnTrigger(CTriggerEvent triEvt)
    { }
}
