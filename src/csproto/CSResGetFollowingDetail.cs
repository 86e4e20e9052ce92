/*
 * Serializes a response consisting of a one-byte bCount and then that many CSFollowDetailInfo
 * entries, each delegated to the entry's own pack or unpack with the same cutVer. The constructor
 * sets up 100 entries for filling before a pack. unpack swaps in a new array sized to the received
 * count. Callers can use the byte-array overloads, which check the array and wrap it, or the
 * buffer overloads, which clamp cutVer and move the count and entries in order.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResGetFollowingDetail : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSResGetFollowingDetail ()
		{
			// A hundred matches the bCount ceiling checked during pack and unpack.
			astDetailInfo = new CSFollowDetailInfo[100];
			for( int i = 0; i < 100; ++i )
			{
				astDetailInfo[i] = new CSFollowDetailInfo();
			}
			
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (int)buffer.GetLength(0) == 0 || size > (int)buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			
			// usedSize and buffer are copied back only when every entry packed without error.
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// cutVer 0 or any value above CURRVERSION is treated as CURRVERSION and forwarded to
			// each entry.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeUInt8(bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			// bCount may be 0 to 100; anything higher returns TDR_ERR_REFER_SURPASS_COUNT.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			

			
			// The array may be shorter than 100 after an unpack. With 7 entries unpacked, bCount 8
			// makes pack return TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astDetailInfo.Length < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			for (int i0 = 0; i0 < bCount; ++i0)
			{
				// Entries are packed in index order, and the loop stops at the first error.
				ret = astDetailInfo[i0].pack(ref destBuf,cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}	
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || (int)buffer.GetLength(0) == 0 || size > (int)buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// usedSize is reported even when the unpack failed.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readUInt8(ref bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			// The count is bounded before it is used to allocate the array.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			
			
			
			// The new array holds exactly bCount fresh entries, so with a count of 0 it is empty.
			astDetailInfo = new CSFollowDetailInfo[bCount];
			for( int i = 0; i < bCount; ++i )
			{
				astDetailInfo[i] = new CSFollowDetailInfo();
			}
			for (int i0 = 0; i0 < bCount; ++i0)
			{
				// A failed entry returns at once, leaving later entries unread.
				ret = astDetailInfo[i0].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}	
			
			return ret;
		}
		
		
		public byte bCount;   //结果数量
		
		public CSFollowDetailInfo[] astDetailInfo;   //结果信息，数量由bCount决定
	}
}
