/*
 * Serializes a length-prefixed byte sequence: wAuthLen as uint16, followed by that many szAuthInfo
 * entries as uint8, with a cap of 1024 entries. Pack writes from the existing array and requires
 * it to hold at least wAuthLen entries. Unpack replaces the array with one sized exactly to the
 * length it read. The byte-array overloads check and wrap the caller's array and then delegate to
 * the buffer-level overloads.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class TSF4GAuthData: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public ushort	wAuthLen;
	/// <summary>
	/// Starts with 1024 entries, the cap; after an unpack its length equals the wAuthLen that was
	/// read.
	/// </summary>
	public byte[] 	szAuthInfo;


	public TSF4GAuthData()
	{
		szAuthInfo	= new byte[1024];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref byte[] buffer, [In]int size, [In,Out] ref int usedSize, [In]uint cutVer)
	{
		if (null == buffer ||  buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBufTemp = new TdrWriteBuf(ref buffer, size);
	
		TdrError.ErrorType ret = pack(ref destBufTemp, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBufTemp.getBeginPtr();
			// On any error, including a rejected length, usedSize is left unchanged.
			usedSize = destBufTemp.getUsedSize();
		}
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref TdrWriteBuf destBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeUInt16(wAuthLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}
	
		// The length has already been written when these checks run, so on failure it stays in
		// destBuf. For example, wAuthLen 1500 is written as 1500 and then
		// TDR_ERR_REFER_SURPASS_COUNT is returned.
		if (1024 < (wAuthLen))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Catches an array shorter than the declared length. For example, after unpacking 10
		// entries the array holds 10, so raising wAuthLen to 20 and packing returns
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if (szAuthInfo.Length < (wAuthLen))
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (wAuthLen); ++i0)
		{
	
			ret = destBuf.writeUInt8(szAuthInfo[i0]);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;	
			}
	
		}
	
		return ret;
	}
	
	public TdrError.ErrorType unpack([In,Out] ref byte[] buffer ,[In] int size, [In,Out] ref int usedSize, [In] uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrReadBuf srcBufTemp = new TdrReadBuf(ref buffer, size);
	
		TdrError.ErrorType ret = unpack(ref srcBufTemp, cutVer);
		usedSize = srcBufTemp.getUsedSize();
		
		return ret;
	}
	
	public TdrError.ErrorType unpack([In,Out] ref TdrReadBuf srcBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = srcBuf.readUInt16(ref wAuthLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		// A length over 1024 is rejected before anything is allocated, so the array keeps its
		// previous contents.
		if (1024 < (wAuthLen))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Holds exactly wAuthLen entries, so a length of 0 gives an empty array; if a later read
		// fails, the array is left partly filled.
		szAuthInfo = new byte[(uint)wAuthLen];
		for (int i0 = 0; i0 < (wAuthLen); ++i0)
		{
			ret = srcBuf.readUInt8(ref szAuthInfo[i0]);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
	
		return ret;
	}
}
}
