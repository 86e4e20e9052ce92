/*
 * Turns a horizontal drag into a hit-mode step on RoomSelectSongSys: a positive x delta moves
 * left, zero or negative moves right.
 */
using UnityEngine;

public class HitModelCtrl : CBaseUICtrl
{
	 public UISprite m_bgSprite;
	 public UILabel  m_songModeName;
	 void Start () {
 }
 void Update () {
	 
}
void OnDrag(Vector2 delta)
{
	RoomSelectSongSys selectSongSys = CGameRoot.GetGameSystem<RoomSelectSongSys>();
	if(delta.x > 0)
	{
		selectSongSys.hitModeSelectMoveLeft();
        
	}
	else
	{
		selectSongSys.hitModeSelectMoveRight();
        
	} 
}
}
