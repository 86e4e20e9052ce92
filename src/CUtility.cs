using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Helpers shared by the systems: TDR string fields, server time, name cutting, tips.
/// </summary>
public static class CUtility
{
    private const string cTipsPrefabPath = "UI/Common/TipsUI";
    private const string cLevelUpPrefabPath = "UI/LevelUp/LevelUpUI";
    // szRoomName holds 30 bytes with its terminating 0.
    private const int cCutStringMaxBytes = 29;

    private static readonly DateTime cServerTimeBase = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    #region TDR字符串
    /// <summary>
    /// A TDR string field holds UTF-8 bytes ended by 0.
    /// </summary>
    public static string TdrBytesToString(this byte[] bytes)
    {
        if (bytes == null)
        {
            return string.Empty;
        }
        int len = Array.IndexOf(bytes, (byte)0);
        if (len < 0)
        {
            len = bytes.Length;
        }
        return Encoding.UTF8.GetString(bytes, 0, len);
    }

    /// <summary>
    /// Writes str as UTF-8 ended by 0; a string that does not fit is cut at a whole character.
    /// </summary>
    public static void StringToTdrBytes(byte[] dest, string str)
    {
        Array.Clear(dest, 0, dest.Length);
        if (string.IsNullOrEmpty(str) || dest.Length == 0)
        {
            return;
        }
        byte[] src = Encoding.UTF8.GetBytes(str);
        int len = Math.Min(src.Length, dest.Length - 1);
        while (len > 0 && len < src.Length && (src[len] & 0xC0) == 0x80)
        {
            --len;
        }
        Array.Copy(src, dest, len);
    }
    #endregion

    #region 时间
    /// <summary>
    /// Server times are seconds since 1970-01-01 UTC.
    /// </summary>
    public static DateTime ServerTimeToLocalTime(uint serverTime)
    {
        return cServerTimeBase.AddSeconds(serverTime).ToLocalTime();
    }

    public static uint LocalTimeToServerTime(DateTime localTime)
    {
        return (uint)(localTime.ToUniversalTime() - cServerTimeBase).TotalSeconds;
    }
    #endregion

    #region 字符串
    /// <summary>
    /// Characters outside ASCII count as two, as they take two columns on screen.
    /// </summary>
    public static int GetStringVisualLength(string str)
    {
        int len = 0;
        foreach (char c in str)
        {
            len += c > 0x7F ? 2 : 1;
        }
        return len;
    }

    /// <summary>
    /// Names longer than maxLen visual columns are cut and end with "...".
    /// </summary>
    public static string FormatPlayerName(string name, int maxLen)
    {
        if (name == null)
        {
            return string.Empty;
        }
        if (GetStringVisualLength(name) <= maxLen)
        {
            return name;
        }
        string ret = name;
        while (ret.Length > 0 && GetStringVisualLength(ret) > maxLen)
        {
            ret = ret.Substring(0, ret.Length - 1);
        }
        return ret + "...";
    }

    /// <summary>
    /// Cuts at a whole character so the UTF-8 text fits a room-name field.
    /// </summary>
    public static string GetCutString(string str)
    {
        if (str == null)
        {
            return string.Empty;
        }
        string ret = str;
        while (Encoding.UTF8.GetByteCount(ret) > cCutStringMaxBytes)
        {
            ret = ret.Substring(0, ret.Length - 1);
        }
        return ret;
    }

    public static string MD5HashString(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
    #endregion

    #region 其他
    public static bool Assert(bool condition, string msg)
    {
        if (!condition)
        {
            Debug.LogError(msg);
        }
        return condition;
    }

    public static long GetFileSize(string path)
    {
        return new FileInfo(path).Length;
    }

    /// <summary>
    /// The account type of the login request: platform by operating system, guest without one.
    /// </summary>
    public static int GetPlatform()
    {
        CLoginSys loginSys = CGameRoot.GetGameSystem<CLoginSys>();
        EPlatform platform = loginSys != null ? loginSys.Platform : EPlatform.ePlatform_None;
#if UNITY_IPHONE
        bool ios = true;
#else
        bool ios = false;
#endif
        switch (platform)
        {
            case EPlatform.ePlatform_Weixin:
                return ios ? csproto.csprotoMacros.CS_ACC_TYPE_WX_IOS : csproto.csprotoMacros.CS_ACC_TYPE_WX_AND;
            case EPlatform.ePlatform_QQ:
                return ios ? csproto.csprotoMacros.CS_ACC_TYPE_QQ_IOS : csproto.csprotoMacros.CS_ACC_TYPE_QQ_AND;
            default:
                return csproto.csprotoMacros.CS_ACC_TYPE_GUEST;
        }
    }

    public static void ChangePlayerShaderLod(GameObject player, int lod)
    {
        ActorManagerSysX.ChangeShaderLod(player, lod);
    }

    public static void ShowTips(string content, TipsCtrl.OnTipsFinish finishCallBack = null)
    {
        GameObject prefab = Resources.Load(cTipsPrefabPath) as GameObject;
        GameObject tipsObj = GameObject.Instantiate(prefab) as GameObject;
        TipsCtrl ctrl = tipsObj.GetComponent<TipsCtrl>();
        ctrl.m_labelContent.text = content;
        ctrl.m_tipsFinishCallBack = finishCallBack;
    }

    /// <summary>
    /// After a level-up, shows the level-up screen and ends when the player has closed it.
    /// </summary>
    public static IEnumerator ShowLevelUpCo()
    {
        PlayerSys playerSys = CGameRoot.GetGameSystem<PlayerSys>();
        if (!playerSys.self.bLevelUp)
        {
            yield break;
        }
        playerSys.self.bLevelUp = false;
        CGameSystem.EventMgr.TriggerEvent(new CSystemEvent(ESysEvent.EnterLevelUp));
        GameObject prefab = Resources.Load(cLevelUpPrefabPath) as GameObject;
        GameObject levelUpObj = GameObject.Instantiate(prefab) as GameObject;
        while (levelUpObj != null && levelUpObj.activeSelf)
        {
            yield return null;
        }
        if (levelUpObj != null)
        {
            GameObject.Destroy(levelUpObj);
        }
        CGameSystem.EventMgr.TriggerEvent(new CSystemEvent(ESysEvent.LeaveLevelUp));
    }

    /// <summary>
    /// Runs onFadeOut once the current frame has been shown.
    /// </summary>
    public static IEnumerator SceneFadeOut(DVoid onFadeOut)
    {
        yield return new WaitForEndOfFrame();
        if (onFadeOut != null)
        {
            onFadeOut();
        }
    }
    #endregion
}
