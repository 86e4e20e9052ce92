/*
 * Forwards tail-handle moves to the long-note controller and then refreshes it.
 */
using UnityEngine;

public class CLongTailCtrl : CBaseCtrl {
	
	public CNoteLongCtrl mLongCtrl;
	
	public override void OnMove()
	{
		base.OnMove();
		mLongCtrl.OnTailMove();
		mLongCtrl.UpdateObjByData();
	}
}
