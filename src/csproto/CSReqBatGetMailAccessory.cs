/*
 * Carries a batch of mail-accessory requests as an 8-bit count followed by that many nested
 * CSReqGetMailAccessory records, each packed or unpacked by its own buffer overload with the same
 * cutVer. The constructor pre-fills all 200 slots so unpack reads into existing objects instead of
 * allocating them. Only the first chMailCount slots go on the wire, so callers set chMailCount and
 * fill the slots before pack, and after unpack read only that many slots.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqBatGetMailAccessory : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public sbyte chMailCount;
		public CSReqGetMailAccessory[] astGetMailAccessory;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSReqBatGetMailAccessory()
		{
			// The 200 here is the same limit that pack and unpack check chMailCount against.
			astGetMailAccessory = new CSReqGetMailAccessory[200];
			for (int i = 0; i < 200; i++)
			{
				astGetMailAccessory[i] = new CSReqGetMailAccessory();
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
			// A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION, so 0 or 7 both become
			// 1 here. The normalized value is then passed on to every nested record.
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeInt8(chMailCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The count is checked only after its byte has been written. A negative count such as
			// -3 ends packing with an error, and the byte-array wrapper then leaves usedSize
			// unchanged.
			if (0 > chMailCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (200 < chMailCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (astGetMailAccessory.Length < chMailCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < chMailCount; i++)
			{
				iRet = astGetMailAccessory[i].pack(ref destBuf, cutVer);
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

			iRet = srcBuf.readInt8(ref chMailCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (0 > chMailCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (200 < chMailCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Each nested unpack reads from the same srcBuf, so records are consumed back to back
			// in slot order.
			for (int i = 0; i < chMailCount; i++)
			{
				iRet = astGetMailAccessory[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}
	}
}
