/*
 * Writes one media download record into a byte buffer and reads it back, field by field, in a
 * fixed order. The order is a 64-bit id, three length-prefixed zero-terminated strings, then a
 * 64-byte block and a 128-byte block copied as raw bytes. The array overloads of pack and unpack
 * only check the caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf and hand it to the buffer
 * overloads. The buffer overloads do the real work and return at the first failing read or write.
 * The constructor, pack and unpack all use the LENGTH_ constants, so changing one string bound
 * changes all three places.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
/// <summary>
/// On the wire, the fields are eight bytes for ullFileGID, then 4+n+1 bytes for each string, then
/// 192 raw bytes. With all three strings empty this comes to 8 + 3*5 + 192 = 215 bytes. At the
/// largest allowed strings (32, 63 and 49 characters) it comes to 8 + 37 + 68 + 54 + 192 = 359
/// bytes.
/// </summary>
public class CSMediaDownloadInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
    public UInt64 ullFileGID;
    /// <summary>
    /// Holds a zero-terminated string. Pack sends the bytes before the length that cstrlen reports,
    /// plus one zero. Unpack may swap in a new array whose length equals the received byte count.
    /// </summary>
    public byte[] szFileID;
    public byte[] szUrl;
    public byte[] szFileName;
    /// <summary>
    /// Sent and received as exactly 64 raw bytes with no length prefix, so this array must hold at
    /// least 64 elements. The same applies to szFileVKey with 128.
    /// </summary>
    public byte[] szFileSha;
    public byte[] szFileVKey;

    /// <summary>
    /// Sizes each string array to its LENGTH_ bound. Because of this, the reallocation branch in
    /// unpack is only reached if a caller has replaced an array with a shorter one.
    /// </summary>
    public CSMediaDownloadInfo()
    {
        szFileID = new byte[LENGTH_szFileID];
        szUrl = new byte[LENGTH_szUrl];
        szFileName = new byte[LENGTH_szFileName];
        szFileSha = new byte[64];
        szFileVKey = new byte[128];
    }

    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    /// <summary>
    /// Counts the terminator: pack refuses 33 or more characters, so at most 32 characters plus the
    /// zero byte go out.
    /// </summary>
    public static readonly UInt32 LENGTH_szFileID = 33;
    public static readonly UInt32 LENGTH_szUrl = 64;
    public static readonly UInt32 LENGTH_szFileName = 50;


    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    /// <summary>
    /// Checks that the buffer is non-null and non-empty and that size does not exceed its length,
    /// then runs the buffer overload over the first size bytes.
    /// </summary>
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
            // Runs only on success, so on any error the caller's buffer reference and usedSize
            // stay as they were.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    /// <summary>
    /// Writes every field in declaration order. Unpack must read them in exactly this order,
    /// because nothing on the wire marks where one field ends except the string length prefixes.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // With both versions at 1, every input ends as 1: 0 becomes 1 and 5 becomes 1. The
        // too-small return below can only fire if BASEVERSION is raised above CURRVERSION.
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
            //* CSMediaDownloadInfo:: ullFileGID*/
            {
            	iRet = destBuf.writeUInt64(ullFileGID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSMediaDownloadInfo:: szFileID*/
            {
            	// Remembers where the 4-byte length prefix goes and skips over it. The real value
            	// is only known after the string is written, so it is filled in afterwards at this
            	// saved position.
            	int iCurCountPos = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }	

            	int iCurPos = destBuf.getUsedSize();
            	int iCurLength;
                iCurLength = TdrTypeUtil.cstrlen(szFileID);

                // Rejects a string that would leave no room for its terminator within the bound.
                // It returns before anything of this string is written, though the 4 reserved
                // bytes are already used.
                if (iCurLength >= (int)LENGTH_szFileID)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szFileID, iCurLength);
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
		
		            // Counts the characters plus the terminator written since the prefix. For
		            // "abc" this is 3 + 1 = 4, and 4 is stored at iCurCountPos.
		            iCurLen = destBuf.getUsedSize()-iCurPos;
		            iRet = destBuf.writeUInt32((UInt32)iCurLen, iCurCountPos);
		            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		            {
		                return iRet;
		            }
		        }

            }

            //* CSMediaDownloadInfo:: szUrl*/
            {
            	int iCurCountPos = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }	

            	int iCurPos = destBuf.getUsedSize();
            	int iCurLength;
                iCurLength = TdrTypeUtil.cstrlen(szUrl);

                if (iCurLength >= (int)LENGTH_szUrl)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szUrl, iCurLength);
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
		
		            iCurLen = destBuf.getUsedSize()-iCurPos;
		            iRet = destBuf.writeUInt32((UInt32)iCurLen, iCurCountPos);
		            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		            {
		                return iRet;
		            }
		        }

            }

            //* CSMediaDownloadInfo:: szFileName*/
            {
            	int iCurCountPos = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }	

            	int iCurPos = destBuf.getUsedSize();
            	int iCurLength;
                iCurLength = TdrTypeUtil.cstrlen(szFileName);

                if (iCurLength >= (int)LENGTH_szFileName)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }

                iRet = destBuf.writeCString(szFileName, iCurLength);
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
		
		            iCurLen = destBuf.getUsedSize()-iCurPos;
		            iRet = destBuf.writeUInt32((UInt32)iCurLen, iCurCountPos);
		            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		            {
		                return iRet;
		            }
		        }

            }

            //* CSMediaDownloadInfo:: szFileSha*/
            {
                int i = 0;
                // Always copies all 64 bytes, zeros included; no terminator or length is written
                // for this block.
                for (i = 0; i < 64; i++)
                {
                	iRet = destBuf.writeUInt8(szFileSha[i]);
                	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

            //* CSMediaDownloadInfo:: szFileVKey*/
            {
                int i = 0;
                for (i = 0; i < 128; i++)
                {
                	iRet = destBuf.writeUInt8(szFileVKey[i]);
                	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

        }

        return iRet;
    }

    /// <summary>
    /// Uses the same buffer checks as pack, then decodes from the start of the buffer into this
    /// object's fields.
    /// </summary>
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
        // Set whether or not unpack succeeded, so after an error it shows how many bytes were
        // consumed before the failure.
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    /// <summary>
    /// Reads fields into this object in the order pack wrote them. Fields read before a failure
    /// keep their new values and later ones keep their old values.
    /// </summary>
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
            //* CSMediaDownloadInfo:: ullFileGID*/
            {
            	iRet = srcBuf.readUInt64(ref ullFileGID);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            //* CSMediaDownloadInfo:: szFileID*/
            {
                UInt32 szFileID_cntlen;
                szFileID_cntlen = 0;

                {
                    iRet = srcBuf.readUInt32(ref szFileID_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    // Checks the prefix against the bytes still unread before allocating or
                    // copying anything. This way a large prefix cannot make the code allocate or
                    // read past the data.
                    if (szFileID_cntlen > srcBuf.getLeftSize())
                    {
                        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    }

                    // Only grows the array, and only up to LENGTH_szFileID. A smaller count reuses
                    // the existing array, so bytes after the received string keep whatever they
                    // held before.
                    if (szFileID_cntlen > szFileID.GetLength(0))
                    {
                        if (szFileID_cntlen <= LENGTH_szFileID)
                        {
                            szFileID = new byte[szFileID_cntlen];
                        }
                        else
                        {
                            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }

                    // A count of 0 cannot hold even the terminator. This check also keeps the
                    // index cntlen-1 below from going negative.
                    if (1 > szFileID_cntlen)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }

                    iRet = srcBuf.readCString(ref szFileID, (int)szFileID_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    // The last received byte must be the terminator that pack appends.
                    if (0 != szFileID[szFileID_cntlen-1])
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    // The first zero must be that final byte. For a count of 4, the bytes "ab\0\0"
                    // give cstrlen 2, and 2+1 is not 4, so they are rejected.
                    if (szFileID_cntlen != TdrTypeUtil.cstrlen(szFileID)+1)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                }
            }

            //* CSMediaDownloadInfo:: szUrl*/
            {
                UInt32 szUrl_cntlen;
                szUrl_cntlen = 0;

                {
                    iRet = srcBuf.readUInt32(ref szUrl_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    if (szUrl_cntlen > srcBuf.getLeftSize())
                    {
                        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    }

                    if (szUrl_cntlen > szUrl.GetLength(0))
                    {
                        if (szUrl_cntlen <= LENGTH_szUrl)
                        {
                            szUrl = new byte[szUrl_cntlen];
                        }
                        else
                        {
                            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }

                    if (1 > szUrl_cntlen)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }

                    iRet = srcBuf.readCString(ref szUrl, (int)szUrl_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    if (0 != szUrl[szUrl_cntlen-1])
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    if (szUrl_cntlen != TdrTypeUtil.cstrlen(szUrl)+1)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                }
            }

            //* CSMediaDownloadInfo:: szFileName*/
            {
                UInt32 szFileName_cntlen;
                szFileName_cntlen = 0;

                {
                    iRet = srcBuf.readUInt32(ref szFileName_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    if (szFileName_cntlen > srcBuf.getLeftSize())
                    {
                        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    }

                    if (szFileName_cntlen > szFileName.GetLength(0))
                    {
                        if (szFileName_cntlen <= LENGTH_szFileName)
                        {
                            szFileName = new byte[szFileName_cntlen];
                        }
                        else
                        {
                            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }

                    if (1 > szFileName_cntlen)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }

                    iRet = srcBuf.readCString(ref szFileName, (int)szFileName_cntlen);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }

                    if (0 != szFileName[szFileName_cntlen-1])
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    if (szFileName_cntlen != TdrTypeUtil.cstrlen(szFileName)+1)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                }
            }

            //* CSMediaDownloadInfo:: szFileSha*/
            {
                int i = 0;
                // Reads exactly 64 bytes into the existing array without reallocating, so the
                // array must already have at least 64 elements.
                for (i = 0; i < 64; i++)
                {
                    iRet = srcBuf.readUInt8(ref szFileSha[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

            //* CSMediaDownloadInfo:: szFileVKey*/
            {
                int i = 0;
                for (i = 0; i < 128; i++)
                {
                    iRet = srcBuf.readUInt8(ref szFileVKey[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	                {
	                    return iRet;
	                }
                }
            }

        }

        return iRet;
    }
}
}
