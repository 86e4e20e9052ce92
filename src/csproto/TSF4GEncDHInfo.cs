/*
 * Serializes an encrypted-info record in this order: bEncMethod as uint8, wEncInfoLen as uint16,
 * then wEncInfoLen entries of szEncryptedInfo as uint8, with a cap of 1024 entries. Pack reads
 * from the current array, which must hold at least wEncInfoLen entries. Unpack allocates a new
 * array of exactly the length read. The byte-array overloads check the caller's array, wrap it in
 * a TdrWriteBuf or TdrReadBuf and delegate to the buffer-level overloads.
 */
using System.Runtime.InteropServices;
using tsf4g_tdr_csharp;

namespace csproto
{
public class TSF4GEncDHInfo: IPackable, IUnpackable, tsf4g_csharp_interface 
{
	public byte	bEncMethod;
	public ushort	wEncInfoLen;
	/// <summary>
	/// Starts at the 1024-entry cap; after unpack its length equals wEncInfoLen.
	/// </summary>
	public byte[] 	szEncryptedInfo;


	public TSF4GEncDHInfo()
	{
		szEncryptedInfo	= new byte[1024];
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
			buffer = destBufTemp.getBeginPtr();
			usedSize = destBufTemp.getUsedSize();
		}
		
		return ret;
	}
	
	public TdrError.ErrorType pack([In,Out] ref TdrWriteBuf destBuf, [In]uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer 0 or above CURRVERSION is replaced by CURRVERSION before the BASEVERSION check.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeUInt8(bEncMethod);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}
	
		ret = destBuf.writeUInt16(wEncInfoLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;	
		}
	
		// bEncMethod and wEncInfoLen have already been written when this check runs, so a rejected
		// length leaves both in destBuf. For example, wEncInfoLen 2000 fails here after three
		// fields' worth of header has been written.
		if (1024 < (wEncInfoLen))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// With wEncInfoLen 300 and an array of 256 entries, this returns
		// TDR_ERR_VAR_ARRAY_CONFLICT before any entry is written.
		if (szEncryptedInfo.Length < (wEncInfoLen))
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (wEncInfoLen); ++i0)
		{
	
			ret = destBuf.writeUInt8(szEncryptedInfo[i0]);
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
		// Set on failure as well as success, unlike the pack overload.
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
	
		// If a later step fails, bEncMethod and wEncInfoLen keep the values already read.
		ret = srcBuf.readUInt8(ref bEncMethod);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		ret = srcBuf.readUInt16(ref wEncInfoLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
	
		if (1024 < (wEncInfoLen))
		{
			 return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Sized exactly to wEncInfoLen, so a following pack of the same object passes the length
		// check unless wEncInfoLen is raised first.
		szEncryptedInfo = new byte[(uint)wEncInfoLen];
		for (int i0 = 0; i0 < (wEncInfoLen); ++i0)
		{
			ret = srcBuf.readUInt8(ref szEncryptedInfo[i0]);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
	
		return ret;
	}
}
}
