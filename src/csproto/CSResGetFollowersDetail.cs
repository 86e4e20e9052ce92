/*
 * Serializes a response made of a one-byte bCount followed by that many CSFollowDetailInfo
 * entries. Each entry handles its own packing and unpacking with the caller's cutVer. The
 * constructor preallocates 100 entries for filling before a pack. unpack discards that array and
 * allocates exactly bCount entries. The byte-array overloads validate the array and wrap it in a
 * TdrWriteBuf or TdrReadBuf before delegating to the buffer overloads, where the count and entries
 * are processed in wire order.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResGetFollowersDetail : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSResGetFollowersDetail ()
		{
			// One hundred is the same limit that pack and unpack enforce on bCount.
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
			
			// The caller's buffer and usedSize change only on success.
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

			// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION before any field or
			// entry is handled.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeUInt8(bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			// Counts 101 to 255 fit in the byte but are refused with TDR_ERR_REFER_SURPASS_COUNT.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			

			
			// This is needed because unpack shrinks the array to the received count. After
			// unpacking 10 entries, setting bCount to 12 and packing yields
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astDetailInfo.Length < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			// Only the first bCount entries are packed; the first entry error ends the loop.
			for (int i0 = 0; i0 < bCount; ++i0)
			{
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
			// usedSize is set regardless of whether the unpack succeeded.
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
			// The limit is checked before the array is allocated from the count byte.
			if (100 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			
			
			
			// After this, astDetailInfo.Length equals bCount, so the 100-slot array from the
			// constructor no longer exists.
			astDetailInfo = new CSFollowDetailInfo[bCount];
			for( int i = 0; i < bCount; ++i )
			{
				astDetailInfo[i] = new CSFollowDetailInfo();
			}
			for (int i0 = 0; i0 < bCount; ++i0)
			{
				// A failed entry returns immediately, and later entries keep their default
				// construction.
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
