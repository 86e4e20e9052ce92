/*
 * Encodes and decodes a message whose whole body is the single signed byte chNoUse. The byte[]
 * overloads validate the array and wrap it in a TdrWriteBuf or TdrReadBuf. They then call the
 * buffer overloads, which clamp cutVer and move the one field.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqGetFriendGameInfo : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public sbyte chNoUse;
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
			// buffer and usedSize change only when pack succeeds; on failure the caller keeps its
			// own values.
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
			// A cutVer of 0 or anything above CURRVERSION is treated as CURRVERSION, so 0 and 3
			// both encode as version 1.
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
				iRet = destBuf.writeInt8(chNoUse);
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
			
			// usedSize is assigned whether or not unpack succeeded, taking whatever count the read
			// buffer reports, so callers must check the returned error before relying on it.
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
				iRet = srcBuf.readInt8(ref chNoUse);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					break;
				}
			}while(false);

			return iRet;
		}
	}
}
