/*
 * Encodes single-game song score messages for the TDR buffer layer. ReqSongInfo names one song
 * together with its game type. CSReqBatchGetSongHighScore sends a count followed by up to 100
 * ReqSongInfo entries, packing each one through that entry's own pack or unpack method.
 * ResScoreInfo carries one song's high score and grade. Each class follows the same pattern: the
 * byte[] overloads validate the array and wrap it, then the buffer-level overloads clamp cutVer
 * and process the fields in order.
 */
namespace csproto
{
	using tsf4g_tdr_csharp;
	
	
	/// <summary>
	/// Writes chGameType as int8 and then iSongResID as int32. ResScoreInfo uses the reverse order,
	/// so the two layouts are not interchangeable.
	/// </summary>
	public class ReqSongInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		
		public sbyte chGameType;
		
		public int iSongResID;
		
		public static readonly uint BASEVERSION = ((uint)(1));
		
		public static readonly uint CURRVERSION = ((uint)(1));
		
		public ReqSongInfo()
		{
		}
		
		/// <summary>
		/// Returns success and clears nothing.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/// <summary>
		/// Fails early on a null or empty array, or when size is larger than the array. buffer and
		/// usedSize change only on success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0, or one above 1, is replaced by 1. With BASEVERSION at 1, the
			// too-small error is never returned here.
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt8(this.chGameType);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iSongResID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
		
		/// <summary>
		/// Reports the bytes consumed through usedSize, even when unpacking fails.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt8(ref this.chGameType);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iSongResID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
	}
	
	
	/// <summary>
	/// Holds a counted list: iSongCount is written first, then exactly that many ReqSongInfo
	/// entries. Entries beyond the count are never sent.
	/// </summary>
	public class CSReqBatchGetSongHighScore : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		
		public int iSongCount;
		
		/// <summary>
		/// After construction the array has 100 entries. After unpack its length equals the count
		/// that was decoded.
		/// </summary>
		public ReqSongInfo[] astSongList;
		
		public static readonly uint BASEVERSION = ((uint)(1));
		
		public static readonly uint CURRVERSION = ((uint)(1));
		
		public CSReqBatchGetSongHighScore()
		{
			// Preallocates the maximum of 100 entries, so a caller can fill the entries and set
			// iSongCount without allocating anything.
			this.astSongList = new ReqSongInfo[100];
			for (int i = 0; (i < 100); i = (i + 1))
			{
				this.astSongList[i] = new ReqSongInfo();
			}
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The count is written before it is range-checked. If it turns out to be out of range,
			// destBuf already holds these bytes when the error returns.
			iRet = destBuf.writeInt32(this.iSongCount);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			// The count must be between 0 and 100, and no larger than the array. For example, -1
			// gives TDR_ERR_MINUS_REFER_VALUE, 101 gives TDR_ERR_REFER_SURPASS_COUNT, and a count
			// of 5 on a 3-entry array left by unpack gives TDR_ERR_VAR_ARRAY_CONFLICT.
			if ((0 > iSongCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((100 < iSongCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if ((this.astSongList.Length < iSongCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			int i = 0;
			// A count of 0 writes only the count field.
			for (; (i < iSongCount); i = (i + 1))
			{
				iRet = this.astSongList[i].pack(ref destBuf, cutVer);
				if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return iRet;
				}
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt32(ref this.iSongCount);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			// Applies the same 0 to 100 bounds to the decoded count, before any allocation sized
			// by it.
			if ((0 > iSongCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if ((100 < iSongCount))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the array with one of exactly iSongCount new entries. For example, a
			// decoded count of 3 leaves a 3-entry array, so a later pack with a count above 3
			// fails unless the array is reallocated.
			this.astSongList = new ReqSongInfo[iSongCount];
			for (int i = 0; (i < iSongCount); i = (i + 1))
			{
				this.astSongList[i] = new ReqSongInfo();
			}
			// Entries are decoded in sequence. If one fails, the entries after it stay as freshly
			// constructed ReqSongInfo objects.
			for (int j = 0; (j < iSongCount); j = (j + 1))
			{
				iRet = this.astSongList[j].unpack(ref srcBuf, cutVer);
				if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
				{
					return iRet;
				}
			}
			return iRet;
		}
	}
	
	
	/// <summary>
	/// Uses the layout iSongResID as int32, chGameType as int8, iHighScore as int32, then wGrade as
	/// uint16. Pack and unpack must keep this order in step.
	/// </summary>
	public class ResScoreInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
	{
		
		public int iSongResID;
		
		public sbyte chGameType;
		
		public int iHighScore;
		
		public ushort wGrade;
		
		public static readonly uint BASEVERSION = ((uint)(1));
		
		public static readonly uint CURRVERSION = ((uint)(1));
		
		public ResScoreInfo()
		{
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// Any cutVer of 0 or above 1 is replaced by 1, the only layout this class has.
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Returns the first failing write. destBuf may then hold a partial record.
			iRet = destBuf.writeInt32(this.iSongResID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt8(this.chGameType);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iHighScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(this.wGrade);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
		
		/// <summary>
		/// Validates the array the same way as pack, and sets usedSize whether or not decoding
		/// succeeds.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| ((buffer.GetLength(0) == 0) 
						|| (size > buffer.GetLength(0)))))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (((cutVer == 0) 
						|| (CURRVERSION < cutVer)))
			{
				cutVer = CURRVERSION;
			}
			if ((BASEVERSION > cutVer))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Fields are filled in place as they are read, so a failed read leaves a mix of new
			// and old values.
			iRet = srcBuf.readInt32(ref this.iSongResID);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt8(ref this.chGameType);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iHighScore);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref this.wGrade);
			if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR))
			{
				return iRet;
			}
			return iRet;
		}
	}
}
