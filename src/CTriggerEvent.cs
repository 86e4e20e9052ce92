/// <summary>
/// A trigger event. With relAvatarOnly it concerns only the avatar avatarUin. param holds the
/// values executors select on (never null) and is also the second event parameter; the first is
/// param1.
/// </summary>
public class CTriggerEvent : CEvent
{
    public ulong avatarUin;
    public bool relAvatarOnly;
    public int[] param;

    public CTriggerEvent(ETriggerEvent evt)
        : this(evt, 0, false, 0, null)
    {
    }

    public CTriggerEvent(ETriggerEvent evt, ulong uin, bool relAvatar)
        : this(evt, uin, relAvatar, 0, null)
    {
    }

    public CTriggerEvent(ETriggerEvent evt, ulong uin, bool relAvatar, int param1, int[] selParams)
        : base((int)evt, param1, selParams != null ? selParams : new int[0])
    {
        avatarUin = uin;
        relAvatarOnly = relAvatar;
        param = (int[])GetParam2();
    }
}
