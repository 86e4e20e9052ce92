/*
 * Serializes an equipment level-up request made of a 32-bit equip id, an unsigned 16-bit index, a
 * signed 8-bit mode, a 32-bit material count, then that many CSEquipMaterial records. The
 * constructor fills all six material slots so unpack reads into existing objects, and only the
 * first iMaterialCount entries travel. Pack and unpack walk the fields in the same order, and the
 * count must come before the records it governs.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqEquipLevelUp : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public int iEquipID;
		public ushort wIndex;
		public sbyte chLevelUpMode;
		public int iMaterialCount;
		public CSEquipMaterial[] astMaterial;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSReqEquipLevelUp()
		{
			// The capacity of 6 is the same limit that pack and unpack check iMaterialCount
			// against.
			astMaterial = new CSEquipMaterial[6];
			for (int i = 0; i < 6; i++)
			{
				astMaterial[i] = new CSEquipMaterial();
			}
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

			iRet = destBuf.writeInt32(iEquipID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wIndex);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeInt8(chLevelUpMode);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The count is written before it is validated. With iMaterialCount = 4, four records
			// follow, while 7 or -1 stops packing with an error after the count is already in the
			// buffer.
			iRet = destBuf.writeInt32(iMaterialCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (0 > iMaterialCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (6 < iMaterialCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Checks the array against the count in case the array has been replaced by a shorter
			// one. For example, a 3-element array with a count of 4 returns
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astMaterial.Length < iMaterialCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < iMaterialCount; i++)
			{
				iRet = astMaterial[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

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

			iRet = srcBuf.readInt32(ref iEquipID);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wIndex);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readInt8(ref chLevelUpMode);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readInt32(ref iMaterialCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// A count read from the wire is bounded to 0..6 before it is used as the loop limit
			// over the six preallocated slots.
			if (0 > iMaterialCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (6 < iMaterialCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			for (int i = 0; i < iMaterialCount; i++)
			{
				// Records are read in slot order from the shared srcBuf, overwriting the existing
				// objects in place.
				iRet = astMaterial[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}
	}
}
