/*
 * Encodes and decodes a record with a 64-bit sequence number, a one-byte result field, and one
 * zero-terminated byte string, szErrMsg. The string is stored as a 4-byte length plus its text and
 * a closing zero. Pack writes the fixed fields, reserves the length slot, writes the string, and
 * fills the slot in afterwards. Unpack reads the fields in the same order and checks the string
 * length against the input, the 32-byte limit, and the terminator's position.
 */
using System;

using tsf4g_tdr_csharp;


namespace csproto
{
	public class CSResGMCommand : IPackable, IUnpackable, tsf4g_csharp_interface
	{

		public CSResGMCommand()
		{
			// Starts at the full 32 bytes. Unpack replaces it only when a larger size, up to 32,
			// is read.
			szErrMsg=new byte[(int)(LENGTH_szErrMsg)];
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		/// <summary>
		/// Includes the terminator, so at most 31 text bytes fit. The longest packed record is 8 +
		/// 1 + 4 + 32 = 45 bytes.
		/// </summary>
		public readonly static uint LENGTH_szErrMsg = 32;

		public ulong ullSeqNo;
		public byte bResult;
		public byte[] szErrMsg;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A null or empty array, or a size above its length, is refused before packing starts.
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref srcBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// Buffer and usedSize are written back only when the pack succeeded.
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) */

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one above CURRVERSION, becomes CURRVERSION, so with these
			// constants packing always uses version 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The sequence number and result byte go first, ahead of the string, and unpack
			// expects them in that order.
			iRet = destBuf.writeUInt64(ullSeqNo);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bResult);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Notes where the 4-byte length of szErrMsg will be back-filled.
			int pos_szErrMsg = destBuf.getUsedSize();

			iRet = destBuf.reserve(sizeof(UInt32));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The size is counted from this point, so the 4-byte slot is excluded.
			int old_used_size_szErrMsg = destBuf.getUsedSize();

			int strSize_szErrMsg = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szErrMsg);
			// A message of 32 or more text bytes is refused. For example, 31 bytes plus the zero
			// exactly fill 32.
			if (strSize_szErrMsg >= LENGTH_szErrMsg)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			iRet = destBuf.writeCString(szErrMsg, strSize_szErrMsg);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The zero terminator is written on its own after the text.
			iRet = destBuf.writeUInt8((byte)(0));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// For example, "fail" gives 4 + 1 = 5.
			int written_size_szErrMsg = (int)destBuf.getUsedSize() - (int)old_used_size_szErrMsg;

			iRet = destBuf.writeUInt32((uint)written_size_szErrMsg, pos_szErrMsg);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) */

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			// Set regardless of the result, so after an error it reports how many bytes were
			// consumed.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) */

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt64(ref ullSeqNo);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt8(ref bResult);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			UInt32 szErrMsg_size = 0;
			// The declared size includes the terminator, matching what pack writes.
			iRet = srcBuf.readUInt32(ref szErrMsg_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// A size larger than the remaining input is refused without reading any string bytes.
			if (szErrMsg_size > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array grows only up to LENGTH_szErrMsg. A declared size of 33 or more fails.
			if (szErrMsg_size > szErrMsg.GetLength(0))
			{
				if ((int)szErrMsg_size <= LENGTH_szErrMsg)
				{
					szErrMsg = new byte[(int)(szErrMsg_size)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A zero size is refused, since at least the terminator is always present.
			if (1 > szErrMsg_size)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szErrMsg, (int)szErrMsg_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The last byte read has to be zero.
			if (szErrMsg[szErrMsg_size-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The terminator must be the first zero. For example, size 5 with "fail\0" gives 4 + 1
			// = 5 and passes, while "fa\0l\0" gives 3 and fails.
			int szErrMsg_buf_strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szErrMsg) + 1;
			if (szErrMsg_size != szErrMsg_buf_strLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) */

	} /* end of public class CSResGMCommand : IPackable, IUnpackable, tsf4g_csharp_interface */
} /* end of namespace csproto */
