/*
 * Defines four room-creation messages that write their public fields, in declaration order, into a
 * TDR write buffer and read them back in the same order from a TDR read buffer. Each string is
 * stored as a 4-byte length prefix, then its bytes, then a zero byte. The prefix slot is reserved
 * first and filled in once the string's size is known. Each type has a byte-array entry point that
 * wraps the caller's array and a buffer entry point that does the work; the buffer entry point
 * also nests one message inside another. The response carries the full room data, which in turn
 * carries four position entries and a game info block.
 */
using tsf4g_tdr_csharp;
namespace csproto
{
	/// <summary>
	/// Full room record: name, password, owner id, lock flag, room number, vip level, four position
	/// entries and a game info block, serialized in that order.
	/// </summary>
	public class CSNewRoomData : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// Arrays start at their maximum lengths, and all four position slots plus the game info
		/// object are created here. Unpack reads into these existing objects rather than allocating
		/// them, so it depends on this setup.
		/// </summary>
		public CSNewRoomData ()
		{
			szRoomName = new byte[30];
			szPasswd = new byte[9];
			// Both pack and unpack loop over exactly four entries, so this length has to stay in
			// step with those loops.
			astPositionList = new CSPositionInfo[4];
			for (int i = 0; i < 4; ++i) {
				astPositionList [i] = new CSPositionInfo ();
			}
			stRoomGameInfo = new CSRoomGameInfo ();
		}
		/// <summary>
		/// With BASEVERSION and CURRVERSION both 1, every cutVer becomes 1 after clamping (0 and
		/// anything above 1 are replaced), so the too-small check cannot trigger for this type.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public byte[] szRoomName;
		/// <summary>
		/// Capacity including the terminator: pack allows at most 29 bytes before the zero, and
		/// unpack accepts a length prefix of at most 30, zero included.
		/// </summary>
		public static readonly uint LENGTH_szRoomName = 30;
		public byte[] szPasswd;
		/// <summary>
		/// Same rule as the room name: at most 8 bytes before the zero on pack, and a prefix of at
		/// most 9 on unpack.
		/// </summary>
		public static readonly uint LENGTH_szPasswd = 9;
		public ulong ullOwnerGid;
		public byte bIsLock;
		public uint dwRoomNum;
		public sbyte chVipLevel;
		public CSPositionInfo[] astPositionList;
		public CSRoomGameInfo stRoomGameInfo;
		/// <summary>
		/// Only reports success; the fields keep whatever the constructor or the caller set.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Rejects a null or empty array and a size larger than the array. buffer and usedSize are
		/// written back only on success, so on error the caller's values stay as they were.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
			TdrError.ErrorType ret = pack (ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
				buffer = destBuf.getBeginPtr ();
				usedSize = destBuf.getUsedSize ();
			}
			return ret;
		}
		/// <summary>
		/// Nested messages receive the same cutVer and clamp it themselves.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Remembers where the length prefix goes, then reserves its 4 bytes so the string can
			// be written after it before its size is known.
			int usedSize_1 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int tmp_usedSize_1 = destBuf.getUsedSize();
			// The length measured by cstrlen must leave room for the terminator inside the 30-byte
			// field, so 30 or more is refused before anything is written.
			int strLength_1=TdrTypeUtil.cstrlen(szRoomName);
			if (strLength_1 >= 30)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szRoomName,strLength_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Counts the bytes written since the reservation, that is the string plus its zero.
			// For a 5-byte name this is 6, and 6 is the value stored in the prefix.
			int objUsedSize_1 = destBuf.getUsedSize() - tmp_usedSize_1;
			// Writes at the remembered position, filling the reserved slot without moving the
			// current write position.
			ret = destBuf.writeUInt32((uint)objUsedSize_1, usedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The password goes through the same reserve, write and back-fill sequence, with the
			// limit at 9.
			int usedSize_2 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int tmp_usedSize_2 = destBuf.getUsedSize();
			int strLength_2=TdrTypeUtil.cstrlen(szPasswd);
			if (strLength_2 >= 9)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szPasswd,strLength_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int objUsedSize_2 = destBuf.getUsedSize() - tmp_usedSize_2;
			ret = destBuf.writeUInt32((uint)objUsedSize_2, usedSize_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Fixed-width fields follow with no prefixes; unpack must read them with the same
			// widths and in the same order.
			ret = destBuf.writeUInt64(ullOwnerGid);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(bIsLock);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(dwRoomNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt8(chVipLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Each position entry appends itself to the same buffer right after the vip level.
			for (int i = 0; i < 4; ++i)
			{
				ret = astPositionList[i].pack(ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = stRoomGameInfo.pack(ref destBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			return ret;
		}
		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, so it shows how many bytes were
		/// consumed before the error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = unpack (ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		/// <summary>
		/// Mirrors pack step for step. Any change to the field order or widths has to be made in
		/// both methods.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			uint objUsedSize_1 = 0;
			ret = srcBuf.readUInt32(ref objUsedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The prefix is checked against the bytes left before any array is touched, so a
			// prefix longer than the input fails here.
			if (objUsedSize_1 > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array is replaced only when the prefix exceeds its current length, and never
			// beyond LENGTH_szRoomName. With the constructor's 30-byte array, a prefix of 31 or
			// more fails and smaller ones reuse the array; the growth branch applies only if a
			// shorter array was assigned.
			if (objUsedSize_1 > szRoomName.GetLength(0))
			{
				if (objUsedSize_1 <= LENGTH_szRoomName)
				{
					szRoomName = new byte[objUsedSize_1];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				
			}
			// A string needs at least its terminator, so a prefix of zero is refused.
			if (objUsedSize_1 < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szRoomName,(int)objUsedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The last byte covered by the prefix must be the zero that pack writes.
			if (0 != szRoomName[objUsedSize_1-1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int i;
			// The scan is bounded because the previous check guarantees a zero at index
			// objUsedSize_1 - 1.
			for (i=0; szRoomName[i] != '\0'; ++i);
			// Rejects zeros inside the string. For example, prefix 6 with bytes "ab", 0, "de", 0
			// stops at i = 2, and since 6 is not 3 the check fails.
			if (objUsedSize_1 != i + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The password is validated with the same steps, capped at 9 bytes.
			uint objUsedSize_2 = 0;
			ret = srcBuf.readUInt32(ref objUsedSize_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (objUsedSize_2 > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (objUsedSize_2 > szPasswd.GetLength(0))
			{
				if (objUsedSize_2 <= LENGTH_szPasswd)
				{
					szPasswd = new byte[objUsedSize_2];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				
			}
			if (objUsedSize_2 < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szPasswd,(int)objUsedSize_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 != szPasswd[objUsedSize_2-1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			for (i=0; szPasswd[i] != '\0'; ++i);
			if (objUsedSize_2 != i + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			ret = srcBuf.readUInt64(ref ullOwnerGid);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readUInt8(ref bIsLock);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readUInt32(ref dwRoomNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt8(ref chVipLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Reuses i from the string scans; each existing position object reads its own bytes in
			// turn.
			for (i = 0; i < 4; ++i)
			{
				ret = astPositionList[i].unpack(ref srcBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// The game info block is read last, so pack must also write it last.
			ret = stRoomGameInfo.unpack(ref srcBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			return ret;
		}
	}
	/// <summary>
	/// Room summary without the password, owner id or nested objects. It adds a room state byte, a
	/// game model value and four raw position bytes.
	/// </summary>
	public class CSNewRoomBrifData : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSNewRoomBrifData ()
		{
			szRoomName = new byte[30];
			// The position list is four plain bytes, copied one by one with no length prefix or
			// terminator, unlike the room name.
			szPositionList = new byte[4];
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public byte[] szRoomName;
		public static readonly uint LENGTH_szRoomName = 30;
		public byte bIsLock;
		public byte bRoomState;
		public uint dwRoomNum;
		public sbyte chVipLevel;
		public uint dwGameModel;
		public byte[] szPositionList;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Same wrapper as the full room data: output arguments are updated only on success.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
			TdrError.ErrorType ret = pack (ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
				buffer = destBuf.getBeginPtr ();
				usedSize = destBuf.getUsedSize ();
			}
			return ret;
		}
		/// <summary>
		/// Writes the room name as a prefixed string, then five fixed-width fields, then the four
		/// position bytes.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			int usedSize_1 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int tmp_usedSize_1 = destBuf.getUsedSize();
			// The room name follows the same 29-byte limit and back-filled prefix as in the full
			// room data.
			int strLength_1=TdrTypeUtil.cstrlen(szRoomName);
			if (strLength_1 >= 30)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szRoomName,strLength_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int objUsedSize_1 = destBuf.getUsedSize() - tmp_usedSize_1;
			ret = destBuf.writeUInt32((uint)objUsedSize_1, usedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Lock flag, room state, room number, vip level and game model follow in this order;
			// unpack reads the same sequence.
			ret = destBuf.writeUInt8(bIsLock);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(bRoomState);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(dwRoomNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt8(chVipLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt32(dwGameModel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// All four bytes are written whatever their values, zeros included, because no
			// terminator logic applies to this field.
			for (int i = 0; i < 4; ++i)
			{
				ret = destBuf.writeUInt8(szPositionList[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
		/// <summary>
		/// usedSize reports consumed bytes whether or not unpacking succeeds.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = unpack (ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		/// <summary>
		/// Reads the name with the same prefix, capacity and terminator checks as the full room
		/// data, then the fixed fields and the four bytes.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			uint objUsedSize_1 = 0;
			ret = srcBuf.readUInt32(ref objUsedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (objUsedSize_1 > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// Growth is capped at LENGTH_szRoomName; a prefix of 31 or more returns the too-big
			// error.
			if (objUsedSize_1 > szRoomName.GetLength(0))
			{
				if (objUsedSize_1 <= LENGTH_szRoomName)
				{
					szRoomName = new byte[objUsedSize_1];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				
			}
			if (objUsedSize_1 < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szRoomName,(int)objUsedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Both terminator checks apply: the last byte must be zero and no earlier byte may be
			// zero.
			if (0 != szRoomName[objUsedSize_1-1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int i;
			for (i=0; szRoomName[i] != '\0'; ++i);
			if (objUsedSize_1 != i + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			ret = srcBuf.readUInt8(ref bIsLock);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readUInt8(ref bRoomState);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readUInt32(ref dwRoomNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt8(ref chVipLevel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readUInt32(ref dwGameModel);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Reads directly into the constructor's 4-byte array, so that array must be at least
			// four long.
			for (i = 0; i < 4; ++i)
			{
				ret = srcBuf.readUInt8(ref szPositionList[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
	}
	/// <summary>
	/// Request carrying only a room name and a password, each encoded as a prefixed zero-terminated
	/// string.
	/// </summary>
	public class CSReqNewCreateRoom : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSReqNewCreateRoom ()
		{
			szRoomName = new byte[30];
			szPasswd = new byte[9];
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public byte[] szRoomName;
		public static readonly uint LENGTH_szRoomName = 30;
		public byte[] szPasswd;
		public static readonly uint LENGTH_szPasswd = 9;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Output arguments change only when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
			TdrError.ErrorType ret = pack (ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
				buffer = destBuf.getBeginPtr ();
				usedSize = destBuf.getUsedSize ();
			}
			return ret;
		}
		/// <summary>
		/// The name then the password, each with its own reserved 4-byte prefix back-filled after
		/// the bytes are written.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			int usedSize_1 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int tmp_usedSize_1 = destBuf.getUsedSize();
			// At most 29 bytes before the terminator are allowed for the name.
			int strLength_1=TdrTypeUtil.cstrlen(szRoomName);
			if (strLength_1 >= 30)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szRoomName,strLength_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int objUsedSize_1 = destBuf.getUsedSize() - tmp_usedSize_1;
			ret = destBuf.writeUInt32((uint)objUsedSize_1, usedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int usedSize_2 = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int tmp_usedSize_2 = destBuf.getUsedSize();
			// At most 8 bytes before the terminator are allowed for the password. A longer value
			// stops packing after the name has already been written.
			int strLength_2=TdrTypeUtil.cstrlen(szPasswd);
			if (strLength_2 >= 9)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szPasswd,strLength_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeUInt8(0);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			int objUsedSize_2 = destBuf.getUsedSize() - tmp_usedSize_2;
			ret = destBuf.writeUInt32((uint)objUsedSize_2, usedSize_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			return ret;
		}
		/// <summary>
		/// usedSize is set even on failure, showing how far reading got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = unpack (ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		/// <summary>
		/// Each string's prefix must be at least 1, fit in the remaining input and within its
		/// capacity, and end exactly at the first zero.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			uint objUsedSize_1 = 0;
			ret = srcBuf.readUInt32(ref objUsedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (objUsedSize_1 > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (objUsedSize_1 > szRoomName.GetLength(0))
			{
				if (objUsedSize_1 <= LENGTH_szRoomName)
				{
					szRoomName = new byte[objUsedSize_1];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				
			}
			if (objUsedSize_1 < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szRoomName,(int)objUsedSize_1);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 != szRoomName[objUsedSize_1-1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int i;
			for (i=0; szRoomName[i] != '\0'; ++i);
			if (objUsedSize_1 != i + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			uint objUsedSize_2 = 0;
			ret = srcBuf.readUInt32(ref objUsedSize_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (objUsedSize_2 > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The password array is grown only up to 9 bytes; larger prefixes are refused.
			if (objUsedSize_2 > szPasswd.GetLength(0))
			{
				if (objUsedSize_2 <= LENGTH_szPasswd)
				{
					szPasswd = new byte[objUsedSize_2];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				
			}
			if (objUsedSize_2 < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szPasswd,(int)objUsedSize_2);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 != szPasswd[objUsedSize_2-1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// Rejects a password whose first zero comes before the end given by its prefix.
			for (i=0; szPasswd[i] != '\0'; ++i);
			if (objUsedSize_2 != i + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return ret;
		}
	}
	/// <summary>
	/// Response: a signed result code followed by the complete room record, with no prefix between
	/// them.
	/// </summary>
	public class CSResNewCreateRoom : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// stRoomData must exist before unpacking because it is read in place.
		/// </summary>
		public CSResNewCreateRoom ()
		{
			stRoomData = new CSNewRoomData ();
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public int iResult;
		public CSNewRoomData stRoomData;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		/// <summary>
		/// Output arguments change only on success, as in the other messages.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
			TdrError.ErrorType ret = pack (ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
				buffer = destBuf.getBeginPtr ();
				usedSize = destBuf.getUsedSize ();
			}
			return ret;
		}
		/// <summary>
		/// The result code is written first, then the room data appends its own fields to the same
		/// buffer.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = destBuf.writeInt32(iResult);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The nested room data clamps cutVer itself and reports its own string and length
			// errors, which are passed back unchanged.
			ret = stRoomData.pack(ref destBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			return ret;
		}
		/// <summary>
		/// usedSize covers the result code plus whatever part of the room data was read, even on
		/// failure.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
			TdrError.ErrorType ret = unpack (ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		/// <summary>
		/// Reads the result code and then the room data in the same order pack wrote them.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = srcBuf.readInt32(ref iResult);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Unpacks into the existing stRoomData, so its arrays and nested position objects from
			// construction are reused.
			ret = stRoomData.unpack(ref srcBuf, cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			return ret;
		}
	}
}
