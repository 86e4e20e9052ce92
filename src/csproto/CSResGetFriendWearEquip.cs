/*
 * Encodes and decodes a reply carrying a 16-bit count wCount followed by that many
 * CSAppFriendWearEquip records, each an account id plus equipment info. The constructor creates
 * all ten records so pack can reach any index under the limit. Unpack swaps in a new array of
 * exactly wCount new records and fills them in order. cutVer is clamped here and then handed
 * unchanged to every record.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResGetFriendWearEquip : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ushort wCount;
		public CSAppFriendWearEquip[] astAppFriendWearEquip = new CSAppFriendWearEquip[10];

		public CSResGetFriendWearEquip()
		{
			for (int i = 0; i < 10; i++)
			{
				astAppFriendWearEquip[i] = new CSAppFriendWearEquip();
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
				// These checks run after the count is written. wCount 11 fails here, and a wCount
				// larger than the array left by an earlier unpack fails at the next check.
				if(10 < wCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astAppFriendWearEquip.Length < wCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				// Unlike CSResGetFriendGameInfo, break is enough here because this loop is the
				// final step, so a failed record's error is what the method returns.
				for(int i = 0; i < wCount; i++)
				{
					iRet = astAppFriendWearEquip[i].pack(ref destBuf,cutVer );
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
				iRet = srcBuf.readUInt16(ref wCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				if(10 < wCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// wCount 3 gives a three-element array of new records, each filled by its own
				// unpack from the same read buffer, one after another.
				astAppFriendWearEquip = new CSAppFriendWearEquip[wCount];
				for (int k = 0; k < wCount; k++)
				{
					astAppFriendWearEquip[k] = new CSAppFriendWearEquip();
				}
				for (int i = 0; i < wCount; i++)
				{
					iRet = astAppFriendWearEquip[i].unpack(ref srcBuf, cutVer );
					if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						// A failed record stops the loop; earlier records keep their decoded data
						// and later slots stay as freshly constructed records.
						break;
					}
				}
			}while(false);

			return iRet;
		}
	}
}
