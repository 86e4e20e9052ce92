/*
 * Carries a self-introduction as a zero-terminated byte string in a fixed 160-byte array and
 * converts it to and from the TDR format. On the wire the string is a 4-byte length prefix
 * followed by the text and its terminating zero. pack reserves the prefix, writes the bytes and
 * then fills in the prefix. unpack checks the prefix against the remaining input, the array size
 * and the terminator before it accepts the string.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqUpdateSelfIntroduction : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public byte[] szIntroduction;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Capacity of szIntroduction including the terminator, so at most 159 text bytes can be
		/// packed.
		/// </summary>
		public static readonly uint LENGTH_szIntroduction = 160;

		public CSReqUpdateSelfIntroduction()
		{
			szIntroduction = new byte[160];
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

			// The slot position is kept so the length can be written there once the string bytes
			// are known.
			int sizePos_szIntroduction = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			int cstrLen_szIntroduction = TdrTypeUtil.cstrlen(szIntroduction);
			// A length of 160 or more leaves no room for the terminator and is rejected before any
			// string byte is written.
			if (cstrLen_szIntroduction >= LENGTH_szIntroduction) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			iRet = destBuf.writeCString(szIntroduction, cstrLen_szIntroduction);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix counts the text plus its zero byte: for a cstrlen of 3 the used size
			// grows by 4 past the slot, so 4 is written at sizePos_szIntroduction.
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - sizePos_szIntroduction - 4), sizePos_szIntroduction);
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

			uint sizeInfo_szIntroduction = 0;
			iRet = srcBuf.readUInt32(ref sizeInfo_szIntroduction);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The prefix is checked against the bytes left, the 160-byte capacity and a minimum of
			// 1 (the terminator alone) before any string byte is copied.
			if (sizeInfo_szIntroduction > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if (sizeInfo_szIntroduction > LENGTH_szIntroduction) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			if (1 > sizeInfo_szIntroduction) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			iRet = srcBuf.readCString(ref szIntroduction, (int)sizeInfo_szIntroduction);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The last byte read must be zero, and the length TdrTypeUtil.cstrlen reports must be
			// exactly one less than the prefix, so the stated length and the string's own length
			// agree.
			if (0 != szIntroduction[sizeInfo_szIntroduction - 1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (sizeInfo_szIntroduction != TdrTypeUtil.cstrlen(szIntroduction) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			return iRet;
		}
	}
}
