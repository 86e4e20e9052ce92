/*
 * Holds two category records and converts them between objects, bytes and text. pack and unpack
 * write and read a versioned stream in which each string is preceded by a four-byte length. load
 * reads the same fields, but strings come from fixed 64-byte slots, and the reader's disableEndian
 * is called first. Each byte-array overload checks the buffer, wraps it in a TdrWriteBuf or
 * TdrReadBuf, and hands off to the buffer overload. That overload clamps cutVer, then handles the
 * fields in declaration order and stops at the first error. The nested stAppAttr is handled by its
 * own methods with the same cutVer.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdir_cs
{
public class CategoryStaticInfo : tsf4g_csharp_interface
{
	/// <summary>
	/// Fixed 64-byte, zero-terminated name buffer; pack accepts at most 63 characters so the
	/// terminator still fits.
	/// </summary>
	public byte[] szName = new byte[64];
	public Int32 iCltAttr;
	public Int32 iCltAttr1;
	public AppStaticAttr stAppAttr = new AppStaticAttr();
	public byte[] szCurVersion = new byte[64];
	public byte bWindowAttr;
	public byte bAppID;
	public UInt32 dwCltFlag;

	/// <summary>
	/// cutVer 0, or any value above CURRVERSION, is treated as CURRVERSION; for example, 0 or 9
	/// becomes 7, while 5 stays 5.
	/// </summary>
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 7;
	/// <summary>
	/// These four fields all start at version 7; when cutVer is below 7 they are neither written
	/// nor read.
	/// </summary>
	public static readonly UInt32 VERSION_szCurVersion = 7;
	public static readonly UInt32 VERSION_bWindowAttr = 7;
	public static readonly UInt32 VERSION_bAppID = 7;
	public static readonly UInt32 VERSION_dwCltFlag = 7;


	/// <summary>
	/// Sets the numeric defaults and constructs the nested attribute; the two string buffers are
	/// left as they are.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


		iCltAttr = 0;

		iCltAttr1 = 0;

		// If the nested construct fails, the method returns before bWindowAttr, bAppID and
		// dwCltFlag get their defaults.
		iRet = stAppAttr.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
		{
			return iRet;
		}

		bWindowAttr = 1;

		bAppID = 1;

		dwCltFlag = 0;

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		// A size larger than the array, an empty array or a null array is rejected before any
		// writer is created.
		if (null == buffer 
		    || 0 == buffer.GetLength(0) 
		    || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		
		TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer) ;
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{ 
			// buffer and usedSize are updated only on success; on failure the caller's values stay
			// unchanged.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return iRet;
	}
	
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// The same clamp is repeated in unpack and load; all three must agree or a record packed
		// at one version can't be read back.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Records where the length slot sits, reserves four bytes there, writes the string, then
		// goes back and fills in the real length.
		int nSizeInfoPos1 = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(UInt32));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		int nMarkPos1 = destBuf.getUsedSize();
		int nLen1 = 0;
		nLen1 = TdrTypeUtil.cstrlen(szName);
		// The bound is 64 and not 65 because the terminating zero written below must also fit in
		// the reader's 64-byte array.
		if (nLen1 >= 64)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szName, nLen1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The terminator is written explicitly, so the stored length counts it; for "abc" the
		// length slot holds 4.
		iRet = destBuf.writeUInt8((byte)0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		int nMarkPos2 = destBuf.getUsedSize();
		// Length is measured from after the slot to after the terminator: "abc" gives nMarkPos2 −
		// nMarkPos1 = 3 + 1 = 4.
		UInt32 iUsedLen1 = (UInt32)(nMarkPos2 - nMarkPos1);
		iRet = destBuf.writeUInt32((UInt32)iUsedLen1, nSizeInfoPos1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32(iCltAttr);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iCltAttr1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Nested attributes sit between the fixed fields and the version-7 tail, and unpack reads
		// them at the same point.
		iRet =  stAppAttr.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// With cutVer below 7, the record ends right after stAppAttr; no length slot is reserved
		// for szCurVersion.
		if (VERSION_szCurVersion <= cutVer) 
		{
			int nSizeInfoPos2 = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(UInt32));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int nMarkPos3 = destBuf.getUsedSize();
			int nLen2 = 0;
			nLen2 = TdrTypeUtil.cstrlen(szCurVersion);
			if (nLen2 >= 64)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szCurVersion, nLen2);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((byte)0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int nMarkPos4 = destBuf.getUsedSize();
			UInt32 iUsedLen2 = (UInt32)(nMarkPos4 - nMarkPos3);
			iRet = destBuf.writeUInt32((UInt32)iUsedLen2, nSizeInfoPos2);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		if (VERSION_bWindowAttr <= cutVer) 
		{
			iRet = destBuf.writeUInt8(bWindowAttr);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		if (VERSION_bAppID <= cutVer) 
		{
			iRet = destBuf.writeUInt8(bAppID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		if (VERSION_dwCltFlag <= cutVer) 
		{
			iRet = destBuf.writeUInt32(dwCltFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		
		return iRet;
	}
	
	/// <summary>
	/// usedSize is set even when unpacking fails, so it reports how far reading got before the
	/// error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer 
		    || 0 == buffer.GetLength(0) 
		    || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		UInt32 iUsedLen1 = 0;
		iRet = srcBuf.readUInt32(ref iUsedLen1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The stored length is checked against the bytes left before anything is read, so a short
		// buffer fails cleanly.
		if (iUsedLen1 > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}

		// Lengths above the 64-byte array are refused before readCString can copy into it.
		if (iUsedLen1 > szName.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		// A length of zero is refused, because even an empty string carries its terminator byte.
		if (1 > iUsedLen1)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szName, (int)iUsedLen1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The last byte counted by the length must be the terminator.
		if (0 != szName[iUsedLen1 - 1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// The first zero must also be that last byte, so embedded zeros are refused: stored bytes
		// "ab\0c\0" with length 5 give cstrlen 2 + 1 = 3, which does not equal 5.
		int nlen1 = TdrTypeUtil.cstrlen(szName) + 1;
		if (iUsedLen1 != nlen1)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		iRet = srcBuf.readInt32(ref iCltAttr);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCltAttr1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet =  stAppAttr.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Same length-prefixed string checks as for szName; when cutVer is below 7, szCurVersion
		// keeps whatever it held before.
		if (VERSION_szCurVersion <= cutVer) 
		{
			UInt32 iUsedLen2 = 0;
			iRet = srcBuf.readUInt32(ref iUsedLen2);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			if (iUsedLen2 > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}

			if (iUsedLen2 > szCurVersion.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			if (1 > iUsedLen2)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szCurVersion, (int)iUsedLen2);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			if (0 != szCurVersion[iUsedLen2 - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int nlen2 = TdrTypeUtil.cstrlen(szCurVersion) + 1;
			if (iUsedLen2 != nlen2)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

		}
		if (VERSION_bWindowAttr <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bWindowAttr);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			// A field missing from an older stream gets the same default construct uses, so the
			// object stays consistent after unpack.
			bWindowAttr = 1;

		}
		if (VERSION_bAppID <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bAppID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			bAppID = 1;

		}
		if (VERSION_dwCltFlag <= cutVer) 
		{
			iRet = srcBuf.readUInt32(ref dwCltFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			// Zero matches construct's default for dwCltFlag.
			dwCltFlag = 0;

		}
		
		return iRet;
	}

	/// <summary>
	/// Same wrapper as unpack: usedSize reflects the bytes consumed, even on error.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer 
		    || 0 == buffer.GetLength(0) 
		    || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}


	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		// Called before any read, so every field below, nested ones included, is read with the
		// reader in this mode.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reads the full 64-byte slot no matter where the string ends, with no length prefix and
		// no terminator checks, unlike unpack.
		int iCursize = 64;
		iRet = srcBuf.readCString(ref szName, iCursize);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCltAttr);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCltAttr1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet =  stAppAttr.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The 64-byte szCurVersion slot is present only from version 7; if it is skipped, the old
		// contents remain.
		if (VERSION_szCurVersion <= cutVer) 
		{
			int iCursize1 = 64;
			iRet = srcBuf.readCString(ref szCurVersion, iCursize1);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		if (VERSION_bWindowAttr <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bWindowAttr);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			// The defaults for absent version-7 fields match those in unpack.
			bWindowAttr = 1;

		}
		if (VERSION_bAppID <= cutVer) 
		{
			iRet = srcBuf.readUInt8(ref bAppID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			bAppID = 1;

		}
		if (VERSION_dwCltFlag <= cutVer) 
		{
			iRet = srcBuf.readUInt32(ref dwCltFlag);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		}
		else
		{
			dwCltFlag = 0;

		}
		
		return iRet;
	}
	
	/// <summary>
	/// The text is copied out even when visualize fails partway, so the caller may get a partial
	/// dump.
	/// </summary>
	public TdrError.ErrorType visualize(ref string buffer, int indent,char separator)
	{
		TdrVisualBuf destBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref destBuf,indent,separator);
		buffer = destBuf.getVisualBuf();
		
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent,  char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szName]", szName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCltAttr]", "{0:d}", iCltAttr);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCltAttr1]", "{0:d}", iCltAttr1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		// Prints a header line for the nested struct, then prints its fields one level deeper.
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stAppAttr]", true);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// A negative indent is passed to the nested struct unchanged instead of incremented.
		if (0 > indent)
		{
			iRet =  stAppAttr.visualize(ref destBuf, indent,separator);
		} else {
			iRet =  stAppAttr.visualize(ref destBuf, indent+1,separator);
		}
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// szCurVersion is printed whatever version the data came from.
		iRet = TdrBufUtil.printString(ref destBuf, indent, separator, "[szCurVersion]", szCurVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Byte fields are shown as two-digit hex, for example 1 as 0x01.
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bWindowAttr]", "0x{0:x2}", bWindowAttr);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[bAppID]", "0x{0:x2}", bAppID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwCltFlag]", "{0:d}", dwCltFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	/// <summary>
	/// Checks the size, wraps the array and asks the reader overload, which never yields a size.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size,ref UInt32 sizeInfo)
	{
		if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);

		return iRet;
	}

	/// <summary>
	/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo untouched, since this
	/// record has no size field.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO ;
	}
}

/// <summary>
/// A signed status byte followed by nested dynamic attributes. There is only version 1, so any
/// cutVer of 0 or above 1 becomes 1. No field is version-gated and there is no length prefix: the
/// stream is one byte followed by whatever stAppAttr writes.
/// </summary>
public class CategoryDynamicInfo : tsf4g_csharp_interface
{
	public SByte chStatus;
	public AppDynamicAttr stAppAttr = new AppDynamicAttr();

	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;


	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


		// Status defaults to 1; the nested attributes then get their own defaults.
		chStatus = 1;

		iRet = stAppAttr.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
		{
			return iRet;
		}

		return iRet;
	}
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer 
		    || 0 == buffer.GetLength(0) 
		    || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		
		TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer) ;
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{ 
			// As in the static record, buffer and usedSize change only when packing succeeds.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return iRet;
	}
	
	
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
	
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// A single raw byte with no length slot, so unpack must read it first, before the nested
		// data.
		iRet = destBuf.writeInt8(chStatus);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet =  stAppAttr.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}
	
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer 
		    || 0 == buffer.GetLength(0) 
		    || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		// usedSize is assigned whatever the result, showing the bytes consumed before any error.
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The read order mirrors pack: status byte, then nested attributes.
		iRet = srcBuf.readInt8(ref chStatus);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet =  stAppAttr.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if (null == buffer 
		    || 0 == buffer.GetLength(0) 
		    || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		
		return iRet;
	}


	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		// Same layout as unpack; the only differences are the disableEndian call and the nested
		// load.
		srcBuf.disableEndian();
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt8(ref chStatus);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet =  stAppAttr.load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref string buffer, int indent,char separator)
	{
		TdrVisualBuf destBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref destBuf,indent,separator);
		buffer = destBuf.getVisualBuf();
		
		return iRet;
	}
	
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent,  char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// The signed status byte is printed with the same two-digit hex format used for unsigned
		// bytes.
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chStatus]", "0x{0:x2}", chStatus);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stAppAttr]", true);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// As in the static record, a negative indent reaches the nested visualize unchanged.
		if (0 > indent)
		{
			iRet =  stAppAttr.visualize(ref destBuf, indent,separator);
		} else {
			iRet =  stAppAttr.visualize(ref destBuf, indent+1,separator);
		}
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size,ref UInt32 sizeInfo)
	{
		if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);

		return iRet;
	}

	/// <summary>
	/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without touching sizeInfo or reading from
	/// srcBuf.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO ;
	}
}
}
