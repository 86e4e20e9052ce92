using tsf4g_tdr_csharp;

namespace csproto
{
	/// <summary>
	/// Converts an equipment expiry notice to and from the TDR wire format. The notice holds two
	/// variable-length lists, each capped at 500 entries: CSEquipBrief records for expired
	/// equipment and signed 32-bit values for deletions. On the wire it is the expire count, the
	/// expired records, the delete count and then the delete values, each count being an unsigned
	/// 16-bit field. The constructor preallocates both arrays in full so unpack can fill them in
	/// place. The byte-array overloads validate and wrap the caller's array and call the stream
	/// overloads.
	/// </summary>
	public class CSNotifyEquipExpireList : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// Number of leading astExpireList entries that are in use. Later entries are not sent and
		/// are not overwritten by unpack.
		/// </summary>
		public ushort wExpireCount;
		public CSEquipBrief[] astExpireList;
		/// <summary>
		/// Number of leading DeleteList values that are in use, counted independently of
		/// wExpireCount.
		/// </summary>
		public ushort wDeleteCount;
		public int[] DeleteList;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public CSNotifyEquipExpireList()
		{
			astExpireList = new CSEquipBrief[500];
			for (int i = 0; i < 500; i++)
			{
				astExpireList[i] = new CSEquipBrief();
			}
			// Sized to the same 500 limit that pack and unpack enforce on wDeleteCount.
			DeleteList = new int[500];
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

			iRet = destBuf.writeUInt16(wExpireCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// Checked only after the count has been written, so an error leaves the count in
			// destBuf and the byte-array overload returns no usedSize.
			if (500 < wExpireCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (astExpireList.Length < wExpireCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < wExpireCount; i++)
			{
				iRet = astExpireList[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = destBuf.writeUInt16(wDeleteCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// The second list is limited separately. For example, 3 expired and 0 deleted writes a
			// count of 3, three records, a count of 0 and nothing more.
			if (500 < wDeleteCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if (DeleteList.Length < wDeleteCount) return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i = 0; i < wDeleteCount; i++)
			{
				iRet = destBuf.writeInt32(DeleteList[i]);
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

			iRet = srcBuf.readUInt16(ref wExpireCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			// Unpack has no array-length check; both loops rely on the constructor's 500-entry
			// arrays still being in place.
			if (500 < wExpireCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			for (int i = 0; i < wExpireCount; i++)
			{
				iRet = astExpireList[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			iRet = srcBuf.readUInt16(ref wDeleteCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

			if (500 < wDeleteCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			for (int i = 0; i < wDeleteCount; i++)
			{
				// Each value is read directly into its array slot, overwriting only the first
				// wDeleteCount entries.
				iRet = srcBuf.readInt32(ref DeleteList[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;
			}

			return iRet;
		}
	}
}
