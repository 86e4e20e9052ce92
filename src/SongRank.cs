/*
 * Turns server ranking responses into lists of id, score and song entries held in static maps
 * shared by every instance, and finds a guide entry whose song can be downloaded. GetGuildSongInfo
 * runs as a coroutine: for each guide entry it first waits for the song detail, then for the
 * download info, and stores the first entry that ends with a non-empty download URL in guild.
 */
using System.Collections.Generic;
using System.Collections;
using csproto;

public class SongRank : UnityEngine.MonoBehaviour
{
    public class PlayerData
    {
        public ulong id;
        public ulong score;
        public ulong songid;
    }

    /// <summary>
    /// Set only by GetGuildSongInfo on success; if no entry qualifies it keeps its previous value.
    /// </summary>
    public PlayerData guild;
    /// <summary>
    /// Keyed by the response's rank ID; each list keeps the response order.
    /// </summary>
    public static Dictionary<uint, List<PlayerData>> mapWorldScore = new Dictionary<uint, List<PlayerData>>();
    public static Dictionary<uint, List<PlayerData>> mapFriendScore = new Dictionary<uint, List<PlayerData>>();
    /// <summary>
    /// Read by GetGuildSongInfo, keyed by song resource ID.
    /// </summary>
    public static Dictionary<uint, List<PlayerData>> mapGuide = new Dictionary<uint, List<PlayerData>>();

    public void Record(Dictionary<uint, List<PlayerData>> map, csproto.CSResGlobalRankNew response)
    {
        if (map == null)
        {
            return;
        }
        if (response == null)
        {
            return;
        }
        List<PlayerData> list = new List<PlayerData>();
        // Replaces any earlier list for this rank ID, even when the response has zero entries.
        map[response.dwRankID] = list;
        for (int i = 0; i < response.bDataNum; i++)
        {
            var record = response.astRankList[i];
            PlayerData item = new PlayerData();
            item.id = record.ullAccGid;
            item.score = record.ullValue;
            // The song id comes from the record's reserved field.
            item.songid = record.ullReserved1;
            list.Add(item);
        }
    }

    public void Record(CSResGetFriendSongScore response)
    {
        if (response == null)
        {
            return;
        }
        List<PlayerData> list = new List<PlayerData>();
        // Keyed by song resource ID; a new response discards the previous friend list for that
        // song.
        mapFriendScore[(uint)response.iSongResID] = list;
        for (int i = 0; i < response.wCount; i++)
        {
            var record = response.astFriendSongScore[i];
            PlayerData item = new PlayerData();
            item.id = record.ullAccountGID;
            item.score = (ulong)record.iHighScore;
            list.Add(item);
        }
        // Sorts by score, highest first: scores 5, 9, 7 become 9, 7, 5.
        list.Sort(delegate (PlayerData obj1, PlayerData obj2) {
            return obj2.score.CompareTo(obj1.score);
        });
    }

    public IEnumerator GetGuildSongInfo(uint unResid)
    {
        if (!mapGuide.ContainsKey(unResid))
        {
            yield break;
        }
        var playSys = CGameRoot.GetGameSystem<PlayerSys>();
        foreach (var guide in mapGuide[unResid])
        {

            var player = playSys.GetPlayer(guide.id);
            // Loading the detail must finish first, because the download step below needs the
            // WebSongInfo it adds.
            yield return StartCoroutine(GetSongInfo(player, guide.songid));
            WebSongInfo songInfo;
            if (!player.SelfSongDetail.TryGetValue(guide.songid, out songInfo))
            {
                continue;
            }
            yield return StartCoroutine(GetDownloadInfo(songInfo));
            if (string.IsNullOrEmpty(songInfo.DownloadUrl))
            {
                continue;
            }
            guild = guide;
            break;
        }
    }
    IEnumerator GetSongInfo(Player player, ulong songid)
    {
        // Already cached details skip the network request.
        if (player.SelfSongDetail.ContainsKey(songid))
        {
            yield break;
        }

        bool response = false;
        CPlayerInfoSys info = CGameRoot.GetGameSystem<CPlayerInfoSys>();
        List<ulong> listSongID = new List<ulong>();
        listSongID.Add(songid);
        // The success flag is ignored; the caller checks SelfSongDetail afterwards instead.
        info.NetRequest_ReqSongDetailAndWaiting(listSongID, player.id, (bool success, CNetSysEvent netEvt) =>
        {
            response = true;
        });

        // Yields once per frame, and only ends after the callback has run.
        while (!response)
        {
            yield return null;
        }
    }

    IEnumerator GetDownloadInfo(WebSongInfo songInfo)
    {
        if (!string.IsNullOrEmpty(songInfo.DownloadUrl))
        {
            yield break;
        }
        bool response = false;
        // Only completion is tracked here; the caller reads DownloadUrl afterwards.
        songInfo.GetDownloadInfo((bool success, string strUrl, ulong ullSongGid) =>
        {
            response = true;
        });

        while (!response)
        {
            yield return null;
        }
    }
}
