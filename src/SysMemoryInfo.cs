/*
 * Queries free storage through an Android Java class and returns the value divided by 1048576,
 * logging it. Each call creates a new AndroidJavaObject, so these methods need the Android player.
 */
using UnityEngine;

public class SysMemoryInfo
{
    /// <summary>
    /// 获取SD卡可用容量
    /// </summary>
    /// <returns>float</returns>
    public static float getFreeSDMemorySize()
    {
        float mFreeSDMemorySize = 0;
        AndroidJavaObject ajc = new AndroidJavaObject("com.voc.HWInfo.MemoryInfo");
        long value = ajc.Call<long>("getSDAvailableMemSize");
        // Dividing by 2^20 turns 3145728 into 3.0.
        mFreeSDMemorySize = value / 1048576f;
        Debug.Log("FreeSDMemorySize:" + mFreeSDMemorySize);
        return mFreeSDMemorySize;
    }
    /// <summary>
    /// 获取Rom可用容量
    /// </summary>
    /// <returns>float</returns>
    public static float getFreeRomMemorySize()
    {
        float mFreeRomMemorySize = 0;
        AndroidJavaObject ajc = new AndroidJavaObject("com.voc.HWInfo.MemoryInfo");
        long value = ajc.Call<long>("getRomAvailableMemSize");
        mFreeRomMemorySize = value / 1048576f;
        Debug.Log("FreeRomMemorySize:" + mFreeRomMemorySize);
        return mFreeRomMemorySize;
    }
}
