/*
 * Checks whether the installed client is older than the version in the root config and, if so,
 * asks the player to update. SysEnter returns true only when updates are enabled and the config
 * version is numerically greater, compared segment by segment. SysEnterCo shows a forced or an
 * optional message box, then yields every frame until a box callback sets m_updateSelectFinifsh.
 * Pressing Yes in either box opens the configured update URL through the platform layer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏是否需要更新系统
/// </summary>
public class CVersionUpdateSys : CGameSystem
{
    /// <summary>
    /// Releases the wait loop in SysEnterCo. It is set by updateBoxCallBack for any button, but by
    /// forceUpdateBoxCallBack only for Yes.
    /// </summary>
    private bool m_updateSelectFinifsh;

    public CVersionUpdateSys()
	{
        
	}

    public override bool SysEnter()
    {
        CResourceSys rs = CGameRoot.GetGameSystem<CResourceSys>();
        if (rs == null)
        {
            Debug.Log("CVersionUpdateSys SysEnter rs == null \r\n");
            return false;
        }

        //避免更新到某些平台的渠道服不检测版本，这里检查一下是否启动版本更新
        if (rs.RootCfg.mEnableUpdate == 0)
        {
            Debug.Log("CVersionUpdateSys SysEnter rs.RootCfg.mEnableUpdate == 0 \r\n");
            return false;
        }

        string serverStr = rs.RootCfg.mVersion;
        string local = CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.GetVersion();

        Debug.Log("CVersionUpdateSys localVersion:" + local + "\r\n");
        Debug.Log("CVersionUpdateSys serverVersion:" + serverStr + "\r\n");

        // Identical strings mean no update, so the parsing below is skipped.
        if (serverStr == local)
        {
            Debug.Log("CVersionUpdateSys SysEnter serverVersion == localVersion \r\n");
            return false;
        }

        string[] splitServerVersion = serverStr.Split('.');
        string[] splitLocalVersion = local.Split('.');

        //分割后的必须个数相同有效
        if (splitServerVersion.Length != splitLocalVersion.Length)
        {
            Debug.Log("CVersionUpdateSys SysEnter splitServerVersion.Length != splitLocalVersion.Length \r\n");
            return false;
        }

        // Segments are compared as integers, left to right, and the first unequal pair decides.
        // Server "1.2.10" against local "1.2.9" gives 10 > 9, so true. Server "1.3.0" against
        // local "1.10.0" gives 3 < 10, so false. int.Parse throws on a non-numeric segment.
        for (int k = 0; k < splitServerVersion.Length; k++)
        {
            string server = splitServerVersion[k];
            string client = splitLocalVersion[k];
      
            int si = int.Parse(server);
            int ci = int.Parse(client);

            if (si == ci)
            {
                continue;
            }
            else if (si > ci)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        // Reached when every segment is numerically equal, such as "1.02" against "1.2", so no
        // update is needed.
        return false;
    }

    public override IEnumerator SysEnterCo()
    {
        Debug.Log("Log_SysEnterCo \r\n");

        CResourceSys rs = CGameRoot.GetGameSystem<CResourceSys>();
        if (rs == null)
        {
            yield break;
        }

        // Zero gives the optional Yes/No box. Any other value gives the single-button forced box.
        int isForce = rs.RootCfg.mForceUpdateVersion;

        if (isForce == 0)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "游戏版本不是最新，是否去下载最新版本", "下载"
                , "不下载", updateBoxCallBack);
        }
        else
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "游戏版本不是最新，请去下载最新版本"
                 , forceUpdateBoxCallBack);
        }

        // Polls once per frame. The coroutine stays here until a callback flips the flag.
        while (!m_updateSelectFinifsh)
        {
            yield return null;
        }

        yield return null;
    }

    void forceUpdateBoxCallBack(EMsgBoxBtnType btnType, bool hideByCode)
    {
        Debug.Log("Log_forceUpdateBoxCallBack \r\n");

        CResourceSys rs = CGameRoot.GetGameSystem<CResourceSys>();
        if (rs == null)
        {
            return;
        }

        if (btnType == EMsgBoxBtnType.Yes)
        {
            // In forced mode only Yes ends the wait, so any other button result keeps the
            // coroutine waiting.
            m_updateSelectFinifsh = true;

            CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.OpenURL(rs.RootCfg.mUpdateVersionURL);
        }
    }

    void updateBoxCallBack(EMsgBoxBtnType btnType, bool hideByCode)
    {
        Debug.Log("Log_updateBoxCallBack \r\n");

        // Set before the resource lookup, so the wait ends on any button even if CResourceSys is
        // missing.
        m_updateSelectFinifsh = true;

        CResourceSys rs = CGameRoot.GetGameSystem<CResourceSys>();
        if (rs == null)
        {
            return;
        }

        if (btnType == EMsgBoxBtnType.Yes)
        {
            CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.OpenURL(rs.RootCfg.mUpdateVersionURL);
        }
    }
}
