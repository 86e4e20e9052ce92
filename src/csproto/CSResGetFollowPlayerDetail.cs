/*
 * Serializes a response for one player: the 64-bit ullPlayerGID, then a one-byte bCount, then
 * bCount CSFollowDetailInfo entries. Each entry is packed or unpacked by its own methods with the
 * same cutVer. The constructor preallocates 20 entries so a caller can fill them and set bCount
 * before packing. unpack instead replaces the array with one of exactly bCount entries. bCount
 * alone decides how many entries are written, so entries past it are ignored.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResGetFollowPlayerDetail : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSResGetFollowPlayerDetail ()
		{
			// Twenty matches the count limit enforced in both pack and unpack.
			astDetailInfo = new CSFollowDetailInfo[20];
			for( int i = 0; i < 20; ++i )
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
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				// usedSize covers the GID, the count byte and every packed entry, and is set only
				// on success.
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// cutVer of 0 or above CURRVERSION becomes CURRVERSION, and that value is passed to
			// every entry.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeUInt64(ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			ret = destBuf.writeUInt8(bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			// With bCount a byte, only counts 0 to 20 get past this check.
			if (20 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			

			
			// This guards the loop when the array is shorter than bCount. For example, after
			// unpacking 3 entries the array length is 3, so setting bCount to 4 and packing
			// returns TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astDetailInfo.Length < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			// Packing stops at the first failing entry and returns that entry's error code.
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
			// usedSize is assigned even when unpacking fails partway.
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

			ret = srcBuf.readUInt64(ref ullPlayerGID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			ret = srcBuf.readUInt8(ref bCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			// The limit is checked before allocation, so a count byte above 20 never sizes the
			// array.
			if (20 < bCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			
			
			
			// The array is replaced rather than reused, so its length afterwards equals bCount; a
			// count of 0 leaves an empty array.
			astDetailInfo = new CSFollowDetailInfo[bCount];
			for( int i = 0; i < bCount; ++i )
			{
				astDetailInfo[i] = new CSFollowDetailInfo();
			}
			for (int i0 = 0; i0 < bCount; ++i0)
			{
				// If entry k fails, entries after k remain freshly constructed and the error is
				// returned.
				ret = astDetailInfo[i0].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}	
			
			return ret;
		}
		
		
		public ulong ullPlayerGID;    //玩家GID
		public byte bCount;   //结果数量
		
		public CSFollowDetailInfo[] astDetailInfo;   //结果信息，数量由bCount决定
	}
}
