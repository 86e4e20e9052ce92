/*
 * Serializes a login request record to and from a flat byte buffer, field by field in a fixed
 * order that pack and unpack must both follow. Most fields are fixed-size numbers. The ten sz
 * members are NUL-terminated byte strings, each sent as a 4-byte length followed by the string
 * bytes and a closing zero. Each byte-array overload of pack or unpack wraps the caller's array in
 * a TdrWriteBuf or TdrReadBuf and hands it to the overload that takes the buffer object. That
 * overload stops at the first failing step and returns its error code.
 */
using System;
namespace csproto
{
/// <summary>
/// Each public field below is one wire member. pack writes them and unpack reads them in the same
/// sequence, so reordering a field in one method without the other breaks every message.
/// </summary>
public class CSReqAccountLogin:tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
{
/// <summary>
/// First value on the wire, written with writeUInt32 and read back with readUInt32 before any
/// string.
/// </summary>
public UInt32 dwCltVersion;
/// <summary>
/// Holds a C-style string: the bytes up to the first zero are the value. pack sends only those
/// bytes, so anything after the first zero in the array is ignored.
/// </summary>
public byte[] szOpenID;
public byte[] szAccessToken;
/// <summary>
/// The three byte fields go out as single bytes with writeUInt8, between szAccessToken and
/// szClientVersion.
/// </summary>
public byte bAccountType;
public byte bNetworkType;
public byte bOperatorsType;
public byte[] szClientVersion;
public Int32 iChannelID;
public UInt16 wScreenWidth;
/// <summary>
/// Paired with wScreenWidth as two consecutive UInt16 values on the wire, followed by fDensity.
/// </summary>
public UInt16 wScreenHight;
/// <summary>
/// Written and read with the buffer's float helpers, so its byte layout is whatever writeFloat
/// produces.
/// </summary>
public float fDensity;
public byte[] szSystemHardWare;
public byte[] szCpuHardware;
public UInt16 wMemory;
public byte[] szGLRender;
public byte[] szGLVersion;
public byte[] szSystemSoftware;
public byte[] szPayToken;
public byte[] szPF;
public byte bDeviceType;
public byte bConnectType;
/// <summary>
/// pack and unpack clamp the caller's cutVer to the range from BASEVERSION to CURRVERSION. With
/// both set to 1, every accepted cutVer ends up as 1, and every field is always processed.
/// </summary>
public static readonly UInt32 BASEVERSION = 1;
public static readonly UInt32 CURRVERSION = 1;
/// <summary>
/// Maximum size in bytes of each string member, terminator included. unpack checks against these
/// constants, while pack repeats the same numbers as literals, so a change must be made in both
/// places.
/// </summary>
public static readonly UInt32 LENGTH_szOpenID = 64;
public static readonly UInt32 LENGTH_szAccessToken = 256;
public static readonly UInt32 LENGTH_szClientVersion = 64;
public static readonly UInt32 LENGTH_szSystemHardWare = 64;
public static readonly UInt32 LENGTH_szCpuHardware = 64;
public static readonly UInt32 LENGTH_szGLRender = 64;
public static readonly UInt32 LENGTH_szGLVersion = 64;
public static readonly UInt32 LENGTH_szSystemSoftware = 64;
public static readonly UInt32 LENGTH_szPayToken = 128;
public static readonly UInt32 LENGTH_szPF = 128;

/// <summary>
/// Allocates each string buffer at exactly its LENGTH_ capacity. New arrays are all zero, so a
/// fresh object packs every string as the empty string: a length of 1 and a single zero byte.
/// </summary>
public CSReqAccountLogin ()
{
	szOpenID = new byte[64];
	szAccessToken = new byte[256];
	szClientVersion = new byte[64];
	szSystemHardWare = new byte[64];
	szCpuHardware = new byte[64];
	szGLRender = new byte[64];
	szGLVersion = new byte[64];
	szSystemSoftware = new byte[64];
	szPayToken = new byte[128];
	szPF = new byte[128];
}
/// <summary>
/// Returns success without touching any field. It does not reset an object that unpack has already
/// filled.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType construct()
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
	return iRet;
}
/// <summary>
/// Packs into a caller-supplied array. size is how many bytes of it may be used. On success, buffer
/// is taken back from the write buffer and usedSize receives the number of bytes written.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
{
	// Rejects a null or empty array, or a size larger than the array, before any wrapper object is
	// built.
	if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}

	tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
	// The cutVer check and all field writes happen in the overload that takes the TdrWriteBuf.
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);

	// buffer and usedSize are updated only on success. After a failure, usedSize keeps the
	// caller's value, although some leading fields may already have been written into the array.
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
	{
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
	}

	return iRet;
}
/// <summary>
/// Writes all fields in declaration order into destBuf, starting at its current used position. This
/// lets a caller append this record after other data in the same buffer.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// A cutVer of 0, or one newer than CURRVERSION, is treated as CURRVERSION. For example, cutVer
	// 5 becomes 1.
	if ((0 == cutVer) || (CURRVERSION < cutVer))
	{
		cutVer = CURRVERSION;
	}

	// Only a value below BASEVERSION can still fail here. Since 0 was already replaced, this needs
	// BASEVERSION to be above 1.
	if (BASEVERSION > cutVer)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	// The do/while(false) block runs once. Each break leaves it with iRet holding the first
	// failing call's error, and the writes done up to that point stay in destBuf.
	do
	{
	iRet = destBuf.writeUInt32(this.dwCltVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szOpenID
	int iUsedSizedwLen = destBuf.getUsedSize();
	// Reserves 4 bytes for the length before the string is written. The position saved just above
	// lets the real length be filled in once it is known.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szOpenID
	int iUsedSizeszOpenID = destBuf.getUsedSize();
	// Counts bytes up to the first zero. A count of 64 or more is rejected because it leaves no
	// room for the terminator within LENGTH_szOpenID. For example, 63 characters plus the zero
	// makes exactly 64, which is accepted.
	int iCStrLenszOpenID = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szOpenID);
	if (iCStrLenszOpenID >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	// Only the counted bytes are written, not the whole 64-byte array. The zero terminator is
	// added separately afterwards.
	iRet = destBuf.writeCString(this.szOpenID, iCStrLenszOpenID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szOpenID
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszOpenID = (UInt32)(destBuf.getUsedSize() - iUsedSizeszOpenID);

	// Back-fills the reserved slot with the bytes written since it, terminator included. For the
	// text "abc" the slot gets 4, and the member takes 8 bytes in total: 4 for the length, 3 for
	// the characters and 1 for the zero.
	iRet = destBuf.writeUInt32(iActualUsedSizeszOpenID, (int)iUsedSizedwLen);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szAccessToken
	int iUsedSizedwLen1 = destBuf.getUsedSize();
	// Same reserve, write, terminate and back-fill sequence as szOpenID. Here the limit is 255
	// characters so that, with the zero, it fits LENGTH_szAccessToken of 256.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szAccessToken
	int iUsedSizeszAccessToken = destBuf.getUsedSize();
	int iCStrLenszAccessToken = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szAccessToken);
	if (iCStrLenszAccessToken >= 256)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szAccessToken, iCStrLenszAccessToken);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szAccessToken
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszAccessToken = (UInt32)(destBuf.getUsedSize() - iUsedSizeszAccessToken);

	iRet = destBuf.writeUInt32(iActualUsedSizeszAccessToken, (int)iUsedSizedwLen1);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}


	// Fixed-size fields need no length prefix. A failure here most likely means the write buffer
	// is out of space.
	iRet = destBuf.writeUInt8(this.bAccountType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = destBuf.writeUInt8(this.bNetworkType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = destBuf.writeUInt8(this.bOperatorsType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szClientVersion
	int iUsedSizedwLen2 = destBuf.getUsedSize();
	// Same length-prefixed scheme with a 64-byte limit. The saved offset for each string member
	// comes from its own variable, so each back-fill lands on the right placeholder.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szClientVersion
	int iUsedSizeszClientVersion = destBuf.getUsedSize();
	int iCStrLenszClientVersion = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szClientVersion);
	if (iCStrLenszClientVersion >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szClientVersion, iCStrLenszClientVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szClientVersion
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszClientVersion = (UInt32)(destBuf.getUsedSize() - iUsedSizeszClientVersion);

	iRet = destBuf.writeUInt32(iActualUsedSizeszClientVersion, (int)iUsedSizedwLen2);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Signed 32-bit value, the only signed integer in the record.
	iRet = destBuf.writeInt32(this.iChannelID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = destBuf.writeUInt16(this.wScreenWidth);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = destBuf.writeUInt16(this.wScreenHight);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// After fDensity, the next four members are mostly strings: szSystemHardWare and
	// szCpuHardware, then wMemory, then three more 64-byte strings.
	iRet = destBuf.writeFloat(this.fDensity);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szSystemHardWare
	int iUsedSizedwLen3 = destBuf.getUsedSize();
	// Same length-prefixed pattern, with at most 63 characters before the terminator.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szSystemHardWare
	int iUsedSizeszSystemHardWare = destBuf.getUsedSize();
	int iCStrLenszSystemHardWare = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSystemHardWare);
	if (iCStrLenszSystemHardWare >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szSystemHardWare, iCStrLenszSystemHardWare);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szSystemHardWare
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszSystemHardWare = (UInt32)(destBuf.getUsedSize() - iUsedSizeszSystemHardWare);

	iRet = destBuf.writeUInt32(iActualUsedSizeszSystemHardWare, (int)iUsedSizedwLen3);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szCpuHardware
	int iUsedSizedwLen4 = destBuf.getUsedSize();
	// Same pattern again. Its slot offset is stored in iUsedSizedwLen4 and must not be shared with
	// another member.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szCpuHardware
	int iUsedSizeszCpuHardware = destBuf.getUsedSize();
	int iCStrLenszCpuHardware = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szCpuHardware);
	if (iCStrLenszCpuHardware >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szCpuHardware, iCStrLenszCpuHardware);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szCpuHardware
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszCpuHardware = (UInt32)(destBuf.getUsedSize() - iUsedSizeszCpuHardware);

	iRet = destBuf.writeUInt32(iActualUsedSizeszCpuHardware, (int)iUsedSizedwLen4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Fixed 16-bit value placed between the hardware strings and the graphics strings.
	iRet = destBuf.writeUInt16(this.wMemory);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szGLRender
	int iUsedSizedwLen5 = destBuf.getUsedSize();
	// szGLRender, szGLVersion and szSystemSoftware each use the same 64-byte pattern in turn.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szGLRender
	int iUsedSizeszGLRender = destBuf.getUsedSize();
	int iCStrLenszGLRender = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szGLRender);
	if (iCStrLenszGLRender >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szGLRender, iCStrLenszGLRender);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szGLRender
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszGLRender = (UInt32)(destBuf.getUsedSize() - iUsedSizeszGLRender);

	iRet = destBuf.writeUInt32(iActualUsedSizeszGLRender, (int)iUsedSizedwLen5);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szGLVersion
	int iUsedSizedwLen6 = destBuf.getUsedSize();
	// Same pattern for szGLVersion. Each string's prefix holds its own byte count, so a reader can
	// skip a string without scanning for the zero.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szGLVersion
	int iUsedSizeszGLVersion = destBuf.getUsedSize();
	int iCStrLenszGLVersion = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szGLVersion);
	if (iCStrLenszGLVersion >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szGLVersion, iCStrLenszGLVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szGLVersion
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszGLVersion = (UInt32)(destBuf.getUsedSize() - iUsedSizeszGLVersion);

	iRet = destBuf.writeUInt32(iActualUsedSizeszGLVersion, (int)iUsedSizedwLen6);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szSystemSoftware
	int iUsedSizedwLen7 = destBuf.getUsedSize();
	// Same pattern for szSystemSoftware, the last of the 64-byte strings.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szSystemSoftware
	int iUsedSizeszSystemSoftware = destBuf.getUsedSize();
	int iCStrLenszSystemSoftware = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSystemSoftware);
	if (iCStrLenszSystemSoftware >= 64)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szSystemSoftware, iCStrLenszSystemSoftware);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szSystemSoftware
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszSystemSoftware = (UInt32)(destBuf.getUsedSize() - iUsedSizeszSystemSoftware);

	iRet = destBuf.writeUInt32(iActualUsedSizeszSystemSoftware, (int)iUsedSizedwLen7);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szPayToken
	int iUsedSizedwLen8 = destBuf.getUsedSize();
	// szPayToken and szPF allow up to 127 characters each, matching their 128-byte LENGTH_
	// constants.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szPayToken
	int iUsedSizeszPayToken = destBuf.getUsedSize();
	int iCStrLenszPayToken = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szPayToken);
	if (iCStrLenszPayToken >= 128)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szPayToken, iCStrLenszPayToken);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szPayToken
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszPayToken = (UInt32)(destBuf.getUsedSize() - iUsedSizeszPayToken);

	iRet = destBuf.writeUInt32(iActualUsedSizeszPayToken, (int)iUsedSizedwLen8);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write varchar member's length value, szPF
	int iUsedSizedwLen9 = destBuf.getUsedSize();
	// Same 128-byte pattern for szPF, the last string member before the two trailing bytes.
	iRet = destBuf.reserve(4);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Attempt to write varchar member, szPF
	int iUsedSizeszPF = destBuf.getUsedSize();
	int iCStrLenszPF = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szPF);
	if (iCStrLenszPF >= 128)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		break;
	}

	iRet = destBuf.writeCString(this.szPF, iCStrLenszPF);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Write the end symbol of varchar member, szPF
	iRet = destBuf.writeUInt8(0);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Get the used size during write the varible.
	UInt32 iActualUsedSizeszPF = (UInt32)(destBuf.getUsedSize() - iUsedSizeszPF);

	iRet = destBuf.writeUInt32(iActualUsedSizeszPF, (int)iUsedSizedwLen9);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// The two trailing single-byte fields close the record. A reader must consume them after szPF
	// to stay in step.
	iRet = destBuf.writeUInt8(this.bDeviceType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = destBuf.writeUInt8(this.bConnectType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}
	
	}
	while(false);

	// TDR_NO_ERROR only if every write succeeded. Otherwise it is the error from the step that
	// triggered the break.
	return iRet;
}
/// <summary>
/// Reads one record from the first size bytes of buffer into this object's fields.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
{
	// Same argument checks as the byte-array pack, made before any field is changed.
	if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	}

    // The read buffer is limited to size bytes, so reads past that point fail instead of running
    // into the rest of the array.
    tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
	
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);

	// Unlike pack, usedSize is set even when unpacking fails. It then shows how far reading got,
	// not the size of a whole record.
	usedSize = srcBuf.getUsedSize();

	return iRet;
}
/// <summary>
/// Reads fields in exactly the order pack writes them. On an error, fields read earlier keep their
/// new values and later fields keep their old ones.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
{
	tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

	// Same cutVer clamping as in pack. With both versions equal to 1, every input ends up as 1.
	if ((0 == cutVer) || (CURRVERSION < cutVer))
	{
		cutVer = CURRVERSION;
	}

	if (BASEVERSION > cutVer)
	{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	}

	// Single-pass block. Any break returns the first error with the object partly updated.
	do
	{
	// Consumes the first 4 bytes of the record.
	iRet = srcBuf.readUInt32(ref this.dwCltVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Read the length value of varchar member, szOpenID
	UInt32 iActualSizeszOpenID = 0;
	// The length prefix counts the string bytes plus the terminator, as back-filled by pack.
	iRet = srcBuf.readUInt32(ref iActualSizeszOpenID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Makes sure the declared length does not run past the unread part of the buffer before
	// anything is allocated or copied.
	if ((long)iActualSizeszOpenID > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	// If the current array is too short, it is replaced by one of exactly the declared size, but
	// only up to LENGTH_szOpenID. A longer array is kept as is. For example, a length of 10 into
	// the default 64-byte array reuses it, while a length of 65 is rejected as too big.
	if (iActualSizeszOpenID > this.szOpenID.GetLength(0))
	{
		if (iActualSizeszOpenID <= LENGTH_szOpenID)
		{
			this.szOpenID = new byte[iActualSizeszOpenID]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	// A length of 0 is refused because even an empty string needs its one terminator byte.
	if (1 > iActualSizeszOpenID)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	// Copies exactly the declared number of bytes from the stream into the array.
	iRet = srcBuf.readCString(ref this.szOpenID, (int)iActualSizeszOpenID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// The last byte read must be the terminator. For example, length 3 with bytes 'a','b','c'
	// fails here.
	if (0 != this.szOpenID[iActualSizeszOpenID-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// The first zero must be the last byte read, so no zero may appear earlier. For example,
	// length 4 with 'a','b',0,0 gives cstrlen 2, plus 1 is 3, which is not 4, so the read is
	// rejected.
	Int32 iCStrLenszOpenID = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szOpenID)+1;
	if (iActualSizeszOpenID != iCStrLenszOpenID)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read the length value of varchar member, szAccessToken
	UInt32 iActualSizeszAccessToken = 0;
	// szAccessToken goes through the same checks: it must fit the remaining input, be at most 256
	// bytes, be at least 1 byte, and end in its only zero.
	iRet = srcBuf.readUInt32(ref iActualSizeszAccessToken);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszAccessToken > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszAccessToken > this.szAccessToken.GetLength(0))
	{
		if (iActualSizeszAccessToken <= LENGTH_szAccessToken)
		{
			this.szAccessToken = new byte[iActualSizeszAccessToken]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszAccessToken)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szAccessToken, (int)iActualSizeszAccessToken);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szAccessToken[iActualSizeszAccessToken-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszAccessToken = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szAccessToken)+1;
	if (iActualSizeszAccessToken != iCStrLenszAccessToken)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// The three single-byte fields follow the second string directly, with no padding.
	iRet = srcBuf.readUInt8(ref this.bAccountType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = srcBuf.readUInt8(ref this.bNetworkType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = srcBuf.readUInt8(ref this.bOperatorsType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Read the length value of varchar member, szClientVersion
	UInt32 iActualSizeszClientVersion = 0;
	// Same length-prefixed read and checks for szClientVersion, capped at 64 bytes.
	iRet = srcBuf.readUInt32(ref iActualSizeszClientVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszClientVersion > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszClientVersion > this.szClientVersion.GetLength(0))
	{
		if (iActualSizeszClientVersion <= LENGTH_szClientVersion)
		{
			this.szClientVersion = new byte[iActualSizeszClientVersion]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszClientVersion)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szClientVersion, (int)iActualSizeszClientVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szClientVersion[iActualSizeszClientVersion-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszClientVersion = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szClientVersion)+1;
	if (iActualSizeszClientVersion != iCStrLenszClientVersion)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read straight into the field by ref, in the same position pack wrote it.
	iRet = srcBuf.readInt32(ref this.iChannelID);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = srcBuf.readUInt16(ref this.wScreenWidth);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = srcBuf.readUInt16(ref this.wScreenHight);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = srcBuf.readFloat(ref this.fDensity);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Read the length value of varchar member, szSystemHardWare
	UInt32 iActualSizeszSystemHardWare = 0;
	// The hardware and graphics strings that follow each repeat the same sequence: read the
	// length, check the remaining input, size the array, check for a zero length, copy the bytes,
	// check the terminator, compare lengths.
	iRet = srcBuf.readUInt32(ref iActualSizeszSystemHardWare);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszSystemHardWare > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszSystemHardWare > this.szSystemHardWare.GetLength(0))
	{
		if (iActualSizeszSystemHardWare <= LENGTH_szSystemHardWare)
		{
			this.szSystemHardWare = new byte[iActualSizeszSystemHardWare]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszSystemHardWare)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szSystemHardWare, (int)iActualSizeszSystemHardWare);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szSystemHardWare[iActualSizeszSystemHardWare-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszSystemHardWare = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSystemHardWare)+1;
	if (iActualSizeszSystemHardWare != iCStrLenszSystemHardWare)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read the length value of varchar member, szCpuHardware
	UInt32 iActualSizeszCpuHardware = 0;
	iRet = srcBuf.readUInt32(ref iActualSizeszCpuHardware);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszCpuHardware > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszCpuHardware > this.szCpuHardware.GetLength(0))
	{
		if (iActualSizeszCpuHardware <= LENGTH_szCpuHardware)
		{
			this.szCpuHardware = new byte[iActualSizeszCpuHardware]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszCpuHardware)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szCpuHardware, (int)iActualSizeszCpuHardware);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szCpuHardware[iActualSizeszCpuHardware-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszCpuHardware = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szCpuHardware)+1;
	if (iActualSizeszCpuHardware != iCStrLenszCpuHardware)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// The fixed 16-bit field between szCpuHardware and szGLRender.
	iRet = srcBuf.readUInt16(ref this.wMemory);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	// Read the length value of varchar member, szGLRender
	UInt32 iActualSizeszGLRender = 0;
	iRet = srcBuf.readUInt32(ref iActualSizeszGLRender);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszGLRender > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszGLRender > this.szGLRender.GetLength(0))
	{
		if (iActualSizeszGLRender <= LENGTH_szGLRender)
		{
			this.szGLRender = new byte[iActualSizeszGLRender]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszGLRender)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szGLRender, (int)iActualSizeszGLRender);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szGLRender[iActualSizeszGLRender-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszGLRender = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szGLRender)+1;
	if (iActualSizeszGLRender != iCStrLenszGLRender)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read the length value of varchar member, szGLVersion
	UInt32 iActualSizeszGLVersion = 0;
	iRet = srcBuf.readUInt32(ref iActualSizeszGLVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszGLVersion > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszGLVersion > this.szGLVersion.GetLength(0))
	{
		if (iActualSizeszGLVersion <= LENGTH_szGLVersion)
		{
			this.szGLVersion = new byte[iActualSizeszGLVersion]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszGLVersion)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szGLVersion, (int)iActualSizeszGLVersion);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szGLVersion[iActualSizeszGLVersion-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszGLVersion = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szGLVersion)+1;
	if (iActualSizeszGLVersion != iCStrLenszGLVersion)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read the length value of varchar member, szSystemSoftware
	UInt32 iActualSizeszSystemSoftware = 0;
	iRet = srcBuf.readUInt32(ref iActualSizeszSystemSoftware);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszSystemSoftware > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszSystemSoftware > this.szSystemSoftware.GetLength(0))
	{
		if (iActualSizeszSystemSoftware <= LENGTH_szSystemSoftware)
		{
			this.szSystemSoftware = new byte[iActualSizeszSystemSoftware]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszSystemSoftware)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szSystemSoftware, (int)iActualSizeszSystemSoftware);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szSystemSoftware[iActualSizeszSystemSoftware-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszSystemSoftware = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSystemSoftware)+1;
	if (iActualSizeszSystemSoftware != iCStrLenszSystemSoftware)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read the length value of varchar member, szPayToken
	UInt32 iActualSizeszPayToken = 0;
	// szPayToken allows up to 128 bytes including the terminator. An array that was reallocated
	// smaller earlier may be reallocated again here.
	iRet = srcBuf.readUInt32(ref iActualSizeszPayToken);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszPayToken > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszPayToken > this.szPayToken.GetLength(0))
	{
		if (iActualSizeszPayToken <= LENGTH_szPayToken)
		{
			this.szPayToken = new byte[iActualSizeszPayToken]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszPayToken)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szPayToken, (int)iActualSizeszPayToken);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szPayToken[iActualSizeszPayToken-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszPayToken = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szPayToken)+1;
	if (iActualSizeszPayToken != iCStrLenszPayToken)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Read the length value of varchar member, szPF
	UInt32 iActualSizeszPF = 0;
	// szPF is the last string. Its checks match the other 128-byte member.
	iRet = srcBuf.readUInt32(ref iActualSizeszPF);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if ((long)iActualSizeszPF > srcBuf.getLeftSize())
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		break;
	}

	if (iActualSizeszPF > this.szPF.GetLength(0))
	{
		if (iActualSizeszPF <= LENGTH_szPF)
		{
			this.szPF = new byte[iActualSizeszPF]; 
		}
		else
		{
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			break;
		}
	}

	if (1 > iActualSizeszPF)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		break;
	}

	iRet = srcBuf.readCString(ref this.szPF, (int)iActualSizeszPF);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	if (0 != this.szPF[iActualSizeszPF-1])
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	Int32 iCStrLenszPF = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szPF)+1;
	if (iActualSizeszPF != iCStrLenszPF)
	{
		iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		break;
	}

	// Both trailing bytes must be present. A record cut off just before them still fails, after
	// every string has already been stored.
	iRet = srcBuf.readUInt8(ref this.bDeviceType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}

	iRet = srcBuf.readUInt8(ref this.bConnectType);
	if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
	{
		break;
	}
	
	}
	while(false);
	
	// TDR_NO_ERROR only when the whole record was read and every string check passed.
	return iRet;
}
}
}
