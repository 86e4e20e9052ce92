/*
 * Serializes a uint16 size wA_size followed by that many szDH_A entries as uint8, with a cap of 64
 * entries. Pack reads from the existing array and requires it to hold at least wA_size entries.
 * Unpack replaces the array with one of exactly wA_size entries. The byte-array overloads validate
 * and wrap the caller's array and delegate to the buffer-level overloads, which adjust cutVer
 * before touching any field.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class TSF4GRawDHReq: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public ushort	wA_size;
	/// <summary>
	/// Starts at 64 entries, the cap; after unpack its length matches wA_size.
	/// </summary>
	public byte[] 	szDH_A;


	public TSF4GRawDHReq()
	{
		szDH_A	= new byte[64];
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
			// Skipped on error, so usedSize keeps the caller's value whenever pack fails.
			buffer = destBufTemp.getBeginPtr();
			usedSize = destBufTemp.getUsedSize();
		}
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref TdrWriteBuf destBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// For example, cutVer 0 and cutVer 3 both become CURRVERSION, which is 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt16(wA_size);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}

		// wA_size is already written when the cap is checked, so a value such as 100 is written
		// and then rejected with TDR_ERR_REFER_SURPASS_COUNT.
		if (64 < (wA_size))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// After unpacking wA_size 32, the array has 32 entries; raising wA_size to 48 then makes
		// pack stop here.
		if (szDH_A.Length < (wA_size))
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (wA_size); ++i0)
		{
	
			ret = destBuf.writeUInt8(szDH_A[i0]);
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
		// Unlike pack, this runs regardless of the result.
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
	
		ret = srcBuf.readUInt16(ref wA_size);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		if (64 < (wA_size))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Exactly wA_size entries; a read failure inside the loop leaves the array partly filled
		// and wA_size already updated.
		szDH_A = new byte[(uint)wA_size];
		for (int i0 = 0; i0 < (wA_size); ++i0)
		{
			ret = srcBuf.readUInt8(ref szDH_A[i0]);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
	
		return ret;
	}
}
}
