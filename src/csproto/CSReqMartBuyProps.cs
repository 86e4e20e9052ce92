/*
 * Holds a mart sale ID and a props count, written and read as two Int32 values in that order
 * through TDR buffers. The byte-array overloads validate the caller's array, wrap it, and delegate
 * to the buffer overloads, which do the actual field work.
 */
using System;
using tsf4g_tdr_csharp; 

namespace csproto
{


public class CSReqMartBuyProps : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSReqMartBuyProps ()
	{
	}
	public static readonly UInt32  BASEVERSION = 1;
	public static readonly UInt32  CURRVERSION = 1;
	public Int32  iMartSaleID;
	public Int32  iPropsCount;
	/// <summary>
	/// Always returns TDR_NO_ERROR and leaves both fields unchanged.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
		return terror;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// A null or empty array, or a size beyond the array's length, is rejected before any
		// wrapping.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terror = pack(ref destBuf, cutVer);
	
		if (terror == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// Only on success are the buffer and usedSize updated. A failed pack leaves usedSize
			// as the caller passed it.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return terror;  
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
	
		// A cutVer of 0 or greater than 1 is treated as 1. With both version constants at 1, the
		// following check never returns an error.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		terror = destBuf.writeInt32(iMartSaleID);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = destBuf.writeInt32(iPropsCount);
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
	
		// Reports the bytes consumed even on error, so the caller can see where reading stopped.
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
	
		terror = srcBuf.readInt32(ref iMartSaleID);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
		terror = srcBuf.readInt32(ref iPropsCount);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
		}
	
		return terror;
	}
}

}
