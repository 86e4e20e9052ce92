/*
 * Waits for the track data to finish loading, then enters the play state that matches the hit mode
 * chosen in RoomSelectSongSys.
 */
using System;
using UnityEngine;


public class CRoomLoadingSys : CGameSystem
{
    public CRoomLoadingSys()
    {
    }

    public override bool SysEnter()
    {
        return false;
    }

    public override void SysUpdate()
    {
        // Polled on each update; the switch happens on the first update after LoadDone becomes
        // true.
        CTrackDataLoader pLoader = CGameRoot.GetGameSystem<CTrackDataLoader>();
        if (pLoader != null && pLoader.LoadDone)
        {
            SwitchToNextState();
        }
    }

    private void SwitchToNextState()
    {
        RoomSelectSongSys.RoomGameInfo gameInfo = CGameRoot.GetGameSystem<RoomSelectSongSys>().GameInfo;

        if (gameInfo.HitMode == RoomSelectSongSys.EHiteMode.ERhythmMode)
        {
            CGameRoot.SwitchToState(EStateType.RoomRhythmPlay);
        }
        else if (gameInfo.HitMode == RoomSelectSongSys.EHiteMode.EPapaMode)
        {
            CGameRoot.SwitchToState(EStateType.RoomPaPaPlay);
        }
        else
        {
            // Any hit mode other than the two handled here ends in an exception.
            throw new Exception();
        }
    }
}
