/*
 * Encodes a short list of at most two 64-bit dancer ids as a one-byte count followed by that many
 * ids, and decodes the same layout back. The byte[] overloads validate the array and delegate to
 * the buffer overloads, which CSResGetFriendGameInfo calls for its two dancer fields. bDancerCount
 * governs both directions: pack writes only the first bDancerCount entries of FreeDancer, and
 * unpack resizes FreeDancer to exactly the count it reads.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSDailyFreeDancer : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public byte bDancerCount;
		/// <summary>
		/// Starts with room for the two-entry maximum. After unpack its length equals the decoded
		/// count, so raising bDancerCount above that length before a later pack returns
		/// TDR_ERR_VAR_ARRAY_CONFLICT.
		/// </summary>
		public ulong[] FreeDancer = new ulong[2];
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if(cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if(cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			do
			{
				iRet = destBuf.writeUInt8(bDancerCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				// The count byte is already written when these limits are checked, so a count of 3
				// leaves one byte in the buffer and returns TDR_ERR_REFER_SURPASS_COUNT.
				if(2 < bDancerCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (FreeDancer.Length < bDancerCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				for(int i = 0; i < bDancerCount; i++)
				{
					iRet = destBuf.writeUInt64(FreeDancer[i]);
					if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						break;
					}
				}
			}while(false);

			return iRet;
		}
		
				
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize ();
			return iRet;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if(cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}
			if(cutVer < BASEVERSION)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			do
			{
				iRet = srcBuf.readUInt8(ref bDancerCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				if(2 < bDancerCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// With count 2 the array becomes two entries long and two ids are read; a count of
				// 0 gives an empty array and reads nothing.
				FreeDancer = new ulong[bDancerCount];
				for(int i = 0; i < bDancerCount; i++)
				{
					iRet = srcBuf.readUInt64(ref FreeDancer[i]);
					if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						break;
					}
				}
			}while(false);

			return iRet;
		}
	}
}
