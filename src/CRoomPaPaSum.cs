using csproto;
using UnityEngine;

/// <summary>
/// Game system for the results screen of a room match in PaPa mode; it shows the room results and
/// leads back to the waiting room as the rhythm results do.
/// </summary>
public class CRoomPaPaSum : CRoomRhythmSum
{
    public CRoomPaPaSum()
    {
    }
}
