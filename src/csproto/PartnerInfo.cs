/*
 * Converts a partner record (id, gender, nickname and worn equipment) to and from the TDR binary
 * format and back. The byte-array pack and unpack wrap the caller's array in a TdrWriteBuf or
 * TdrReadBuf and hand off to the stream overloads. Those overloads write or read the fields in one
 * fixed order: a 64-bit id, an 8-bit gender, a length-prefixed nickname C string, then the nested
 * CSWearEquipInfo. Pack and unpack must keep that order in step. Each step stops at the first
 * error code and returns it.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class PartnerInfo : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public ulong ullPartnerId;
		public byte bGender;
		/// <summary>
		/// Fixed 40-byte buffer holding a NUL-terminated nickname, so at most 39 bytes of text.
		/// </summary>
		public byte[] szNickName;
		public CSWearEquipInfo stWearEquipInfo;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szNickName = 40;

		public PartnerInfo()
		{
			szNickName = new byte[40];
			stWearEquipInfo = new CSWearEquipInfo();
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = stWearEquipInfo.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// On success the caller's buffer reference is replaced by the write buffer's start,
			// and usedSize is set. On failure neither is assigned here.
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
			// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION. For example, 0 or 5
			// packs as version 1.
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeUInt64(ullPartnerId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt8(bGender);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// Reserves a 4-byte length slot, writes the text and a terminating 0, then back-fills
			// the slot with the bytes written after it. For "Ann" that is 3 + 1 = 4.
			int sizePos_szNickName = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			int cstrLen_szNickName = TdrTypeUtil.cstrlen(szNickName);
			// 40 counts the terminator, so a text length of 40 or more is rejected before anything
			// is written.
			if (cstrLen_szNickName >= LENGTH_szNickName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			iRet = destBuf.writeCString(szNickName, cstrLen_szNickName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = destBuf.writeUInt8(0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - sizePos_szNickName - 4), sizePos_szNickName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stWearEquipInfo.pack(ref destBuf, cutVer);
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
			// usedSize is set even when unpacking fails, giving how far the read got.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = srcBuf.readUInt64(ref ullPartnerId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt8(ref bGender);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			uint sizeInfo_szNickName = 0;
			iRet = srcBuf.readUInt32(ref sizeInfo_szNickName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The length must fit in the remaining data, be at most 40, and be at least 1 for the
			// terminator.
			if (sizeInfo_szNickName > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if (sizeInfo_szNickName > LENGTH_szNickName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			if (1 > sizeInfo_szNickName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			iRet = srcBuf.readCString(ref szNickName, (int)sizeInfo_szNickName);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			// The last byte must be 0 and no earlier byte may be 0. So "Ann\0" with length 4
			// passes, and "An\0\0" with length 4 fails.
			if (0 != szNickName[sizeInfo_szNickName - 1]) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (sizeInfo_szNickName != TdrTypeUtil.cstrlen(szNickName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			iRet = stWearEquipInfo.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
