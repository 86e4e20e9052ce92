/*
 * Holds one category record (its ID, its parent ID, a flag word and two nested info structures)
 * and converts it to and from byte buffers and readable text. Each byte-array method checks the
 * array, wraps it in a TDR read or write buffer and hands off to the overload that takes that
 * buffer object. Those overloads handle the fields in one fixed order: the three UInt32 values,
 * then stStaticInfo, then stDynamicInfo, passing the same cut version down. pack, unpack and load
 * must keep that order, and any failing step returns its error at once, leaving later fields
 * unprocessed.
 */
using System;
namespace tdir_cs
{
public class CategoryEntry:tsf4g_tdr_csharp.tsf4g_csharp_interface
{
	public UInt32 ulCategoryID;
	public UInt32 ulParentID;
	public UInt32 dwFlag;
	public CategoryStaticInfo stStaticInfo;
	public CategoryDynamicInfo stDynamicInfo;

	/// <summary>
	/// pack, unpack and load clamp the cut version into this range before using it and pass the
	/// clamped value on to both nested structures.
	/// </summary>
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 7;



	/// <summary>
	/// The nested structures are created here, once, so every other method can call into them
	/// directly; construct resets them but never replaces them.
	/// </summary>
	public CategoryEntry()
	{
		stStaticInfo = new CategoryStaticInfo();
		stDynamicInfo = new CategoryDynamicInfo();
	}

    public tsf4g_tdr_csharp.TdrError.ErrorType construct()
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// Zeroes the scalars and then asks each nested structure to reset itself; if stStaticInfo
	// fails, its error is returned and stDynamicInfo is left as it was.
	ulCategoryID = 0;
	ulParentID = 0;
	dwFlag = 0;

	iRet = stStaticInfo.construct();
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stDynamicInfo.construct();
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	return iRet;
}

///对外接口///支持变长
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, 
		ref int usedSize, UInt32 cutVer)
{
	// Rejects a null or empty array and any size larger than the array, e.g. size 100 on a 64-byte
	// array returns TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written.
	if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}
	tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
	{
		// buffer and usedSize are only assigned when packing succeeds, so after a failure usedSize
		// keeps the caller's value.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
	}
	return iRet;
}

///内部接口
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// A cut version of 0 or above CURRVERSION means the latest layout: cutVer 0 or 9 both pack as
	// version 7.
	if (0 == cutVer || cutVer > CURRVERSION)
	{
		cutVer = CURRVERSION;
	}
	if (cutVer < BASEVERSION)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	// This order is the wire format and must match unpack and load exactly: three four-byte
	// values, 12 bytes in all, come before any nested data.
	iRet = destBuf.writeUInt32(ulCategoryID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = destBuf.writeUInt32(ulParentID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = destBuf.writeUInt32(dwFlag);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	// The normalized cutVer goes to the nested structures so that they include or drop their own
	// version-dependent fields consistently with this record.
	iRet = stStaticInfo.pack(ref destBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stDynamicInfo.pack(ref destBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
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
	// usedSize is assigned even when unpacking fails, so it then reports how far the reader got
	// rather than the length of a full record.
	usedSize = srcBuf.getUsedSize();
	return iRet;
}

///内部接口
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	if (0 == cutVer || cutVer > CURRVERSION)
	{
		cutVer = CURRVERSION;
	}
	if (cutVer < BASEVERSION)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	iRet = srcBuf.readUInt32(ref ulCategoryID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readUInt32(ref ulParentID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readUInt32(ref dwFlag);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stStaticInfo.unpack(ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stDynamicInfo.unpack(ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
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
	// Unlike unpack, load first calls disableEndian on the reader; apart from that, the field
	// order and version handling are the same.
	srcBuf.disableEndian();
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	if (0 == cutVer || cutVer > CURRVERSION)
	{
		cutVer = CURRVERSION;
	}
	if (BASEVERSION > cutVer)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	iRet = srcBuf.readUInt32(ref ulCategoryID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readUInt32(ref ulParentID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = srcBuf.readUInt32(ref dwFlag);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stStaticInfo.load(ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = stDynamicInfo.load(ref srcBuf, cutVer);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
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

	// The two IDs go through printTdrIP, while dwFlag goes through printVariable with a decimal
	// format, so their text forms differ.
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printTdrIP(ref destBuf, indent, separator, "[ulCategoryID]", ulCategoryID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printTdrIP(ref destBuf, indent, separator, "[ulParentID]", ulParentID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwFlag]", "{0:d}", dwFlag);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	// A nested structure is printed as its label and then its own fields; a negative indent is
	// passed through unchanged, while a non-negative one grows by one, e.g. indent 2 prints the
	// nested fields at 3.
	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stStaticInfo]", true);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	if (0 > indent)
	{
		iRet = stStaticInfo.visualize(ref destBuf, indent, separator);
	}
	else
	{
		iRet = stStaticInfo.visualize(ref destBuf, indent + 1, separator);
	}
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}

	iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stDynamicInfo]", true);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	if (0 > indent)
	{
		iRet = stDynamicInfo.visualize(ref destBuf, indent, separator);
	}
	else
	{
		iRet = stDynamicInfo.visualize(ref destBuf, indent + 1, separator);
	}
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		return iRet;
	}
	return iRet;
}

public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size,
		ref UInt32 sizeInfo)
{
// Only the array length and size are validated here; the result always comes from the reader
// overload below.
if ( buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
{
	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}
tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
return getSizeInfo(srcBuf, ref sizeInfo);

}

public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
{
	// This record defines no size-info field, so this always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO
	// without reading srcBuf or setting sizeInfo.
	return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
}
};
}
