/*
 * Holds a result code, a mart sale ID, and a props count, written and read as three Int32 values
 * in that order through TDR buffers. The byte-array overloads of pack and unpack validate the
 * caller's array, wrap it in a write or read buffer, and delegate to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp; 

namespace csproto
{


public class CSResMartBuyProps : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSResMartBuyProps ()
	{
	}
	public static readonly UInt32  BASEVERSION = 1;
	public static readonly UInt32  CURRVERSION = 1;
	public Int32  iResult;
	public Int32  iMartSaleID;
	public Int32  iPropsCount;
	/// <summary>
	/// Always reports success without touching any field.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
		return terror;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// Fails with TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or for a size
		// past the array's end.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
	
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terror = pack(ref destBuf, cutVer);
	
		if (terror == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// The caller's buffer and usedSize are replaced only after a fully successful pack.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return terror;  
	}
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType terror = TdrError.ErrorType.TDR_NO_ERROR;
	
		// Clamps cutVer 0 or anything above 1 to CURRVERSION. With BASEVERSION also 1, the
		// too-small branch cannot be reached.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		// Fields are written in declaration order. unpack must read them back in exactly this
		// order.
		terror = destBuf.writeInt32(iResult);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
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
	
		// Set whether or not unpacking succeeded, so it may count a partial read.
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
	
		// Stops at the first failed read. Fields already read keep their new values, and later
		// ones keep their old values.
		terror = srcBuf.readInt32(ref iResult);
		if (terror != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terror; 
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
