/// <summary>
/// Keeps the local player's energy count and per-player energy gifting state in step with the
/// server. The login response sets self.energy.num and the self entry of giveEnergyPlayers, then
/// fires energyChangeDelegate. A gift response moves the recipient's next gift time, and CostEnergy
/// spends one unit on the client. PlayerSys fills friends' GiveEnergy entries from friend game
/// info, and the gift response writes into the recipient's existing entry.
/// </summary>
public class EnergySys : CGameSystem
{
    // param1: last value; param2 :new value
    public delegate void EnergyChangeDelegate(int lastNum, int num);

    public EnergySys.EnergyChangeDelegate energyChangeDelegate;

    /// <summary>
    /// Keyed by Player instance. Entries are replaced whole on each login or friend-info response,
    /// never merged.
    /// </summary>
    public System.Collections.Generic.Dictionary<Player, GiveEnergy> giveEnergyPlayers = new System.Collections.Generic.Dictionary<Player, GiveEnergy>();

    public override SEventData[] GetEventMap()
    {
        SEventData[] arEventMap = new SEventData[2]
        {
            new SEventData(csproto.csprotoMacros.CS_RES_ACCOUNT_LOGIN, OnNetResponse_AccountLogin),
            new SEventData(csproto.csprotoMacros.CS_RES_GIVE_FRIEND_LOVEPOINT, OnNetResponse_GiveFriendEnergy),
         };
        return arEventMap;
    }

    public override void SysInitial()
    {
        base.SysInitial();
    }

    public void SendRequest_GiveFriendEnergy(ulong id)
    {
        csproto.CSMsgReqBody reqBody = new csproto.CSMsgReqBody();
        reqBody.construct((csproto.csprotoMacros.CS_REQ_GIVE_FRIEND_LOVEPOINT));

        reqBody.stGiveFriendLovePoint.ullAccGid = id;
        CGameRoot.GetGameSystem<CNetSys>().SendMsg(reqBody, csproto.csprotoMacros.CS_REQ_GIVE_FRIEND_LOVEPOINT);
    }

    /// <summary>
    /// A nonzero dwResult logs a warning and returns true before any state changes. On success the
    /// delegate receives the same count as both old and new value. The self entry is built with 0
    /// as its server time.
    /// </summary>
    bool OnNetResponse_AccountLogin(IEvent evt)
    {
        CNetSysEvent arg = evt as CNetSysEvent;
        csproto.CSResAccountLogin loginRes = arg.mMsg.stBody.stAccLogin;

        if (loginRes.dwResult != 0)
        {
            UnityEngine.Debug.LogWarning("Result error: " + loginRes.dwResult + " (" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + ")");
            return true;
        }

        Self self = CGameRoot.GetGameSystem<PlayerSys>().self;

        self.energy.num = loginRes.stDetail.stAccInfo.stBasic.iLovePoint;

        giveEnergyPlayers[self] = new GiveEnergy(loginRes.stDetail.stAccInfo.chIsAccept, 0);

        if (energyChangeDelegate != null)
        {
            energyChangeDelegate(self.energy.num, self.energy.num);
        }
        return false;
    }

    /// <summary>
    /// A failed result, or an id missing from PlayerSys.players, logs a warning and changes
    /// nothing. Otherwise only nextGiveTime of the existing entry is updated, and acceptGive keeps
    /// its value.
    /// </summary>
    bool OnNetResponse_GiveFriendEnergy(IEvent evt)
    {
        CNetSysEvent arg = evt as CNetSysEvent;
        csproto.CSResGiveFriendLovePoint givePointRes = arg.mMsg.stBody.stGiveFriendLovePoint;
        if (givePointRes.iResult != 0)
        {
            UnityEngine.Debug.LogWarning("Result error: " + givePointRes.iResult + " (" + new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name + ")");
            return true;
        }

        Player player = null;
        if (!CGameRoot.GetGameSystem<PlayerSys>().players.TryGetValue(givePointRes.ullAccGid, out player))
        {
            UnityEngine.Debug.LogWarning("Player no found.");
            return true;
        }

        CGameRoot.GetGameSystem<EnergySys>().giveEnergyPlayers[player].nextGiveTime = CUtility.ServerTimeToLocalTime(givePointRes.dwGiveLovePointTime);

        return true;
    }

    /// <summary>
    /// A count of 0 or less is left as is, so this method never makes the count negative.
    /// </summary>
    public void CostEnergy()
    {
        Energy energy = CGameRoot.GetGameSystem<PlayerSys>().self.energy;
        if (energy.num <= 0)
        {
            return;
        }
        int lastNum = energy.num;
        --energy.num;
        if (energyChangeDelegate != null)
        {
            // The old value is read before the decrement, so listeners receive (old, old - 1).
            energyChangeDelegate(lastNum, energy.num);
        }
    }
}

public class GiveEnergy
{
    public bool acceptGive = false;
    // 赠送能量冷却时间
    public System.DateTime nextGiveTime = new System.DateTime();
    public GiveEnergy()
    { }
    /// <summary>
    /// acceptGive becomes true only when chIsAccept is exactly 0. The server time is converted to
    /// local time for CanGive to compare against.
    /// </summary>
    public GiveEnergy(sbyte chIsAccept, uint dwGiveEnergyTime)
    {
        acceptGive = chIsAccept == 0;
        nextGiveTime = CUtility.ServerTimeToLocalTime(dwGiveEnergyTime);
    }

    /// <summary>
    /// True only when GameTime.Now is strictly later than nextGiveTime. With the parameterless
    /// constructor that time is DateTime.MinValue, so giving is allowed at once.
    /// </summary>
    public bool CanGive
    {
        get { return GameTime.Now > nextGiveTime; }
    }
}
