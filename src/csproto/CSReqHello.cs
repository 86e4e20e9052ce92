/*
 * Serializes a message with one signed 8-bit field, chReserve, to and from a TDR buffer. Each
 * direction has a byte-array entry point and a buffer-level overload. The byte-array entry point
 * checks the array, wraps it in a TdrWriteBuf or TdrReadBuf and delegates. The buffer-level
 * overload adjusts the cut version and then writes or reads the field.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSReqHello: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public sbyte	chReserve;


	public CSReqHello()
	{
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
		// Rejects a null or empty array, or a size larger than the array, before any write buffer
		// is built.
		if (null == buffer ||  buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBufTemp = new TdrWriteBuf(ref buffer, size);
	
		TdrError.ErrorType ret = pack(ref destBufTemp, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// Results are copied back only on success, so a failed pack leaves usedSize as the
			// caller passed it.
			buffer = destBufTemp.getBeginPtr();
			usedSize = destBufTemp.getUsedSize();
		}
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref TdrWriteBuf destBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or one above CURRVERSION is replaced by CURRVERSION; with both constants
		// at 1, cutVer 0 or 7 becomes 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeInt8(chReserve);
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
		// Unlike pack, usedSize is set even when unpack fails.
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
	
		ret = srcBuf.readInt8(ref chReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		return ret;
	}
}
}
