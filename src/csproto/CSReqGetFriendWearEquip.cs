/*
 * Encodes a request listing up to ten 64-bit account ids as a signed one-byte count followed by
 * that many ids, and decodes the same layout. Pack writes the count, then checks it against zero,
 * the limit of ten and the current length of AccGid before writing the first chCount entries.
 * Unpack reads the count, applies the same range checks, and replaces AccGid with a new array of
 * exactly that length before filling it.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqGetFriendWearEquip : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public sbyte chCount;
		/// <summary>
		/// After unpack this array is only chCount long, so a pack with a larger chCount afterwards
		/// fails with TDR_ERR_VAR_ARRAY_CONFLICT unless the array is replaced.
		/// </summary>
		public ulong[] AccGid = new ulong[10];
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
				iRet = destBuf.writeInt8(chCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				// chCount is signed, so a value such as -1 is rejected here; the count byte was
				// already written, so the buffer holds that byte when the error returns.
				if(0 > chCount)
				{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if(10 < chCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (AccGid.Length < chCount)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				// For chCount 3 this writes one count byte and three ids. A failing write breaks
				// the loop, which is the last step, so its error is what gets returned.
				for(int i = 0; i < chCount; i++)
				{
					iRet = destBuf.writeUInt64(AccGid[i]);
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
				iRet = srcBuf.readInt8(ref chCount);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
				if(0 > chCount)
				{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if(10 < chCount)
				{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				AccGid = new ulong[chCount];
				for(int i = 0; i < chCount; i++)
				{
					iRet = srcBuf.readUInt64(ref AccGid[i]);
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
