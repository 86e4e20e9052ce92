/*
 * Converts one record to and from the TDR buffers. The record is ullPlayerGID, then bGender, then
 * the count iCount followed by that many leading ResID ints, with at most 20. It can be used on
 * its own through the byte-array overloads. CSResGetWearInfo also calls its buffer overloads on a
 * shared buffer, so its bytes follow the previous element's directly. pack checks the count
 * against 0..20 and the array length. unpack runs the same range checks, then rebuilds ResID with
 * exactly iCount entries.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSWearInfo : IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public UInt64 ullPlayerGID;
	public byte bGender;
	public int iCount;
	public int[] ResID;
	 public CSWearInfo()
	 {
	// Twenty slots match the largest count accepted, so a new instance can pack any valid iCount.
	ResID = new int[20];
	 }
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
	if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
	{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}
	
	TdrWriteBuf destBuf_ = new TdrWriteBuf(ref buffer, size);
	TdrError.ErrorType ret = pack(ref destBuf_, cutVer);
	if( ret == TdrError.ErrorType.TDR_NO_ERROR )
	{
		// buffer and usedSize are updated only on success.
		buffer = destBuf_.getBeginPtr();
		usedSize = destBuf_.getUsedSize();
	}
	return ret;
}

public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
{
	 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	 // cutVer 0, or any value above CURRVERSION, becomes CURRVERSION. Both constants are 1, so the
	 // BASEVERSION check cannot fail.
	 if( cutVer == 0 || CURRVERSION < cutVer )
	 {
		 cutVer = CURRVERSION;
	 }
	 if( BASEVERSION > cutVer )
	 {
		 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	 }
	 
		ret = destBuf.writeUInt64(ullPlayerGID);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		ret = destBuf.writeUInt8(bGender);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		// ullPlayerGID, bGender and the count are all written before the count is checked, so a
		// failed check leaves those bytes in destBuf.
		ret = destBuf.writeInt32(iCount);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		 if( 0 > iCount )
		 {
		     return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		 }
		 
		 if( 20 < iCount )
		 {
		     return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		 }
	
		 // unpack shrinks ResID to the received count. For example, after receiving 2 ids, setting
		 // iCount to 6 fails here instead of indexing past the array.
		 if( ResID.Length < iCount )
		 {
		     return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		 }

	
		// Only the first iCount ids are sent; with iCount at 2, only ResID[0] and ResID[1] go out.
		for (int i0 = 0; i0 < iCount; ++i0)
		{
		ret = destBuf.writeInt32(ResID[i0]);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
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
	 // usedSize comes from the reader whether or not unpack succeeded.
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
	 

		// These reads use the same order as pack; changing either side shifts every later field.
		ret = srcBuf.readUInt64(ref ullPlayerGID);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		ret = srcBuf.readUInt8(ref bGender);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		ret = srcBuf.readInt32(ref iCount);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		 // The range is checked before allocating, so a negative count, or one above 20, never
		 // sizes ResID.
		 if( 0 > iCount )
		 {
		     return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		 }
		 
		 if( 20 < iCount )
		 {
		     return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		 }
	
		// After this, ResID.Length equals iCount. A count of 0 gives an empty array and skips the
		// loop.
		ResID = new int[iCount];

		
		for (int i0 = 0; i0 < iCount; ++i0)
		{
		// If a read fails partway, the remaining ids stay zero and the earlier fields keep their
		// new values.
		ret = srcBuf.readInt32(ref ResID[i0]);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
		    return ret;
		}
		}



	return ret;
}
#endregion

}
}
