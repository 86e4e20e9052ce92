/*
 * Packs and unpacks a request whose whole wire body is the single byte bTest, using the TDR write
 * and read buffers. The byte-array overloads of pack and unpack check the caller's array, wrap it
 * in a TdrWriteBuf or TdrReadBuf, and hand it to the buffer overloads. Those overloads normalize
 * cutVer and then write or read the byte. construct does no work, and no state is shared between
 * calls beyond the bTest field.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqExpandUploadSongLimit : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSReqExpandUploadSongLimit ()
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
			// A null or zero-length array is rejected before wrapping, and so is a size larger
			// than the array. For example, a 4-byte array with size 8 returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER.
			if (buffer == null || (int)buffer.GetLength(0) == 0 || size > (int)buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			
			// buffer and usedSize are written back only on success, so a failed pack leaves the
			// caller's usedSize as it was.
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

			// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION; both 0 and 5
			// become 1 here.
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
			// usedSize is assigned whether or not the unpack succeeded, so callers must check the
			// returned error before trusting it.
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
