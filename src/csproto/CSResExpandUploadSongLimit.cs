/*
 * Serializes a response holding a 32-bit dwResult followed by a 16-bit wUploadLimit, six bytes in
 * all. The byte-array overloads validate the array and size, wrap the array in a TdrWriteBuf or
 * TdrReadBuf, and delegate to the buffer overloads. Those overloads normalize cutVer and process
 * the two fields in one fixed order. pack and unpack must keep that order identical, or each side
 * would read the other's bytes at the wrong offsets.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
	public class CSResExpandUploadSongLimit : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSResExpandUploadSongLimit ()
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
			// A null or empty array, or a size past the array's end, is rejected before any buffer
			// is created.
			if (buffer == null || (int)buffer.GetLength(0) == 0 || size > (int)buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			
			// Only a successful pack copies the buffer and its used size back to the caller.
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

			// A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION.
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// dwResult takes the first 4 bytes and wUploadLimit the next 2; unpack reads them in
			// this same order.
			ret = destBuf.writeUInt32(dwResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			ret = destBuf.writeUInt16(wUploadLimit);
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
			// usedSize is reported for both success and failure.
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

			// If reading dwResult fails, the method returns at once and wUploadLimit is not read.
			ret = srcBuf.readUInt32(ref dwResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			ret = srcBuf.readUInt16(ref wUploadLimit);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				return ret;		
			
			return ret;
		}
		
		
		public uint dwResult;
		
		public ushort wUploadLimit;
	}
}
