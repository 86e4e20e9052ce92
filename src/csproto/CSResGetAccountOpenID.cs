/*
 * Carries a player's 64-bit id and an OpenID string kept as a zero-terminated 64-byte array,
 * converted to and from the TDR format. The id is written first, then the string as a 4-byte
 * length prefix, its text bytes and a terminating zero. pack fills in the prefix after writing the
 * text, and unpack checks the prefix both before and after copying the bytes into szOpenID.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResGetAccountOpenID : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public ulong ullPlayerGID;
		public byte[] szOpenID;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Capacity including the terminator, so at most 63 text bytes pass pack's check.
		/// </summary>
		public static readonly uint LENGTH_szOpenID = 64;

		public CSResGetAccountOpenID()
		{
			szOpenID = new byte[64];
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

			iRet = destBuf.writeUInt64(ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// Records where the prefix goes; four bytes are reserved now and filled in once the
			// string is written.
			int sizePos_szOpenID = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			int cstrLen_szOpenID = TdrTypeUtil.cstrlen(szOpenID);
			// A length of 64 or more is rejected, since the terminator would not fit.
			if (cstrLen_szOpenID >= LENGTH_szOpenID) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			iRet = destBuf.writeCString(szOpenID, cstrLen_szOpenID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix equals the bytes written after the slot: a 10-byte OpenID plus its zero
			// gives 11.
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - sizePos_szOpenID - 4), sizePos_szOpenID);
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
			// usedSize is set even when unpack returns an error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt64(ref ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			uint sizeInfo_szOpenID = 0;
			iRet = srcBuf.readUInt32(ref sizeInfo_szOpenID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix must fit in the remaining input, be at most 64 and be at least 1 for the
			// terminator; a prefix of 80 fails as too big.
			if (sizeInfo_szOpenID > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if (sizeInfo_szOpenID > LENGTH_szOpenID) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			if (1 > sizeInfo_szOpenID) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			iRet = srcBuf.readCString(ref szOpenID, (int)sizeInfo_szOpenID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The last copied byte must be zero and the cstrlen result plus one must equal the
			// prefix, so the stated length matches the string's own.
			if (0 != szOpenID[sizeInfo_szOpenID - 1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (sizeInfo_szOpenID != TdrTypeUtil.cstrlen(szOpenID) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			return iRet;
		}
	}
}
