/*
 * Carries a variable-length list of stranger records in TDR binary form: a signed 32-bit count
 * followed by that many CSStrangerInfo entries. The constructor preallocates 20 entries, and
 * unpack fills those existing objects in place rather than allocating new ones. The byte-array
 * pack and unpack overloads check the buffer arguments, wrap them in TdrWriteBuf or TdrReadBuf and
 * delegate to the stream overloads. The stream overloads clamp the cut version and return at the
 * first non-success result from any field.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSNotifyGetStrangerInfo : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public int iPlayerNum;
		public CSStrangerInfo[] astStrangerInfo;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSNotifyGetStrangerInfo()
		{
			// Capacity 20 matches the upper bound that both pack and unpack enforce on iPlayerNum,
			// so every index the loops reach holds an object.
			astStrangerInfo = new CSStrangerInfo[20];
			for (int i = 0; i < 20; i++)
			{
				astStrangerInfo[i] = new CSStrangerInfo();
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
			// A cutVer of 0 or above CURRVERSION is replaced by CURRVERSION, so passing 0 or 7
			// both pack at version 1.
			if (0 == cutVer || CURRVERSION < cutVer) cutVer = CURRVERSION;
			if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

			iRet = destBuf.writeInt32(iPlayerNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The count is checked only after it has been written, so a rejected count leaves its
			// four bytes in destBuf. Valid counts run from 0 to 20; for example, 21 returns the
			// surpass error.
			if (0 > iPlayerNum) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (20 < iPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (astStrangerInfo.Length < iPlayerNum) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < iPlayerNum; i++)
			{
				iRet = astStrangerInfo[i].pack(ref destBuf, cutVer);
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

			iRet = srcBuf.readInt32(ref iPlayerNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (0 > iPlayerNum) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (20 < iPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Entries past iPlayerNum keep whatever an earlier unpack or the caller left in them.
			for (int i = 0; i < iPlayerNum; i++)
			{
				iRet = astStrangerInfo[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}
	}
}
