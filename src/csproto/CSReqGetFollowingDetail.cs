/*
 * Serializes a request with one byte, bTest, as its entire body. Callers use either the byte-array
 * overloads, which validate the array and wrap it in a TdrWriteBuf or TdrReadBuf, or pass such a
 * buffer directly to the other overloads. The buffer overloads first normalize cutVer and then
 * write or read bTest. construct returns TDR_NO_ERROR and changes nothing.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSReqGetFollowingDetail : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSReqGetFollowingDetail ()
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
			// The size must not exceed the array length; for example, size 10 on an 8-byte array
			// is refused, as are null and empty arrays.
			if (buffer == null || (int)buffer.GetLength(0) == 0 || size > (int)buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			
			// The caller's buffer and usedSize are replaced only when packing returned
			// TDR_NO_ERROR.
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

			// Zero, or anything greater than CURRVERSION, collapses to CURRVERSION, so versions 0,
			// 1 and 9 all produce the same bytes.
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
			// usedSize is filled in even when unpack returned an error.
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
