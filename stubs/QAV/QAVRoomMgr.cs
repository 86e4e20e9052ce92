// Stand-in for the voice SDK's room manager (QAVRoomMgr): without the voice service no room can be entered.
public static class QAVRoomMgr
{
    public static bool EnterRoom(uint gameID, ulong linkID)
    {
        return false;
    }

    public static bool ExitRoom(ulong linkID)
    {
        return false;
    }

    public static bool SpeakStatusSet(ulong linkID, int type, bool speak)
    {
        return false;
    }
}
