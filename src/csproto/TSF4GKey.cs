/*
 * Serializes a short length-prefixed value: bLength as uint8, followed by bLength entries of
 * szValue as uint8. bLength is allowed up to 128 even though a byte could hold 255. Pack writes
 * from the existing array, which must be at least bLength long. Unpack allocates a fresh array of
 * exactly bLength entries. The byte-array overloads check and wrap the caller's array and delegate
 * to the buffer-level overloads.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class TSF4GKey: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public byte	bLength;
	/// <summary>
	/// Starts with 128 entries, the cap; after unpack it is replaced by an array of bLength
	/// entries.
	/// </summary>
	public byte[] 	szValue;


	public TSF4GKey()
	{
		szValue	= new byte[128];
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
			// Only a successful pack updates buffer and usedSize.
			buffer = destBufTemp.getBeginPtr();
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
	
		ret = destBuf.writeUInt8(bLength);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}
	
		// The length byte is already in destBuf when this runs. For example, bLength 200 is
		// written and then TDR_ERR_REFER_SURPASS_COUNT is returned.
		if (128 < (bLength))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Guards against a shorter array. For example, after unpacking bLength 16 the array has 16
		// entries, so setting bLength to 32 makes pack fail here.
		if (szValue.Length < (bLength))
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (bLength); ++i0)
		{
	
			ret = destBuf.writeUInt8(szValue[i0]);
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
		// usedSize is reported even when unpack returns an error.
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
	
		ret = srcBuf.readUInt8(ref bLength);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		// Rejects 129 to 255 before allocating, so szValue keeps its old contents on this error.
		if (128 < (bLength))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// bLength 0 yields an empty array and the loop does not run.
		szValue = new byte[(uint)bLength];
		for (int i0 = 0; i0 < (bLength); ++i0)
		{
			ret = srcBuf.readUInt8(ref szValue[i0]);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
	
		return ret;
	}
}
}
