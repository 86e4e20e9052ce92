/*
 * Encodes and decodes a record with a 64-bit sequence number, two zero-terminated byte strings,
 * and a one-byte field between them. On the wire each string is a 4-byte length followed by its
 * bytes and a trailing zero byte. Pack reserves the length slot first and fills it in once the
 * string is written. Unpack reads the length and checks it against the bytes left, the field's
 * limit, and the string's actual terminator before trusting the data. Fields are handled strictly
 * in declaration order, and both directions must keep that order.
 */
using System;

using tsf4g_tdr_csharp;


namespace csproto
{
	public class CSReqGMCommand : IPackable, IUnpackable, tsf4g_csharp_interface
	{

		public CSReqGMCommand()
		{
			// Both arrays start at their full capacity: 64 bytes for szOpenID and 256 for
			// szCommand.
			szOpenID=new byte[(int)(LENGTH_szOpenID)];
			szCommand=new byte[(int)(LENGTH_szCommand)];
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		/// <summary>
		/// Each limit counts the terminating zero, so szOpenID carries at most 63 text bytes and
		/// szCommand at most 255. The largest packed record is 8 + (4+64) + 1 + (4+256) = 337
		/// bytes.
		/// </summary>
		public readonly static uint LENGTH_szOpenID = 64;
		public readonly static uint LENGTH_szCommand = 256;

		public ulong ullSeqNo;
		public byte[] szOpenID;
		public byte bAccountType;
		public byte[] szCommand;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref srcBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// On success, the caller's buffer and usedSize reflect the written record. On
				// failure, both are left untouched.
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) */

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0, or one larger than CURRVERSION, is replaced by CURRVERSION. With both
			// bounds at 1, every call proceeds as version 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt64(ullSeqNo);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Remembers where the 4-byte length of szOpenID will go, so the value can be written
			// there after the string's size is known.
			int pos_szOpenID = destBuf.getUsedSize();

			// Skips sizeof(UInt32), which is 4 bytes, as a placeholder for the length.
			iRet = destBuf.reserve(sizeof(UInt32));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Marks where the string bytes begin. Everything written from here to the end of the
			// terminator is counted in the length.
			int old_used_size_szOpenID = destBuf.getUsedSize();

			int strSize_szOpenID = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenID);
			// Rejects text that leaves no room for the terminator within LENGTH_szOpenID. For
			// example, 63 bytes pass and 64 fail.
			if (strSize_szOpenID >= LENGTH_szOpenID)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			iRet = destBuf.writeCString(szOpenID, strSize_szOpenID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Appends the terminating zero explicitly, since writeCString is given only the text
			// length.
			iRet = destBuf.writeUInt8((byte)(0));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Covers the text plus the terminator. For example, "abc" gives 3 + 1 = 4.
			int written_size_szOpenID = (int)destBuf.getUsedSize() - (int)old_used_size_szOpenID;

			// Back-fills the reserved slot at pos_szOpenID with the measured size. The write
			// position stays after the string.
			iRet = destBuf.writeUInt32((uint)written_size_szOpenID, pos_szOpenID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8(bAccountType);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// Repeats the reserve, write, and back-fill pattern for szCommand, whose limit is 256
			// bytes.
			int pos_szCommand = destBuf.getUsedSize();

			iRet = destBuf.reserve(sizeof(UInt32));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int old_used_size_szCommand = destBuf.getUsedSize();

			int strSize_szCommand = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szCommand);
			// Up to 255 text bytes are accepted. A 256-byte command is refused with
			// TDR_ERR_STR_LEN_TOO_BIG.
			if (strSize_szCommand >= LENGTH_szCommand)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			iRet = destBuf.writeCString(szCommand, strSize_szCommand);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8((byte)(0));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// As with szOpenID, the count includes the trailing zero.
			int written_size_szCommand = (int)destBuf.getUsedSize() - (int)old_used_size_szCommand;

			iRet = destBuf.writeUInt32((uint)written_size_szCommand, pos_szCommand);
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
			// UsedSize is set even on failure, showing how many bytes were consumed before the
			// error.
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

			// The wire length of szOpenID includes the terminator, which is what pack writes.
			UInt32 szOpenID_size = 0;
			iRet = srcBuf.readUInt32(ref szOpenID_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// A length claiming more bytes than remain is refused before any string byte is read.
			if (szOpenID_size > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array is replaced only when it is too small and the length is within
			// LENGTH_szOpenID. A length above 64 fails.
			if (szOpenID_size > szOpenID.GetLength(0))
			{
				if ((int)szOpenID_size <= LENGTH_szOpenID)
				{
					szOpenID = new byte[(int)(szOpenID_size)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 is refused, because even an empty string needs its terminator byte.
			if (1 > szOpenID_size)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// Reads exactly szOpenID_size bytes into the start of szOpenID. Any bytes beyond that
			// keep their earlier contents.
			iRet = srcBuf.readCString(ref szOpenID, (int)szOpenID_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The last byte read must be the zero terminator.
			if (szOpenID[szOpenID_size-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The terminator must be the first zero byte. For example, with size 4, "abc\0" gives
			// 3 + 1 = 4 and passes, while "ab\0\0" gives 2 + 1 = 3 and is refused.
			int szOpenID_buf_strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenID) + 1;
			if (szOpenID_size != szOpenID_buf_strLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The one-byte field sits between the two strings, matching the order used by pack.
			iRet = srcBuf.readUInt8(ref bAccountType);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// SzCommand goes through the same length, capacity, terminator, and first-zero checks
			// as szOpenID, with a limit of 256.
			UInt32 szCommand_size = 0;
			iRet = srcBuf.readUInt32(ref szCommand_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szCommand_size > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szCommand_size > szCommand.GetLength(0))
			{
				if ((int)szCommand_size <= LENGTH_szCommand)
				{
					szCommand = new byte[(int)(szCommand_size)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A zero length is refused here as well, since at least the terminator must be
			// present.
			if (1 > szCommand_size)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szCommand, (int)szCommand_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szCommand[szCommand_size-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// Rejects a zero byte before the last position. For example, a size of 5 holding
			// "ab\0c\0" gives 2 + 1 = 3 and fails.
			int szCommand_buf_strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szCommand) + 1;
			if (szCommand_size != szCommand_buf_strLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) */

	} /* end of public class CSReqGMCommand : IPackable, IUnpackable, tsf4g_csharp_interface */
} /* end of namespace csproto */
