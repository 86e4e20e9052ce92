/*
 * Serializes a uint16 size wB_size followed by that many szDH_B entries as uint8, with a cap of 64
 * entries. Pack reads from the existing array, which must hold at least wB_size entries. Unpack
 * allocates an array of exactly wB_size entries. The byte-array overloads check and wrap the
 * caller's array, delegate to the buffer-level overloads, and copy results back as each direction
 * allows.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class TSF4GRawDHRsp: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public ushort	wB_size;
	/// <summary>
	/// Allocated at the 64-entry cap; unpack swaps in an array whose length equals wB_size.
	/// </summary>
	public byte[] 	szDH_B;


	public TSF4GRawDHRsp()
	{
		szDH_B	= new byte[64];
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
			// Reached only on success, so a failed pack leaves buffer and usedSize as they were.
			buffer = destBufTemp.getBeginPtr();
			usedSize = destBufTemp.getUsedSize();
		}
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref TdrWriteBuf destBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer 0 or any value above CURRVERSION becomes CURRVERSION before the BASEVERSION
		// check.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeUInt16(wB_size);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}

		// The size field precedes this check in destBuf, so wB_size 65 is written and then
		// rejected.
		if (64 < (wB_size))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// For example, an array of 20 entries with wB_size 40 returns TDR_ERR_VAR_ARRAY_CONFLICT
		// before any entry is written.
		if (szDH_B.Length < (wB_size))
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (wB_size); ++i0)
		{
	
			ret = destBuf.writeUInt8(szDH_B[i0]);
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
		// Assigned whether unpack succeeds or fails.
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
	
		ret = srcBuf.readUInt16(ref wB_size);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		// Sizes 65 and up are rejected before allocation, so szDH_B keeps its previous array on
		// this error.
		if (64 < (wB_size))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// wB_size 0 gives an empty array and the loop does not run.
		szDH_B = new byte[(uint)wB_size];
		for (int i0 = 0; i0 < (wB_size); ++i0)
		{
			ret = srcBuf.readUInt8(ref szDH_B[i0]);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
	
		return ret;
	}
}
}
