/*
 * Writes a download response into a byte buffer and reads it back. The response is a 32-bit result
 * code followed by a body whose shape depends on that code. The code is written first and then
 * passed as the selector to CSMediaDownloadInfoRes. A result of 0 is followed by a full download
 * record, and any other result has nothing after it, so the message is just 4 bytes. Unpack reads
 * iResult before the body, which lets the same selector choose how the rest is decoded.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSResMediaDownloadInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public Int32 iResult ;
    public CSMediaDownloadInfoRes stResInfo;

    public CSResMediaDownloadInfo()
    {
        stResInfo = new CSMediaDownloadInfoRes();
    }

    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;


    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null ||
            buffer.GetLength(0) == 0 ||
            size > buffer.GetLength(0)
            )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


		//*HEAD*//
        {
            //* CSResMediaDownloadInfo:: iResult*/
            {
            	iRet = destBuf.writeInt32(iResult);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSResMediaDownloadInfo:: stResInfo*/
            {
                // iResult is the selector here, so setting it to a value other than 0 silently
                // drops the download record from the output.
                iRet = this.stResInfo.pack(iResult, ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

        }

        return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null ||
            buffer.GetLength(0) == 0 ||
            size > buffer.GetLength(0)
           )
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


		//*HEAD*//
        {
            //* CSResMediaDownloadInfo:: iResult*/
            {
            	iRet = srcBuf.readInt32(ref iResult);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSResMediaDownloadInfo:: stResInfo*/
            {
                // This only works after iResult has been read above; reading the body first would
                // decode it with a stale selector.
                iRet = this.stResInfo.unpack(iResult, ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

        }

        return iRet;
    }
}
}
