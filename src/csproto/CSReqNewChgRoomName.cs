/*
 * Serializes a request carrying one NUL-terminated byte string, szRoomName, of at most 29 content
 * bytes. pack reserves a 4-byte length slot and writes the characters up to the first zero byte
 * plus one terminating zero. It then back-fills the slot with the byte count that followed it.
 * unpack reads that length and checks it against the remaining input and the 30-byte limit before
 * copying. It then insists the copied bytes end in exactly one terminating zero and contain no
 * earlier zero.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqNewChgRoomName : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// Holds the name as raw bytes terminated by a zero. Any bytes after the first zero are
		/// ignored when packing.
		/// </summary>
		public byte[] szRoomName;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szRoomName = 30;

		public CSReqNewChgRoomName()
		{
			// The array is allocated at 30 bytes, matching LENGTH_szRoomName, and starts all zero.
			// An untouched instance therefore packs as an empty name with length 1.
			szRoomName = new byte[30];
		}

		public TdrError.ErrorType construct()
		{
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// Records where the length prefix will go so it can be overwritten once the string's
			// size is known.
			int sizePos_szRoomName = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			int cstrLen_szRoomName = TdrTypeUtil.cstrlen(szRoomName);
			// The length excludes the terminator, so it must be at most 29 to leave room for the
			// zero within 30 bytes. A value of 30 or more is rejected.
			if (cstrLen_szRoomName >= LENGTH_szRoomName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			iRet = destBuf.writeCString(szRoomName, cstrLen_szRoomName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix counts every byte written after it, which is the characters plus the
			// terminator. For example, "abc" gives 3 + 1 = 4.
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - sizePos_szRoomName - 4), sizePos_szRoomName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			uint sizeInfo_szRoomName = 0;
			iRet = srcBuf.readUInt32(ref sizeInfo_szRoomName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The declared length is checked against the remaining input first, then against the
			// 30-byte limit, then required to be at least 1 for the terminator, all before any
			// bytes are copied.
			if (sizeInfo_szRoomName > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if (sizeInfo_szRoomName > LENGTH_szRoomName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			if (1 > sizeInfo_szRoomName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			iRet = srcBuf.readCString(ref szRoomName, (int)sizeInfo_szRoomName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The last copied byte must be zero. The length must also equal the string length plus
			// one. For example, a prefix of 4 with bytes "ab\0\0" passes the first check but fails
			// here because 2 + 1 ≠ 4.
			if (0 != szRoomName[sizeInfo_szRoomName - 1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (sizeInfo_szRoomName != TdrTypeUtil.cstrlen(szRoomName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			return iRet;
		}
	}
}
