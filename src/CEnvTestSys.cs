/*
 * Checks the device environment before downloads and play: free ROM and SD space against
 * configured minimums, and whether the connection is local area network (treated as Wi-Fi). Each
 * failed check shows a dialog through MessageBoxSys when that system is found, and always writes a
 * log line. InitialTest runs the ROM check and then the Wi-Fi notice, and SingDiskTest runs the SD
 * check. WifiWarning wraps a caller's action so that off Wi-Fi it runs only after the user
 * confirms.
 */
using System.Text;
using UnityEngine;

public class CEnvTestSys : CGameSystem
{
    private bool m_ignoreWifi = false;
    public bool IgnoreWif
    {
        get
        {
            return m_ignoreWifi;
        }
        set{
            m_ignoreWifi = value;
        }
    }

    /// <summary>
    /// Minimum free-space thresholds, in the same unit that SysMemoryInfo returns, which the log
    /// lines label as M. Both stay 0 until SysInitial runs.
    /// </summary>
    public class EnvTestCfg
    {
        public float mRomMin = 0;
        public float mSDDiskMin = 0;
    }

    public EnvTestCfg m_envTestCfg = new EnvTestCfg();

    /// <summary>
    /// Sets both minimums to 100. Because the tests use a strict greater-than, a device with
    /// exactly 100 free still gets the warning.
    /// </summary>
    public override void SysInitial()
    {
        base.SysInitial();
        m_envTestCfg.mRomMin = 100;
        m_envTestCfg.mSDDiskMin = 100;
    }

    public void InitialTest()
    {
        // Both calls may show a dialog, and their return values are discarded.
        TestRomMemory(m_envTestCfg.mRomMin);
        WifiTestOnStart();
    }

    public void SingDiskTest()
    {
        TestSDMemory(m_envTestCfg.mSDDiskMin);
    }

    // 下载中断消息框 然后如果点击确定就回调到 传入WifiTestCallBack
    public void WifiWarning(WifiTestCallBack callback)
    {
        bool isWifi = WifiTest();
        if (isWifi)
        {
            Debug.Log("提示:正在WIFI环境中！");
            // On Wi-Fi the callback runs at once, with no prompt.
            callback();
        }
        else
        {
            MessageBoxSys msgBox = CGameRoot.GetGameSystem<MessageBoxSys>();
            // If no MessageBoxSys is found, the callback is never invoked when the device is off
            // Wi-Fi.
            if (msgBox)
            {
                msgBox.Show(EMsgBoxType.OKCancel, "提示", "您即将使用移动网络流量下载歌曲，建议您切换成WIFI网络进行游戏。", "继续", "返回",
                    (EMsgBoxBtnType btnType, bool hideByCode) =>
                     {
                         // Only the Yes button runs the callback. Cancel, or a dialog hidden by
                         // code, drops the action.
                         if (btnType == EMsgBoxBtnType.Yes)
                         {
                             callback();
                         }
                     }
                    );
            }
        }
    }

    //是否在WIFI上
    public bool WifiTest()
    {
        // Only ReachableViaLocalAreaNetwork counts. Carrier data and NotReachable both return
        // false.
        bool isWifi = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;

        return isWifi;
    }

    // sd空间测试
    private bool TestSDMemory( float reqSize )
    {
        float sdTight = SysMemoryInfo.getFreeSDMemorySize();
        // Example: with 150 free and a minimum of 100, the check passes and only a log line is
        // written.
        if (sdTight > reqSize)
        {
            StringBuilder logStr = new StringBuilder();
            logStr.AppendFormat("CEnvTestCfg TestSDMemory SD:{0}M!", sdTight);
            Debug.Log(logStr.ToString());
            return true;
        }

        // On failure, the message is built once and reused for both the dialog and the log.
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("您的设备存储空间不足({0}M)，这也许会影响游戏资源下载，建议清理。", sdTight);
        MessageBoxSys msgBox = CGameRoot.GetGameSystem<MessageBoxSys>();
        if (msgBox != null)
        {
            msgBox.ShowOK("提示", sb.ToString(), null);
        }

        Debug.Log(sb.ToString());

        return false;
    }

    //判断可用内存是否足够
    private bool TestRomMemory(float reqSize)
    {
        float romTight = SysMemoryInfo.getFreeRomMemorySize();

        if (romTight > reqSize)
        {
            StringBuilder logStr = new StringBuilder();
            logStr.AppendFormat("CEnvTestCfg TestRomMemory Rom:{0}M!", romTight);
            Debug.Log(logStr.ToString());

            return true;
        }

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("您的设备内存占用较多({0}M)，这也许会影响游戏性能。", romTight);

        MessageBoxSys msgBox = CGameRoot.GetGameSystem<MessageBoxSys>();
        if (msgBox != null)
        {
            msgBox.ShowOK("提示", sb.ToString(), null);
        }

        Debug.Log(sb.ToString());

        return false;
    }

    //WIFI测试 Warning
    private bool WifiTestOnStart()
    {
        // Unlike WifiWarning, this only informs the user and blocks nothing; it returns the Wi-Fi
        // state.
        bool isWifi = WifiTest();
        if (isWifi)
        {
            Debug.Log("提示:正在WIFI环境中！");
        }
        else
        {
            MessageBoxSys msgBox = CGameRoot.GetGameSystem<MessageBoxSys>();
            if (msgBox != null)
                msgBox.ShowOK("提示", "您现在正在使用移动网络流量，由于游戏中需消耗流量下载歌曲，建议您在游戏中下载歌曲前切换成WIFI网络。", null);

            Debug.Log("提示:检测到您不在"
                         + "WIFI环境！");
        }

        return isWifi;
    }

}
