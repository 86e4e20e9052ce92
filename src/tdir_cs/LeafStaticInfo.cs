/*
 * Holds a leaf's static settings (three zero-terminated byte strings, bitmap and attribute
 * integers, a nested AppStaticAttr, and three small fields added in version 7) and serializes them
 * in three forms. pack writes each string as a four-byte length, then the string bytes, then a
 * zero; the length is patched in after the string is written. unpack reads that layout back and
 * checks each length against the bytes left, the array capacity and the actual terminator. load
 * instead passes fixed array capacities to readCString with endian handling disabled. All three
 * skip or default fields whose version constant exceeds the cut version, and visualize renders
 * every field as text.
 */
using System;
namespace tdir_cs
{

public class LeafStaticInfo:tsf4g_tdr_csharp.tsf4g_csharp_interface
{
	/// <summary>
	/// String capacities that match the constructor's arrays: szName and szCurVersion hold 64 bytes
	/// and szVirConnUrl holds 512. pack requires each string to be shorter than its capacity so the
	/// terminator fits, and load passes these lengths to readCString.
	/// </summary>
	private const int CHAR_ARRAY_GROUP_NAME_LEN = 64;
	private const int STATIC_MAX_PATH_LEN = 512;
	public byte[] szName;
	public UInt32 dwBitmapMask;
	public byte[] szVirConnUrl;
	public byte[] szCurVersion;
	public Int32 iCltAttr;
	public Int32 iCltAttr1;
	public AppStaticAttr stAppAttr;
	public byte bWindowAttr;
	public byte bAppID;
	public UInt32 dwCltFlag;

	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 7;
	/// <summary>
	/// The version in which each optional field appears: szVirConnUrl from 4, the last three fields
	/// from 7. Below that version they are neither written nor read. unpack and load then give the
	/// last three their construct defaults, but szVirConnUrl keeps whatever it held.
	/// </summary>
	public static readonly UInt32 VERSION_szVirConnUrl = 4;
	public static readonly UInt32 VERSION_bWindowAttr = 7;
	public static readonly UInt32 VERSION_bAppID = 7;
	public static readonly UInt32 VERSION_dwCltFlag = 7;



	/// <summary>
	/// Each array is allocated at full capacity once; construct never clears them, so the three
	/// strings keep earlier content across a reset.
	/// </summary>
	public LeafStaticInfo()
	{
		szName = new byte[64];
		szVirConnUrl = new byte[512];
		szCurVersion = new byte[64];
		stAppAttr = new AppStaticAttr();
	}

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// Zeroes the numeric fields and resets stAppAttr, then gives the version-7 fields the defaults
	// 1, 1 and 0, the same values unpack and load apply below version 7; if stAppAttr fails, those
	// three are left unchanged.
	dwBitmapMask = 0;
	iCltAttr = 0;
	iCltAttr1 = 0;
	
	iRet = stAppAttr.construct();
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	bWindowAttr =  1 ;
	
	bAppID =  1 ;
	
	dwCltFlag = 0 ;
	
	return iRet;
}

///对外接口///支持变长
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, 
		ref int usedSize, UInt32 cutVer)
{
	// Uses the same checks as the other generated wrappers; buffer and usedSize are only assigned
	// when packing succeeds.
	if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}
	tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
	{
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
	}
	return iRet;
}

///内部接口
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	int sizePos=0;
	int sizePos_szName=0;
	int actSize_szName=0;
	int cstrLen_szName=0;
	int sizePos_szVirConnUrl=0;
	int actSize_szVirConnUrl=0;
	int cstrLen_szVirConnUrl=0;
	int sizePos_szCurVersion=0;
	int actSize_szCurVersion=0;
	int cstrLen_szCurVersion=0;
	// 0 or any value above 7 becomes 7, so all optional fields are packed; e.g. cutVer 5 packs
	// szVirConnUrl but none of the version-7 fields.
	if (0 == cutVer || cutVer > CURRVERSION)
	{
		cutVer = CURRVERSION;
	}
	if (cutVer < BASEVERSION)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	// Reserves a four-byte placeholder at sizePos for the string's length, which is only known
	// after the bytes are written and is then patched in by position.
	sizePos = destBuf.getUsedSize();
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	sizePos_szName = destBuf.getUsedSize();
	// A length of 64 or more is rejected because the string plus its terminator must fit the
	// 64-byte array that unpack reads into.
	cstrLen_szName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
        if( cstrLen_szName >= CHAR_ARRAY_GROUP_NAME_LEN)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    else
    {
        iRet = destBuf.writeCString( szName, cstrLen_szName);
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // The terminator is written separately because writeCString is given only cstrLen bytes,
        // and unpack requires this zero as the last counted byte.
        iRet = destBuf.writeUInt8((byte)0);
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }
	// The patched length includes the terminator: for szName "abc", 3 bytes plus a zero are
	// written and 4 goes into the placeholder, so the field takes 8 bytes in all.
	actSize_szName = destBuf.getUsedSize() - sizePos_szName;
	
	
	iRet = destBuf.writeUInt32( (UInt32)actSize_szName, sizePos);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	
	
	iRet = destBuf.writeUInt32(dwBitmapMask);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
    
	// Below version 4, neither the length nor the bytes of szVirConnUrl are written, so
	// szCurVersion's prefix follows dwBitmapMask directly.
	if (VERSION_szVirConnUrl <= cutVer)  
	{
		sizePos = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		sizePos_szVirConnUrl = destBuf.getUsedSize();
		cstrLen_szVirConnUrl = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szVirConnUrl);
        // The URL array holds 512 bytes, so at most 511 text bytes may come before the terminator.
        if( cstrLen_szVirConnUrl >= STATIC_MAX_PATH_LEN)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    else
    {
        iRet = destBuf.writeCString( szVirConnUrl, cstrLen_szVirConnUrl);
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeUInt8((byte)0);
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }
		actSize_szVirConnUrl = destBuf.getUsedSize() - sizePos_szVirConnUrl;
		
		
		iRet = destBuf.writeUInt32( (UInt32)actSize_szVirConnUrl, sizePos);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	
	sizePos = destBuf.getUsedSize();
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	sizePos_szCurVersion = destBuf.getUsedSize();
	cstrLen_szCurVersion = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szCurVersion);
        if( cstrLen_szCurVersion >= CHAR_ARRAY_GROUP_NAME_LEN)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    else
    {
        iRet = destBuf.writeCString( szCurVersion, cstrLen_szCurVersion);
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        iRet = destBuf.writeUInt8((byte)0);
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
    }
	actSize_szCurVersion = destBuf.getUsedSize() - sizePos_szCurVersion;
	
	
	iRet = destBuf.writeUInt32( (UInt32)actSize_szCurVersion, sizePos);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	
	iRet = destBuf.writeInt32(iCltAttr);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	iRet = destBuf.writeInt32(iCltAttr1);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	// stAppAttr receives the normalized cutVer so that its own version-dependent fields match this
	// record's.
	iRet = stAppAttr.pack(ref destBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
    
	// The version-7 fields come last, one byte, one byte and four bytes, so a version-7 record is
	// six bytes longer after stAppAttr than one packed at versions 1 to 6.
	if (VERSION_bWindowAttr <= cutVer) 
	{
		iRet = destBuf.writeUInt8(bWindowAttr);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
    
	if (VERSION_bAppID <= cutVer) 
	{
		iRet = destBuf.writeUInt8(bAppID);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
    
	if (VERSION_dwCltFlag <= cutVer) 
	{
		iRet = destBuf.writeUInt32(dwCltFlag);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	
	return iRet;
}
///对外接口///支持变长
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, 
                           ref int usedSize, UInt32 cutVer)
{
	if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}
	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
	tsf4g_tdr_csharp.TdrError.ErrorType iRet =unpack(ref srcBuf,cutVer);
	// usedSize is assigned even on failure and then reports how many bytes the reader had
	// consumed.
	usedSize = srcBuf.getUsedSize();
	return iRet;
}

///内部接口
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	UInt32 sizeInfo_szName = 0;
    UInt32 cstrLen_szName = 0;
	UInt32 sizeInfo_szVirConnUrl = 0;
    UInt32 cstrLen_szVirConnUrl = 0;
	UInt32 sizeInfo_szCurVersion = 0;
    UInt32 cstrLen_szCurVersion = 0;
	if (0 == cutVer || cutVer > CURRVERSION)
	{
		cutVer = CURRVERSION;
	}
	if (cutVer < BASEVERSION)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	// Before reading, the length prefix from pack must not exceed the bytes left, must fit
	// szName's 64 bytes, and must be at least 1 so there is room for the terminator.
	iRet = srcBuf.readUInt32(ref sizeInfo_szName);
	if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
	{
		return iRet;
	}
	if ((long)sizeInfo_szName > srcBuf.getLeftSize() )
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	}
    if( (int)sizeInfo_szName  > szName.GetLength(0)) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG ;
    }
    if(1 > sizeInfo_szName) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL ;
    } 
    iRet = srcBuf.readCString(ref szName, (int)(sizeInfo_szName  ));
    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
    {
        return iRet ;
    }
    // The string must end exactly at the stated length: a prefix of 6 over the bytes
    // 'a','b',0,0,0,0 passes this check, but cstrlen gives 2, and 2+1 is not 6, so
    // TDR_ERR_STR_LEN_CONFLICT is returned.
    if(szName[(sizeInfo_szName )-1] != 0 ) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT ;
    }
    cstrLen_szName = (UInt32)(tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName)+1);
    if(sizeInfo_szName != cstrLen_szName) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT ;
    }   
	
	
	iRet = srcBuf.readUInt32(ref dwBitmapMask);
	if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
	{
		return iRet;
	}
	
	
	// Below version 4 the URL is not present in the data and szVirConnUrl keeps its previous
	// contents.
	if (VERSION_szVirConnUrl <= cutVer)
	{
		iRet = srcBuf.readUInt32(ref sizeInfo_szVirConnUrl);
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
		{
			return iRet;
		}
		if ((long)sizeInfo_szVirConnUrl > srcBuf.getLeftSize() )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
        if( (int)sizeInfo_szVirConnUrl  > szVirConnUrl.GetLength(0)) 
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG ;
        }
        if(1 > sizeInfo_szVirConnUrl) 
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL ;
        } 
        iRet = srcBuf.readCString(ref szVirConnUrl, (int)(sizeInfo_szVirConnUrl  ));
        if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
        {
            return iRet ;
        }
        if(szVirConnUrl[(sizeInfo_szVirConnUrl )-1] != 0 ) 
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT ;
        }
        cstrLen_szVirConnUrl = (UInt32)(tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szVirConnUrl)+1);
        if(sizeInfo_szVirConnUrl != cstrLen_szVirConnUrl) 
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT ;
        }   
		
	}
	
	// szCurVersion goes through the same prefix, capacity, terminator and length checks as szName,
	// against its own 64-byte array.
	iRet = srcBuf.readUInt32(ref sizeInfo_szCurVersion);
	if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
	{
		return iRet;
	}
	if ((long)sizeInfo_szCurVersion > srcBuf.getLeftSize() )
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	}
    if( (int)sizeInfo_szCurVersion  > szCurVersion.GetLength(0)) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG ;
    }
    if(1 > sizeInfo_szCurVersion) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL ;
    } 
    iRet = srcBuf.readCString(ref szCurVersion, (int)(sizeInfo_szCurVersion  ));
    if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
    {
        return iRet ;
    }
    if(szCurVersion[(sizeInfo_szCurVersion )-1] != 0 ) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT ;
    }
    cstrLen_szCurVersion = (UInt32)(tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szCurVersion)+1);
    if(sizeInfo_szCurVersion != cstrLen_szCurVersion) 
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT ;
    }   
	
	
	iRet = srcBuf.readInt32(ref iCltAttr);
	if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
	{
		return iRet;
	}
	
	iRet = srcBuf.readInt32(ref iCltAttr1);
	if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
	{
		return iRet;
	}
	
	// The normalized cutVer is handed to stAppAttr so that it reads the same layout pack wrote.
	iRet = stAppAttr.unpack(ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	// Below version 7 these three fields are absent from the data and are set to the construct
	// defaults 1, 1 and 0 instead of being read.
	if (VERSION_bWindowAttr <= cutVer)
	{
		iRet = srcBuf.readUInt8(ref bWindowAttr);
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
		{
			return iRet;
		}
		
	}
	else
	{
		bWindowAttr = 1 ;
	}
    
	if (VERSION_bAppID <= cutVer)
	{
		iRet = srcBuf.readUInt8(ref bAppID);
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
		{
			return iRet;
		}
		
	}
	else
	{
		bAppID = 1 ;
	}
    
	if (VERSION_dwCltFlag <= cutVer)
	{
		iRet = srcBuf.readUInt32(ref dwCltFlag);
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) 
		{
			return iRet;
		}
		
	}
	else
	{
		dwCltFlag = 0 ;
	}
	return iRet;
}

public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{	
	if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}

	tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
	tsf4g_tdr_csharp.TdrError.ErrorType iRet =load(ref srcBuf,cutVer);
	usedSize = srcBuf.getUsedSize();
	return iRet;
}

///内部接口
public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
{
	// load reads with endian handling disabled and expects no length prefixes: each string is read
	// by passing its full capacity, 64 or 512, to readCString, and this method runs none of
	// unpack's terminator or length checks.
	srcBuf.disableEndian();
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	int iCharArrayLen=0;

	if (0 == cutVer || cutVer > CURRVERSION)
	{
		cutVer = CURRVERSION;
	}
	if (BASEVERSION > cutVer)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	iCharArrayLen = CHAR_ARRAY_GROUP_NAME_LEN;
	iRet = srcBuf.readCString(ref szName, iCharArrayLen);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	iRet = srcBuf.readUInt32(ref dwBitmapMask);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
    
	// The URL is only read from version 4 on, at the same position it has in pack and unpack.
	if (VERSION_szVirConnUrl <= cutVer)
	{
		iCharArrayLen = STATIC_MAX_PATH_LEN;
		iRet = srcBuf.readCString(ref szVirConnUrl, iCharArrayLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	}
	
	iCharArrayLen = CHAR_ARRAY_GROUP_NAME_LEN;
	iRet = srcBuf.readCString(ref szCurVersion, iCharArrayLen);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	iRet = srcBuf.readInt32(ref iCltAttr);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	
	iRet = srcBuf.readInt32(ref iCltAttr1);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stAppAttr.load(ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// The version-7 fields are handled as in unpack: they are read at version 7, and otherwise
	// given the defaults 1, 1 and 0.
	if (VERSION_bWindowAttr <= cutVer)
	{
		iRet = srcBuf.readUInt8(ref bWindowAttr);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	else
	{
	 bWindowAttr =  1 ;
	}
    
	if (VERSION_bAppID <= cutVer)
	{
		iRet = srcBuf.readUInt8(ref bAppID);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	else
	{
	 bAppID =  1 ;
	}
    
	if (VERSION_dwCltFlag <= cutVer)
	{
		iRet = srcBuf.readUInt32(ref dwCltFlag);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
	}
	else
	{
	 dwCltFlag = 0 ;
	}
	return iRet;
}

     public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
{
	tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
	buffer = destBuf.getVisualBuf();
	return iRet;
}

///内部接口
public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// All three strings are printed, szVirConnUrl included, whatever cut version the data was read
	// with.
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szName]", szName);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwBitmapMask]", "{0:d}", dwBitmapMask);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szVirConnUrl]", szVirConnUrl);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printString(ref destBuf, indent, separator, "[szCurVersion]", szCurVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCltAttr]", "{0:d}", iCltAttr);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCltAttr1]", "{0:d}", iCltAttr1);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stAppAttr]", true);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// A negative indent reaches stAppAttr unchanged; a non-negative one is increased by one, so
	// the nested fields print one level deeper.
	if (0 > indent)
	{
		iRet = stAppAttr.visualize(ref destBuf, indent, separator);
	}
	else
	{
		iRet = stAppAttr.visualize(ref destBuf, indent + 1, separator);
	}
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// The two byte fields print as two-digit hex, e.g. the default 1 appears as 0x01, while the
	// other integers print in decimal.
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bWindowAttr]", "0x{0:x2}", bWindowAttr);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bAppID]", "0x{0:x2}", bAppID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwCltFlag]", "{0:d}", dwCltFlag);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	return iRet;
}

public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size,
		ref UInt32 sizeInfo)
{
// Only the array length and size are validated before the reader overload is called.
if ( buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
{
	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}
tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
return getSizeInfo(srcBuf, ref sizeInfo);

}

public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
{
	// No size-info field is defined for this structure, so this always returns
	// TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo untouched.
	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
}
};
}
