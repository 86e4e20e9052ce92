/*
 * Loads the behaviour config from a resource text asset on SysEnter and indexes it by id and by
 * domain. It then creates behaviour components on a character's root object and registers them
 * with the character's container, either for a whole domain or for one id. Removal by domain goes
 * through the container by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBehavSys :CGameSystem
{
	public const string cBehavCfgPath = "Config/BehavCfg";
	CBehavCfg mBehavCfg;
	Dictionary<uint, CBehavData> mIdMap = new Dictionary<uint, CBehavData> ();
	/// <summary>
	/// The array has one slot, so domain values cast to int must be 0; any other value throws when
	/// indexed.
	/// </summary>
	List<CBehavData>[] mDomainBehavList = new List<CBehavData>[1];
	
	public override bool SysEnter ()
	{
		TextAsset txt = (TextAsset)Resources.Load (cBehavCfgPath);
		mBehavCfg = CBehavCfg.Load (new System.IO.MemoryStream (txt.bytes));
		mIdMap.Clear ();
		for (int i = 0; i < 1; ++i) {
			if (mDomainBehavList [i] == null)
				mDomainBehavList [i] = new List<CBehavData> ();
			else
				mDomainBehavList [i].Clear ();
		}
		
		for (int i = 0; i < mBehavCfg.mList.Count; ++i) {
			// Dictionary.Add throws if two config entries share an id.
			mIdMap.Add (mBehavCfg.mList [i].mID, mBehavCfg.mList [i]);
			foreach (EBehavDomain domain in mBehavCfg.mList [i].mDomains) {
				mDomainBehavList [(int)domain].Add (mBehavCfg.mList [i]);
			}
		}
		
		return false;
	}
	
	public CBehavData GetBehavData (uint behavId)
	{
		if (mIdMap.ContainsKey (behavId)) {
			return mIdMap [behavId];
		}
		return null;
	}

	public void AttachDomainBehav(CCharacter character, EBehavDomain domain)
	{
		CBehavContainer container = character.BehavContainer;
		if (!Assert (container != null))
			return;
		
		// Each call adds new components. The container keeps the first one registered for an id,
		// so repeating the call leaves the extra components unregistered.
		foreach (CBehavData behavData in mDomainBehavList[(int)domain]) {
			CBehavBase behav = CreateBehav (behavData.mBehavClass, character.RootObj);
			behav.Initial (character, behavData);
			container.AttachBehav (behav);
		}
	}
	
	public void AttachBehav (CCharacter character, uint behavId)
	{
		CBehavContainer container = character.BehavContainer;
		if (!Assert (container != null))
			return;
		
		CBehavData data = GetBehavData (behavId);
		if (!Assert (data != null))
			return;
		CBehavBase behav = CreateBehav (data.mBehavClass, character.RootObj);
		behav.Initial (character, data);
		container.AttachBehav (behav);
	}
	
	//suppose go do AddComponent once, or addcommponent fail warning
	static CBehavBase CreateBehav (EBehavClass behavClass, GameObject go)
	{
		// Maps each behaviour class to its component type; an unlisted class throws.
		switch (behavClass) {
		case EBehavClass.Base:
			return go.AddComponent<CBehavBase> ();
		case EBehavClass.Once:
			return go.AddComponent<CBehavOnce> ();
		case EBehavClass.Last:
			return go.AddComponent<CBehavLast> ();
		case EBehavClass.Hold:
			return go.AddComponent<CBehavHold> ();
		case EBehavClass.Move:
			return go.AddComponent<CBehavMove> ();
		case EBehavClass.Navi:
			return go.AddComponent<CBehavNavi> ();
		case EBehavClass.Idles:
			return go.AddComponent<CBehavIdles> ();
		default:
			throw new Exception ();
		}
	}
	
	public void UnAttachDomainBehav(CCharacter character, EBehavDomain domain)
	{
		CBehavContainer container = character.BehavContainer;
		if (!Assert (container != null))
			return;
		// The container finalizes and forgets each id, but the components stay on the object.
		foreach (CBehavData behavData in mDomainBehavList[(int)domain]) {
			container.UnAttachBehav (behavData.mID);
		}
	}
}
