using System.Collections;
using UnityEngine;

/// <summary>
/// Log output: the Unity console, and on Android also the platform log file.
/// </summary>
public class CLogSys : CGameSystem
{
    private static ILogPlatform mLogPlatform = null;

    public static void Log(ELogLevel level, ELogTag tag, string msg)
    {
        string logStr = string.Format("[{0}][{1}] {2}", level, tag, msg);
        switch (level)
        {
            case ELogLevel.Warning:
                Debug.LogWarning(logStr);
                break;
            case ELogLevel.Error:
            case ELogLevel.Fatal:
                Debug.LogError(logStr);
                break;
            default:
                Debug.Log(logStr);
                break;
        }
        if (mLogPlatform != null)
        {
            mLogPlatform.Log(logStr);
        }
    }

    public override void SysInitial()
    {
        base.SysInitial();
#if UNITY_ANDROID
        mLogPlatform = new CLogPlatformAndroid();
        mLogPlatform.OpenLogFile(Application.persistentDataPath + "/Log");
#endif
    }

    /// <summary>
    /// Writes out the pending log before the game goes on; one step per yield.
    /// </summary>
    public IEnumerator CheckSubmit()
    {
        if (mLogPlatform != null)
        {
            mLogPlatform.Flush();
        }
        yield return null;
    }

    public override void SysFinalize()
    {
        if (mLogPlatform != null)
        {
            mLogPlatform.CloseLogFile();
            mLogPlatform = null;
        }
        base.SysFinalize();
    }
}
