/*
 * Converts a list of up to 20 nested CSWearInfo records, sent as the count iPlayerNum followed by
 * the records. Each element is packed or unpacked on the same TdrWriteBuf or TdrReadBuf, so each
 * record's bytes come straight after the previous one. pack writes the count, checks it against
 * 0..20 and the array length, then packs each element. unpack reads and checks the count, then
 * rebuilds astWearInfo with exactly that many new elements before filling them. The byte-array
 * overloads check and wrap the caller's array, then call the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
public class CSResGetWearInfo : IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public int iPlayerNum;
	public CSWearInfo[] astWearInfo;
	 public CSResGetWearInfo()
	 {
	// All 20 slots get an instance, so pack never meets a null element for any count the checks
	// allow.
	astWearInfo = new CSWearInfo[20];
	for( int i=0;i<20;++i)
	{
	astWearInfo[i]= new CSWearInfo();
	}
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
		// buffer and usedSize change only when packing succeeds.
		buffer = destBuf_.getBeginPtr();
		usedSize = destBuf_.getUsedSize();
	}
	return ret;
}

public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
{
	 TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	 // cutVer 0, or any value above CURRVERSION, becomes CURRVERSION. With both constants at 1,
	 // the check below cannot fail.
	 if( cutVer == 0 || CURRVERSION < cutVer )
	 {
		 cutVer = CURRVERSION;
	 }
	 if( BASEVERSION > cutVer )
	 {
		 return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	 }
	 
		// The count is written before the range checks, so a failed check leaves it already in
		// destBuf.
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
	
		 // unpack leaves astWearInfo only as long as the received count. Raising iPlayerNum
		 // afterwards is caught here, for example a count of 4 against an array of 2.
		 if( astWearInfo.Length < iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		 }

	
		for (int i0 = 0; i0 < iPlayerNum; ++i0)
		{
		// The settled cutVer is passed on, and each element settles it again against its own
		// version constants.
		ret = astWearInfo[i0].pack(ref destBuf, cutVer);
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
	 

		ret = srcBuf.readInt32(ref iPlayerNum);
		if(  ret != TdrError.ErrorType.TDR_NO_ERROR )
		{
		    return ret;
		}
		 // Checking the range before allocating keeps a negative count, or one above 20, from
		 // sizing the array.
		 if( 0 > iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		 }
		 
		 if( 20 < iPlayerNum )
		 {
		     return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		 }
	
		// Every element is a fresh instance, so each element's unpack fills its own fields and
		// replaces its own ResID array.
		astWearInfo = new CSWearInfo[iPlayerNum];
		for(int i=0;i<iPlayerNum;++i)
		{
		astWearInfo[i]= new CSWearInfo();
		}
		
		for (int i0 = 0; i0 < iPlayerNum; ++i0)
		{
		// If an element fails, the earlier elements are filled and the later ones keep the
		// defaults of a new CSWearInfo.
		ret = astWearInfo[i0].unpack(ref srcBuf, cutVer);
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
