/*
 * Forwards tail-handle moves to the slide controller and then refreshes it.
 */
using UnityEngine;

public class CLongSlideTailCtrl : CBaseCtrl {
	
	public CNoteLongSlideCtrl mSlideCtrl;
	
	public override void OnMove()
	{
		base.OnMove();
		mSlideCtrl.OnTailMove();
		mSlideCtrl.UpdateObjByData();
	}
}
