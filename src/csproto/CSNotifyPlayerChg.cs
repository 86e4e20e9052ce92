/*
 * Serializes a player-change notice in a fixed order: change-type byte, position-index byte,
 * 64-bit account id and gender byte, followed by a nested CSWearEquipInfo packed with the same cut
 * version. The constructor creates the nested object once, and unpack decodes into it in place.
 * The byte-array overloads check arguments and delegate to the stream versions, and each step
 * returns at the first error result.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSNotifyPlayerChg : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public byte bChgType;
		public byte bPositionIdx;
		public ulong ullAccountGid;
		public byte bGender;
		public CSWearEquipInfo stWearEquipInfo;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSNotifyPlayerChg()
		{
			// Created up front so that pack, unpack and construct can call into it without a null
			// check.
			stWearEquipInfo = new CSWearEquipInfo();
		}

		public TdrError.ErrorType construct()
		{
			// Reinitialising touches only the nested equipment info; the scalar fields keep their
			// values.
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = stWearEquipInfo.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			return iRet;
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

			iRet = destBuf.writeUInt8(bChgType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt8(bPositionIdx);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt64(ullAccountGid);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt8(bGender);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The nested struct receives the already-clamped cutVer, so it never sees 0 from this
			// path.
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
			// usedSize reports the bytes consumed even when a nested read failed.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			// Read order mirrors pack exactly; swapping any two reads would shift every later
			// field.
			iRet = srcBuf.readUInt8(ref bChgType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt8(ref bPositionIdx);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt64(ref ullAccountGid);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt8(ref bGender);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = stWearEquipInfo.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
