/*
 * Holds a choice between variants and routes construct, pack and unpack to the variant that an
 * outside selector value picks. The selector is not stored here; the caller passes it in, and for
 * each message it must pass the same value to pack and to unpack. Selector 0 maps to the download
 * record. Any other value maps to nothing, so pack writes no bytes and unpack reads none, and both
 * still report success.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSMediaDownloadInfoRes
{
    public CSErrorMsg stErrString;
    public CSMediaDownloadInfo stDownloadInfo;
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;

    /// <summary>
    /// Creates the download record on first use, so selecting 0 never returns null. Every other
    /// selector returns null.
    /// </summary>
    public tsf4g_csharp_interface select(System.Int64 selector)
    {
        switch(selector)
        {
            case 0:
                if (null == stDownloadInfo)
	            {
	                stDownloadInfo = new CSMediaDownloadInfo();
	            }
                return stDownloadInfo;
            // Selectors other than 0 end here, which is why the calls below treat null as "nothing
            // to do" and not as an error.
            default:
                break;
        }
        return null;
    }

    public TdrError.ErrorType construct(System.Int64 selector)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Returns TDR_NO_ERROR without doing anything when the selector picks no variant.
        tsf4g_csharp_interface union_var = select(selector);
        if (null != union_var)
        {
            return union_var.construct();
        }

        return iRet;

    }

    public TdrError.ErrorType pack(System.Int64 selector,ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer.GetLength(0) == 0 ||
            size > buffer.GetLength(0)
            )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        iRet = this.pack(selector, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(System.Int64 selector,ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Passes the already clamped cutVer on. For any selector other than 0, nothing is written
        // and success is returned.
        tsf4g_csharp_interface union_var = select(selector);
        if (null != union_var)
        {
            return union_var.pack(ref destBuf, cutVer);
        }

        return iRet;

    }

    public TdrError.ErrorType unpack(System.Int64 selector,ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer.GetLength(0) == 0 ||
            size > buffer.GetLength(0)
            )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        iRet = this.unpack(selector, ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(System.Int64 selector,ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Decodes straight into the selected variant's own fields. For a selector of 0, this
        // creates the record first if it is still null.
        tsf4g_csharp_interface union_var = select(selector);
        if (null != union_var)
        {
            return union_var.unpack(ref srcBuf, cutVer);
        }

        return iRet;

    }
}
}
