/*
 * Writes an upload request into a byte buffer and reads it back. The request is two 32-bit
 * integers, a 64-byte block and a 32-byte block copied as raw bytes, and then one length-prefixed
 * zero-terminated string. The array overloads of pack and unpack check the caller's buffer, wrap
 * it and call the buffer overloads. Those write or read each field in turn and stop at the first
 * error. The fixed blocks have no length on the wire, so their arrays must be at least 64 and 32
 * bytes long. The string is limited to LENGTH_szFileType bytes including its terminator.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSReqMediaUploadInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public Int32 iUserIP;
    public Int32 iFileSize;
    public byte[] szFileSha;
    public byte[] szFileMd5;
    public byte[] szFileType;

    public CSReqMediaUploadInfo()
    {
        // The sizes here match the loop counts in pack and unpack. A replaced array shorter than
        // those counts makes the loops index past its end.
        szFileSha = new byte[64];
        szFileMd5 = new byte[32];
        szFileType = new byte[LENGTH_szFileType];
    }

    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public static readonly UInt32 LENGTH_szFileType = 10;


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
            //* CSReqMediaUploadInfo:: iUserIP*/
            {
            	iRet = destBuf.writeInt32(iUserIP);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSReqMediaUploadInfo:: iFileSize*/
            {
            	iRet = destBuf.writeInt32(iFileSize);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSReqMediaUploadInfo:: szFileSha*/
            {
                int i = 0;
                for (i = 0; i < 64; i++)
                {
                	iRet = destBuf.writeUInt8(szFileSha[i]);
                	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

            //* CSReqMediaUploadInfo:: szFileMd5*/
            {
                int i = 0;
                for (i = 0; i < 32; i++)
                {
                	iRet = destBuf.writeUInt8(szFileMd5[i]);
                	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

            //* CSReqMediaUploadInfo:: szFileType*/
            {
            	int iCurCountPos = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }	

            	int iCurPos = destBuf.getUsedSize();
            	int iCurLength;
                iCurLength = TdrTypeUtil.cstrlen(szFileType);

                // Allows at most 9 characters, so with the terminator the string fits in 10 bytes.
                // With an empty string the whole message is 4 + 4 + 64 + 32 + 4 + 1 = 109 bytes;
                // with "jpg" it is 112.
                if (iCurLength >= (int)LENGTH_szFileType)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szFileType, iCurLength);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

                iRet = destBuf.writeUInt8(0);  // reserve one byte for string end (0x0)
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            	{
		            int iCurLen;
		
		            // Counts the string bytes and the terminator written after the reserved
		            // prefix. For "jpg" this is 4, which is then written into the 4 bytes reserved
		            // at iCurCountPos.
		            iCurLen = destBuf.getUsedSize()-iCurPos;
		            iRet = destBuf.writeUInt32((UInt32)iCurLen, iCurCountPos);
		            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		            {
		                return iRet;
		            }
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
            //* CSReqMediaUploadInfo:: iUserIP*/
            {
            	iRet = srcBuf.readInt32(ref iUserIP);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSReqMediaUploadInfo:: iFileSize*/
            {
            	iRet = srcBuf.readInt32(ref iFileSize);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSReqMediaUploadInfo:: szFileSha*/
            {
                int i = 0;
                for (i = 0; i < 64; i++)
                {
                    iRet = srcBuf.readUInt8(ref szFileSha[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

            //* CSReqMediaUploadInfo:: szFileMd5*/
            {
                int i = 0;
                for (i = 0; i < 32; i++)
                {
                    iRet = srcBuf.readUInt8(ref szFileMd5[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

            //* CSReqMediaUploadInfo:: szFileType*/
            {
                UInt32 szFileType_cntlen;
                szFileType_cntlen = 0;

                {
                    iRet = srcBuf.readUInt32(ref szFileType_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    // The order matters: the prefix is checked against the unread bytes first, and
                    // only then can the array be grown, up to LENGTH_szFileType. A count of 11 is
                    // rejected as too big if 11 bytes remain, and as a short buffer if fewer
                    // remain.
                    if (szFileType_cntlen > srcBuf.getLeftSize())
                    {
                        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    }

                    if (szFileType_cntlen > szFileType.GetLength(0))
                    {
                        if (szFileType_cntlen <= LENGTH_szFileType)
                        {
                            szFileType = new byte[szFileType_cntlen];
                        }
                        else
                        {
                            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }

                    if (1 > szFileType_cntlen)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }

                    iRet = srcBuf.readCString(ref szFileType, (int)szFileType_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    if (0 != szFileType[szFileType_cntlen-1])
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    // Accepts only a count equal to the string length plus one. This rejects a
                    // zero byte anywhere except at the final position checked just above.
                    if (szFileType_cntlen != TdrTypeUtil.cstrlen(szFileType)+1)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                }
            }

        }

        return iRet;
    }
}
}
