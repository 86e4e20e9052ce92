/*
 * Converts a list of up to 20 UInt64 values, sent as the count iPlayerNum followed by that many
 * leading PlayerGID entries. pack writes the count, checks that it lies in 0..20 and fits the
 * array, then writes the entries. unpack reads the count and runs the same range checks, then
 * replaces PlayerGID with an array of exactly that length and fills it. The byte-array overloads
 * check the caller's array, wrap it and hand off to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSReqGetWearInfo : IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public int iPlayerNum;
	public UInt64[] PlayerGID;
	 /// <summary>
	 /// Twenty slots match the largest count the checks accept, so a new instance can pack any
	 /// valid iPlayerNum.
	 /// </summary>
	 public CSReqGetWearInfo()
	 {
	PlayerGID = new UInt64[20];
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
		// buffer and usedSize are updated only when packing succeeds.
		buffer = destBuf_.getBeginPtr();
		usedSize = destBuf_.getUsedSize();
	}
	return ret;
}

public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
{
	 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	 // cutVer 0, or any value above CURRVERSION, becomes CURRVERSION. Both constants are 1, so the
	 // check below cannot fail.
	 if( cutVer == 0 || CURRVERSION < cutVer )
	 {
		 cutVer = CURRVERSION;
	 }
	 if( BASEVERSION > cutVer )
	 {
		 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	 }
	 
		// The count is written before it is checked, so if any check below fails, the count is
		// already in destBuf.
		ret = destBuf.writeInt32(iPlayerNum);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		 if( 0 > iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		 }
		 
		 if( 20 < iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		 }
	
		 // unpack shrinks PlayerGID to the received count. For example, after receiving 3 entries,
		 // setting iPlayerNum to 5 fails here instead of reading past the array.
		 if( PlayerGID.Length < iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		 }

	
		// Only the first iPlayerNum entries are sent; with a count of 3, PlayerGID[3] to
		// PlayerGID[19] are ignored.
		for (int i0 = 0; i0 < iPlayerNum; ++i0)
		{
		ret = destBuf.writeUInt64(PlayerGID[i0]);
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
	 // usedSize is taken from the reader whether or not unpack succeeded.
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
	 

		ret = srcBuf.readInt32(ref iPlayerNum);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		 // The range is checked before allocating, so a negative count, or one above 20, from the
		 // wire never decides the array size.
		 if( 0 > iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		 }
		 
		 if( 20 < iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		 }
	
		// From here on, PlayerGID.Length equals iPlayerNum, not 20. If a read fails partway, the
		// later entries stay zero.
		PlayerGID = new UInt64[iPlayerNum];

		
		for (int i0 = 0; i0 < iPlayerNum; ++i0)
		{
		ret = srcBuf.readUInt64(ref PlayerGID[i0]);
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
