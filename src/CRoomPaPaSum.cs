using csproto;
using UnityEngine;

/// <summary>
/// Game system for the results screen of a room match in PaPa mode; it holds no state and overrides
/// nothing.
/// </summary>
public class CRoomPaPaSum : CGameSystem
{
    public CRoomPaPaSum()
    {
    }
}
