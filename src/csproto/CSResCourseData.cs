/*
 * Carries course data: a course count, up to six CSCourseData records, then two 16-bit learn
 * counters and two 32-bit cost values, converted to and from the TDR format. The constructor
 * preallocates all six records. pack and unpack walk only the first bCourseNum of them and then
 * handle the four fixed fields in the same order, so any change to field order must be made in
 * both methods.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResCourseData : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public byte bCourseNum;
		public CSCourseData[] astCourseList;
		public ushort wHaveLearn;
		public ushort wMaxLearn;
		public uint dwRefreshCost;
		public uint dwAddLearnCost;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSResCourseData()
		{
			// Six is the capacity that the bCourseNum checks in pack and unpack enforce.
			astCourseList = new CSCourseData[6];
			for (int i = 0; i < 6; i++)
			{
				astCourseList[i] = new CSCourseData();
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

			// bCourseNum is written before it is range-checked, so a value over 6 fails after the
			// byte is already in destBuf.
			iRet = destBuf.writeUInt8(bCourseNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (6 < bCourseNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Also fails if astCourseList has been replaced by a shorter array.
			if (astCourseList.Length < bCourseNum) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < bCourseNum; i++)
			{
				iRet = astCourseList[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			// The four fixed fields follow the records: 2 + 2 + 4 + 4 = 12 bytes after the last
			// course.
			iRet = destBuf.writeUInt16(wHaveLearn);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt16(wMaxLearn);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt32(dwRefreshCost);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = destBuf.writeUInt32(dwAddLearnCost);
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

			iRet = srcBuf.readUInt8(ref bCourseNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// Only the count limit is checked here; records past bCourseNum keep whatever they
			// held before.
			if (6 < bCourseNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			for (int i = 0; i < bCourseNum; i++)
			{
				iRet = astCourseList[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			// These reads must stay in pack's order: wHaveLearn, wMaxLearn, dwRefreshCost,
			// dwAddLearnCost.
			iRet = srcBuf.readUInt16(ref wHaveLearn);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt16(ref wMaxLearn);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt32(ref dwRefreshCost);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			iRet = srcBuf.readUInt32(ref dwAddLearnCost);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			return iRet;
		}
	}
}
