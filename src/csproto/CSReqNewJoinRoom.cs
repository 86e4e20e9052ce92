/*
 * Serializes a request made of an unsigned 32-bit dwRoomNum followed by a length-prefixed,
 * NUL-terminated szPasswd of at most 8 content bytes. pack writes the number, then reserves a
 * 4-byte slot. It writes the string bytes and one zero, then fills the slot with the count written
 * after it. unpack reads the number, then the prefix, and checks the prefix against remaining
 * input and the 9-byte limit before copying. Afterward it checks that the copy ends with exactly
 * one terminating zero.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqNewJoinRoom : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public uint dwRoomNum;
		/// <summary>
		/// A zero-terminated byte string. Only the bytes before the first zero are sent.
		/// </summary>
		public byte[] szPasswd;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szPasswd = 9;

		public CSReqNewJoinRoom()
		{
			// Sized to LENGTH_szPasswd, 9 bytes, all zero, so an untouched instance sends an empty
			// string with prefix 1.
			szPasswd = new byte[9];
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

			// dwRoomNum precedes the string on the wire, so unpack must read it before the length
			// prefix.
			iRet = destBuf.writeUInt32(dwRoomNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// Position of the 4-byte length slot, which is filled in after the string is written.
			int sizePos_szPasswd = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			int cstrLen_szPasswd = TdrTypeUtil.cstrlen(szPasswd);
			// Content length must be at most 8 so the string plus its terminator fits the 9-byte
			// limit. For example, 8 characters give a prefix of 9, and 9 characters are refused.
			if (cstrLen_szPasswd >= LENGTH_szPasswd) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			iRet = destBuf.writeCString(szPasswd, cstrLen_szPasswd);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix equals the bytes written after the slot: string length plus the trailing
			// zero.
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - sizePos_szPasswd - 4), sizePos_szPasswd);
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

			iRet = srcBuf.readUInt32(ref dwRoomNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			uint sizeInfo_szPasswd = 0;
			iRet = srcBuf.readUInt32(ref sizeInfo_szPasswd);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix must fit the remaining input, be no more than 9 and be at least 1 before
			// readCString copies anything.
			if (sizeInfo_szPasswd > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if (sizeInfo_szPasswd > LENGTH_szPasswd) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			if (1 > sizeInfo_szPasswd) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			iRet = srcBuf.readCString(ref szPasswd, (int)sizeInfo_szPasswd);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// Rejects data whose last byte is not zero, or that holds an earlier zero. For
			// example, prefix 3 with "a\0\0" gives 1 + 1 ≠ 3.
			if (0 != szPasswd[sizeInfo_szPasswd - 1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (sizeInfo_szPasswd != TdrTypeUtil.cstrlen(szPasswd) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			return iRet;
		}
	}
}
