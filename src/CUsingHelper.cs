/*
 * Runs one callback when constructed and another in Dispose, so a using block wraps its body with
 * the two. Either callback may be null.
 */
using System;

/// <summary>
/// using代码块功能辅助类
/// </summary>
public class CUsingHelper : IDisposable
{
    DVoid mOnDispose;

    public CUsingHelper(DVoid onCreate, DVoid onDispose)
    {
        if (onCreate != null)
            onCreate();
        mOnDispose = onDispose;
    }

    #region IDisposable

    public void Dispose()
    {
        if (mOnDispose != null)
            mOnDispose();
    }

    #endregion
}
