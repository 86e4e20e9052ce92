/*
 * Serializes an account record in a fixed field order: wType as uint16, then bFormat as uint8,
 * then the nested stValue. bFormat is handed to stValue's pack and unpack as a selector, so the
 * format field always travels just ahead of the value it selects for. The byte-array overloads
 * check and wrap the caller's array and delegate to the buffer-level overloads. The buffer-level
 * overloads adjust cutVer and pass the adjusted value on to stValue.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class TSF4GAccount: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public ushort	wType;
	public byte	bFormat;
	/// <summary>
	/// Allocated in the constructor, so pack and unpack can call into it without a null check.
	/// </summary>
	public TSF4GIDValue	stValue;

	public TSF4GAccount()
	{
		stValue = new TSF4GIDValue();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;


	/// <summary>
	/// Sets no field and always reports TDR_NO_ERROR.
	/// </summary>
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
			// buffer and usedSize are updated only when the whole record, including stValue,
			// packed without error.
			buffer = destBufTemp.getBeginPtr();
			usedSize = destBufTemp.getUsedSize();
		}
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref TdrWriteBuf destBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer 0, or any value above CURRVERSION, becomes CURRVERSION, and that adjusted value
		// is what stValue receives.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeUInt16(wType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}
	
	
		ret = destBuf.writeUInt8(bFormat);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}
	
	
		// bFormat is widened to long to match the selector parameter of stValue.pack.
		long selectorValTemp = (long)(bFormat);
		ret = stValue.pack(selectorValTemp, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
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
		// usedSize is assigned whether or not unpack succeeded.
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
	
		ret = srcBuf.readUInt16(ref wType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		// bFormat has to be read before stValue, because the value just read becomes the selector
		// handed to stValue.unpack.
		ret = srcBuf.readUInt8(ref bFormat);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		long selectorValTemp = (long)(bFormat);
		ret = stValue.unpack(selectorValTemp, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		return ret;
	}
}
}
