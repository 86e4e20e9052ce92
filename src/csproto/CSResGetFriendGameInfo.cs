/*
 * Encodes and decodes a reply made of a 16-bit count wCount, that many CSAppFriendGameInfo
 * records, and then two CSDailyFreeDancer lists, stVoiceDancer and stRhythmDancer, always in that
 * order. Pack and unpack pass the same cutVer down to every nested record. The constructor fills
 * all 200 slots so pack can index any entry below the limit. Unpack replaces the array with one of
 * exactly wCount freshly created records before parsing into them.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResGetFriendGameInfo : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ushort wCount;
		/// <summary>
		/// Holds up to 200 records. Only the first wCount are encoded, and after unpack the array
		/// length equals wCount.
		/// </summary>
		public CSAppFriendGameInfo[] astAppFriendGameInfo = new CSAppFriendGameInfo[200];
		public CSDailyFreeDancer stVoiceDancer = new CSDailyFreeDancer();
		public CSDailyFreeDancer stRhythmDancer = new CSDailyFreeDancer();

		public CSResGetFriendGameInfo()
		{
			for (int i = 0; i < 200; i++)
			{
				astAppFriendGameInfo[i] = new CSAppFriendGameInfo();
			}
		}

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
				iRet = destBuf.writeUInt16(wCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				// The count is written before these checks, so wCount 201 leaves its 16-bit value
				// in the buffer and returns TDR_ERR_REFER_SURPASS_COUNT.
				if(200 < wCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astAppFriendGameInfo.Length < wCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				for(int i = 0; i < wCount; i++)
				{
					iRet = astAppFriendGameInfo[i].pack(ref destBuf,cutVer );
					if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						// Returns at once instead of using break, because break would leave only
						// the for loop and go on to pack the dancer lists after a failed record.
						return iRet;
					}
				}
				iRet = stVoiceDancer.pack(ref destBuf,cutVer );
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				iRet = stRhythmDancer.pack(ref destBuf,cutVer );
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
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
				iRet = srcBuf.readUInt16(ref wCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				if(200 < wCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// Each slot gets a new record before the loop reads into it, since a bare array of
				// wCount would hold only nulls. wCount 0 yields an empty array and goes straight
				// to the dancers.
				astAppFriendGameInfo = new CSAppFriendGameInfo[wCount];
				for (int k = 0; k < wCount; k++)
				{
					astAppFriendGameInfo[k] = new CSAppFriendGameInfo();
				}
				for (int i = 0; i < wCount; i++)
				{
					iRet = astAppFriendGameInfo[i].unpack(ref srcBuf, cutVer );
					if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
				// The dancer lists follow the last record directly in the stream, each starting
				// with its own count byte.
				iRet = stVoiceDancer.unpack(ref srcBuf, cutVer );
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				iRet = stRhythmDancer.unpack(ref srcBuf, cutVer );
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
			}while(false);

			return iRet;
		}
	}
}
