/*
 * Packs and unpacks a request carrying only the byte bTest over the TDR buffers. Each byte-array
 * overload validates the array and size, then wraps it in a TdrWriteBuf or TdrReadBuf. It then
 * delegates to the matching buffer overload, which clamps cutVer and moves the byte. The pack path
 * copies the buffer and used size back only on success, while the unpack path reports the used
 * size on every outcome.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqGetFollowersDetail : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSReqGetFollowersDetail ()
		{
			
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
			// A null array, an empty array, or a size exceeding the array length returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER without touching usedSize.
			if (buffer == null || (int)buffer.GetLength(0) == 0 || size > (int)buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			
			// On an error the ref parameters keep their incoming values, so the caller cannot
			// mistake a partial write for a result.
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

			// cutVer 0 means "current", and any value above CURRVERSION is lowered to it; 3 is
			// packed as version 1.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = destBuf.writeUInt8(bTest);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			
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
			// Unlike pack, this sets usedSize even on failure.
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

			ret = srcBuf.readUInt8(ref bTest);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			
			return ret;
		}
		
		
		public byte bTest;    //占位测试
	}
}
