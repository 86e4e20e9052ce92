/*
 * Converts a byte bType and an int iDiamond to and from the TDR buffers, in that fixed order. The
 * byte-array overloads check the array and wrap it, then hand off to the buffer overloads. Those
 * overloads settle cutVer and move each field in turn, stopping at the first error.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSNotifyRelationReward : IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public byte bType;
	public int iDiamond;
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
/// <summary>
/// Does no work and always returns TDR_NO_ERROR.
/// </summary>
public TdrError.ErrorType construct()
{
 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
 return ret;
}
#region "pack"

public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
	// A null or empty array, or a size larger than the array, fails before any buffer is built.
	if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
	{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}
	
	TdrWriteBuf destBuf_ = new TdrWriteBuf(ref buffer, size);
	TdrError.ErrorType ret = pack(ref destBuf_, cutVer);
	if( ret == TdrError.ErrorType.TDR_NO_ERROR )
	{
		// buffer and usedSize change only on success, so the caller keeps its old values when
		// packing fails.
		buffer = destBuf_.getBeginPtr();
		usedSize = destBuf_.getUsedSize();
	}
	return ret;
}

public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
{
	 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	 // cutVer 0, or anything above CURRVERSION, becomes CURRVERSION. With both constants at 1,
	 // every cutVer ends up as 1.
	 if( cutVer == 0 || CURRVERSION < cutVer )
	 {
		 cutVer = CURRVERSION;
	 }
	 if( BASEVERSION > cutVer )
	 {
		 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	 }
	 
		// bType goes first and iDiamond second. unpack reads them in the same order, so reordering
		// one side without the other shifts every value.
		ret = destBuf.writeUInt8(bType);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		ret = destBuf.writeInt32(iDiamond);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}


	return ret;
}
#endregion
#region "unpack"

public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
	if (buffer == null ||  buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
	{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}
	 TdrReadBuf srcBuf_ = new TdrReadBuf(ref buffer, size);
	 TdrError.ErrorType ret = unpack(ref srcBuf_, cutVer);
	 // usedSize is set from the reader even when unpack returns an error.
	 usedSize = srcBuf_.getUsedSize();
	return ret;
}

public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
{
	 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	 if( cutVer == 0 || CURRVERSION < cutVer )
	 {
		 cutVer = CURRVERSION;
	 }
	 if( BASEVERSION > cutVer )
	 {
		 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	 }
	 

		ret = srcBuf.readUInt8(ref bType);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		// If this read fails, bType already holds the new value while iDiamond still holds its old
		// one.
		ret = srcBuf.readInt32(ref iDiamond);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}


	return ret;
}
#endregion

}
}
