/*
 * Converts a request holding a null-terminated file ID, a UInt64, and two Int32 values to and from
 * TDR buffers. The string is stored as a UInt32 byte count, then its bytes and a zero terminator.
 * pack reserves the count slot first and fills it in once the string is written. unpack reads the
 * count, checks it against the remaining bytes and the 33-byte limit, then reads the string and
 * requires it to end exactly at its first zero byte.
 */
using System;
using tsf4g_tdr_csharp; 

namespace csproto
{


public class CSReqMediaDownloadInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSReqMediaDownloadInfo ()
	{
		// 33 bytes fit at most 32 characters plus the terminator.
		szFileID = new byte[33];
	}
	public static readonly UInt32  BASEVERSION = 1;
	public static readonly UInt32  CURRVERSION = 1;
	public static readonly UInt32  LENGTH_szFileID = 33;
	public byte[]  szFileID ;
	public UInt64  ullFileGID;
	public Int32  iUserIP;
	public Int32  iPlatform;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
		return terror;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terror = pack(ref destBuf, cutVer);
	
		if (terror == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return terror;  
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
	
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		{
			// Saves the offset of the length prefix so it can be written after the string's size
			// is known.
			Int32 iSizepos_szFileID = destBuf.getUsedSize();
			terror = destBuf.reserve(sizeof(UInt32));
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
	
			Int32	iBegin_szFileID = destBuf.getUsedSize();
			{
				// cstrlen counts bytes before the first zero, so "abc" gives 3. A count of 33 or
				// more is rejected, leaving room for the terminator.
				Int32	real_count = TdrTypeUtil.cstrlen(szFileID);
				if (real_count >= LENGTH_szFileID)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
	
				terror = destBuf.writeCString(szFileID, real_count);
				if (terror != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terror;
				}
			}
			terror = destBuf.writeUInt8(0x0);
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
	
	
			// The stored length covers the string and its terminator but not the prefix: "abc"
			// gives 4.
			Int32 iCurByte_szFileID = destBuf.getUsedSize() - iBegin_szFileID;
	
			// Writes into the 4 bytes reserved earlier at the saved offset, without moving the
			// write position.
			terror = destBuf.writeUInt32((UInt32)iCurByte_szFileID, iSizepos_szFileID);
			if (terror != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terror;
			}
	
		}
	
		terror = destBuf.writeUInt64(ullFileGID);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = destBuf.writeInt32(iUserIP);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = destBuf.writeInt32(iPlatform);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
	
		return terror;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	
		TdrError.ErrorType terror = unpack(ref srcBuf, cutVer);
	
		usedSize = srcBuf.getUsedSize();
	
		return terror;   
	}
	
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
	
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		UInt32 lengthOfszFileID = 0;
		terror=srcBuf.readUInt32(ref  lengthOfszFileID);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror;
		}
		// A prefix larger than the unread bytes fails before any allocation.
		if((UInt32)lengthOfszFileID > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is only replaced when too small and the length is within 33. A larger existing
		// array is kept as is.
		if ((UInt32)lengthOfszFileID > szFileID.GetLength(0))
		{
			if ((UInt32)lengthOfszFileID <= LENGTH_szFileID)
			{
				szFileID = new byte[lengthOfszFileID];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A length of 0 is rejected because even an empty string carries its terminator.
		if (1 > lengthOfszFileID)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terror=srcBuf.readCString(ref  szFileID,(Int32) lengthOfszFileID);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror;
		}
	
		// The last byte of the declared span must be the zero terminator.
		if (szFileID[(Int32)lengthOfszFileID - 1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Rejects embedded zeros. For example, length 4 with bytes "ab\0\0" gives cstrlen 2 plus
		// 1, which is 3, not 4.
		Int32 iCountOfszFileID = TdrTypeUtil.cstrlen(szFileID) + 1;
		if((UInt32)lengthOfszFileID != iCountOfszFileID)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
	
		// Fixed-size fields follow straight after the string's declared span, in the same order
		// pack writes them.
		terror = srcBuf.readUInt64(ref ullFileGID);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = srcBuf.readInt32(ref iUserIP);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = srcBuf.readInt32(ref iPlatform);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
	
		return terror;
	}
}

}
