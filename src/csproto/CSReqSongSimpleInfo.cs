using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqSongSimpleInfo : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public int iCount;
		/// <summary>
		/// Only the first iCount entries are meaningful; for example, iCount 3 sends
		/// SongGIDList[0..2] and ignores the rest.
		/// </summary>
		public ulong[] SongGIDList;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSReqSongSimpleInfo()
		{
			SongGIDList = new ulong[100];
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

			// The count is written before it is validated, so a rejected count such as -1 or 101
			// still leaves its bytes in destBuf while an error is returned.
			iRet = destBuf.writeInt32(iCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (0 > iCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (100 < iCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Also refuses a count larger than the array actually holds, for example iCount 50
			// with a 20-element array.
			if (SongGIDList.Length < iCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < iCount; i++)
			{
				iRet = destBuf.writeUInt64(SongGIDList[i]);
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

			iRet = srcBuf.readInt32(ref iCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (0 > iCount) return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (100 < iCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Reads go straight into the existing array, so it must have at least iCount slots;
			// the constructor's 100 covers the highest count allowed above.
			for (int i = 0; i < iCount; i++)
			{
				iRet = srcBuf.readUInt64(ref SongGIDList[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}
	}
}
