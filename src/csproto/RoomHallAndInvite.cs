/*
 * Converts room-hall player lists and room-invite messages to and from a compact binary form using
 * TDR write and read buffers. Each class offers a byte-array pack/unpack that checks the array,
 * wraps it in a buffer and calls the buffer-level overload. That overload clamps the requested
 * version, then writes or reads fields in one fixed order and returns the first error code it
 * meets. Nicknames travel as a 4-byte length, the text bytes and a zero terminator. Arrays travel
 * as a 1-byte count followed by that many elements. Nested messages share the caller's buffer, so
 * pack and unpack must keep the same field order.
 */
namespace csproto
{
using System.Xml.Schema;
using System.Xml.Serialization;
using tsf4g_tdr_csharp;

/// <summary>
/// Wire layout: 8-byte account id, 1-byte gender, 1-byte level, then the length-prefixed nickname;
/// with nickname "Bob" that is 8+1+1+4+4 = 18 bytes.
/// </summary>
public class CSRoomHallPlayer : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSRoomHallPlayer ()
	{
		// The nickname array starts at 40 bytes; pack accepts at most 39 text bytes so the
		// terminator still fits.
		szNickName = new byte[(int)LENGTH_szNickName];
	}

	/// <summary>
	/// With both versions at 1, any requested cutVer is clamped to 1 before fields are processed.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Returns success without touching any field; defaults come from the constructor.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array; buffer and usedSize are only
	/// reassigned when packing succeeds.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			// The caller's reference is replaced by the write buffer's start, so callers should
			// keep using the returned array.
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 means "current", and anything above CURRVERSION is lowered to it, so for
		// example 0 and 5 both become 1.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Field order here must mirror unpack exactly, because the stream carries no field tags.
		iRet = destBuf.writeUInt64(ullAccountGid);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt8(chGender);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt8(chLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Saves the offset of a 4-byte length slot and reserves it, because the string's byte
		// count is only known after writing it.
		int iSizeSzNickName = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		int iStart = destBuf.getUsedSize();
		// The text length is the count before the first zero byte; 40 or more means no room for
		// the terminator and is rejected.
		int iStrLen = TdrTypeUtil.cstrlen(szNickName);
		if (iStrLen >= LENGTH_szNickName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szNickName, iStrLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// An explicit zero terminator is written after the text, and unpack checks that it is
		// there.
		iRet = destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int iTail = destBuf.getUsedSize();
		// The stored length includes the terminator: "Bob" gives iStrLen 3, iLen 4.
		uint iLen = (uint)(iTail - iStart);
		// Fills the reserved slot at its saved offset with the final length.
		iRet = destBuf.writeUInt32(iLen,iSizeSzNickName);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Unlike pack, usedSize is set even when unpacking fails, reporting how far reading got.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);

		usedSize = destBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt64(ref ullAccountGid);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt8(ref chGender);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt8(ref chLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		uint iTmp = 0;

		// Reads the nickname length written by pack, which counts the terminator.
		iRet = srcBuf.readUInt32(ref iTmp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The declared length must fit in the unread bytes before any copying happens.
		if (iTmp > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array grows to the declared length when needed, but never past 40 bytes; a larger
		// length is refused.
		if (iTmp > szNickName.GetLength(0))
		{
			if(LENGTH_szNickName >= iTmp)
			{
				szNickName = new byte[iTmp];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A zero length is refused because a valid string needs at least its terminator.
		if (1 > iTmp)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szNickName, (int)iTmp);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The last declared byte must be the zero terminator.
		if (0 != szNickName[iTmp-1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// Rejects embedded zeros: "Bob\0" with length 4 gives 3+1 = 4 and passes, while "B\0b\0"
		// gives 2 and conflicts.
		int iStrActLen = TdrTypeUtil.cstrlen(szNickName) + 1;
		
		if (iTmp != iStrActLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		return iRet;
	}

	/// <summary>
	/// Account id, always the first 8 bytes of a player entry.
	/// </summary>
	public ulong ullAccountGid;
        
		/// <summary>
		/// Maximum nickname bytes including the terminator, shared by pack's length check and
		/// unpack's resize limit.
		/// </summary>
		public static readonly uint LENGTH_szNickName = 40;
		public byte[] szNickName;
        
	/// <summary>
	/// Gender and level are each one signed byte on the wire.
	/// </summary>
	public sbyte chGender;
        
	public sbyte chLevel;
        
}

/// <summary>
/// Carries a 1-byte player count followed by up to 20 player entries packed back to back.
/// </summary>
public class CSResGetRoomHallPlayers : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSResGetRoomHallPlayers ()
	{
		// Preallocates 20 empty players so a sender can fill entries and set bCount without
		// allocating.
		astPlayerList = new CSRoomHallPlayer[20];
		for (int i = 0; i < 20; i++)
		{
			astPlayerList[i] = new CSRoomHallPlayer();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count byte is written before it is checked against the limit and the array length.
		iRet = destBuf.writeUInt8(bCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// More than 20 entries is refused even if the array is larger.
		if (20 < bCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Refused when bCount exceeds the array; for example, after unpacking 3 players the array
		// holds 3, so setting bCount to 5 fails here.
		if (astPlayerList.Length < bCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Only the first bCount entries are sent; any later entries are ignored.
		for (int i = 0; i < bCount; i++)
		{
			iRet = astPlayerList[i].pack(ref destBuf, cutVer);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Same wrapper as pack's, but usedSize is reported whether or not unpacking succeeds.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);

		usedSize = destBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt8(ref bCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (20 < bCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Replaces the array with exactly bCount fresh players, so earlier contents are dropped
		// and a count of 0 yields an empty array.
		astPlayerList = new CSRoomHallPlayer[bCount];
		for (int i = 0; i < bCount; i++)
		{
			astPlayerList[i] = new CSRoomHallPlayer();
		}

		for (int i = 0; i < bCount; i++)
		{
			// Each player reads on from where the previous one stopped in the shared buffer.
			iRet = astPlayerList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Number of valid entries in astPlayerList, from 0 to 20.
	/// </summary>
	public byte bCount;
        
		public CSRoomHallPlayer[] astPlayerList;
        
}

/// <summary>
/// Carries a 1-byte count and up to 4 account ids of 8 bytes each; two ids pack to 1+16 = 17 bytes.
/// </summary>
public class CSReqInvitePlayerJoinRoom : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSReqInvitePlayerJoinRoom ()
	{
		// Room for the maximum of 4 ids; bCount decides how many are sent.
		AccountGid = new ulong[4];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// More than 4 ids is refused, as is a count larger than the array below.
		if (4 < bCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (AccountGid.Length < bCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i = 0; i < bCount; i++)
		{
			iRet = destBuf.writeUInt64(AccountGid[i]);

			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);

		usedSize = destBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt8(ref bCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (4 < bCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// The array is resized to exactly the received count, dropping earlier ids.
		AccountGid = new ulong[bCount];

		for (int i = 0; i < bCount; i++)
		{
			// Each id is read straight into its array slot.
			iRet = srcBuf.readUInt64(ref AccountGid[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	/// <summary>
	/// Number of ids in AccountGid that are sent, from 0 to 4.
	/// </summary>
	public byte bCount;
        
		public ulong[] AccountGid;
        
}

/// <summary>
/// Wire layout: length-prefixed nickname, then a 4-byte room number, then a 4-byte game model; the
/// nickname rules match the player entry above.
/// </summary>
public class CSNotifyPlayerBeInvite : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSNotifyPlayerBeInvite ()
	{
		szNickName = new byte[(int)LENGTH_szNickName];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reserves the nickname's 4-byte length slot, which is filled in after the text and
		// terminator are written.
		int iSizeSzNickName = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		int iStart = destBuf.getUsedSize();
		int iStrLen = TdrTypeUtil.cstrlen(szNickName);
		if (iStrLen >= LENGTH_szNickName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szNickName, iStrLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt8(0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int iTail = destBuf.getUsedSize();
		uint iLen = (uint)(iTail - iStart);
		iRet = destBuf.writeUInt32(iLen,iSizeSzNickName);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The room number follows the nickname bytes, the same order unpack uses.
		iRet = destBuf.writeInt32(iRoomNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The game model is written last as an unsigned 4-byte value.
		iRet = destBuf.writeUInt32(dwGameModel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);

		usedSize = destBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		uint iTmp = 0;

		iRet = srcBuf.readUInt32(ref iTmp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Length checks match the player entry: the length must fit in the remaining data, be from
		// 1 to 40, and end in a terminator.
		if (iTmp > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if (iTmp > szNickName.GetLength(0))
		{
			if(LENGTH_szNickName >= iTmp)
			{
				szNickName = new byte[iTmp];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (1 > iTmp)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szNickName, (int)iTmp);
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (0 != szNickName[iTmp-1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		int iStrActLen = TdrTypeUtil.cstrlen(szNickName) + 1;
		
		if (iTmp != iStrActLen)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// Read only after the nickname passes all its length checks, since the string's size
		// decides where this field starts.
		iRet = srcBuf.readInt32(ref iRoomNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwGameModel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	
		/// <summary>
		/// Limit of 40 bytes including the terminator, as in the player entry.
		/// </summary>
		public static readonly uint LENGTH_szNickName = 40;
		public byte[] szNickName;
        
	/// <summary>
	/// Room number, signed 4 bytes.
	/// </summary>
	public int iRoomNum;
        
	/// <summary>
	/// Game model, unsigned 4 bytes.
	/// </summary>
	public uint dwGameModel;
        
}

/// <summary>
/// Holds only a signed 4-byte room number, so it always packs to 4 bytes.
/// </summary>
public class CSReqAcceptPlayerInvite : IPackable, IUnpackable, tsf4g_csharp_interface
{
	/// <summary>
	/// Nothing to allocate; iRoomNum starts at 0.
	/// </summary>
	public CSReqAcceptPlayerInvite ()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iRoomNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);

		usedSize = destBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iRoomNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public int iRoomNum;
        
}

/// <summary>
/// Wire layout: a signed 4-byte result, then the nested room data in the same buffer.
/// </summary>
public class CSResAcceptPlayerInvite : IPackable, IUnpackable, tsf4g_csharp_interface
{
	public CSResAcceptPlayerInvite ()
	{
		// stRoomData is created here because pack and unpack call its methods directly; setting it
		// to null makes both throw.
		stRoomData = new CSNewRoomData();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iResult);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested room data is written into the same buffer with the same clamped version,
		// right after the result.
		iRet = stRoomData.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer)||(0 == buffer.GetLength(0))||(size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);

		usedSize = destBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iResult);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Fills the existing stRoomData in place rather than creating a new one.
		iRet = stRoomData.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	/// <summary>
	/// Result code sent ahead of the room data.
	/// </summary>
	public int iResult;
        
		public CSNewRoomData stRoomData;
        
        
}

}
