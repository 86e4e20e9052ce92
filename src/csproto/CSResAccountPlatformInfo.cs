/*
 * Encodes and decodes a record made of two zero-terminated byte strings, szNickName and szHeadURL.
 * Each string is written as a 4-byte length followed by the text and a zero byte. Pack reserves
 * each length slot, writes the string, then back-fills the measured size. Unpack reads each
 * length, checks it against the remaining input, the field limit, and the terminator position, and
 * only then accepts the string. The second string is handled only after the first succeeds, so
 * both sides must keep this order.
 */
using System;

using tsf4g_tdr_csharp;


namespace csproto
{
	public class CSResAccountPlatformInfo : IPackable, IUnpackable, tsf4g_csharp_interface
	{

		public CSResAccountPlatformInfo()
		{
			// Arrays start at full capacity, 40 and 512 bytes. Unpack may later swap in a new
			// array of the exact size read.
			szNickName=new byte[(int)(LENGTH_szNickName)];
			szHeadURL=new byte[(int)(LENGTH_szHeadURL)];
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		/// <summary>
		/// Limits include the terminator, allowing 39 nickname bytes and 511 URL bytes. The largest
		/// record is (4+40) + (4+512) = 560 bytes.
		/// </summary>
		public readonly static uint LENGTH_szNickName = 40;
		public readonly static uint LENGTH_szHeadURL = 512;

		public byte[] szNickName;
		public byte[] szHeadURL;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// Invalid arguments return before any write: a null or empty array, or a size past its
			// end.
			if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref srcBuf, cutVer);
			if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// Updated only on success. A failed pack leaves the caller's buffer reference and
				// usedSize as they were.
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) */

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// Zero, or any value above CURRVERSION, maps to CURRVERSION. With both bounds at 1,
			// every call packs version 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The 4-byte slot at this position receives the nickname's length once it is known.
			int pos_szNickName = destBuf.getUsedSize();

			iRet = destBuf.reserve(sizeof(UInt32));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The length is measured from here, right after the reserved slot, so the slot itself
			// is not counted.
			int old_used_size_szNickName = destBuf.getUsedSize();

			int strSize_szNickName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNickName);
			// A nickname of 40 text bytes or more is refused, because the terminator needs the
			// 40th byte.
			if (strSize_szNickName >= LENGTH_szNickName)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			iRet = destBuf.writeCString(szNickName, strSize_szNickName);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The zero byte is written separately, since writeCString receives only the text
			// length.
			iRet = destBuf.writeUInt8((byte)(0));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// For example, a 5-byte nickname gives 5 + 1 = 6, and 6 goes into the reserved slot.
			int written_size_szNickName = (int)destBuf.getUsedSize() - (int)old_used_size_szNickName;

			iRet = destBuf.writeUInt32((uint)written_size_szNickName, pos_szNickName);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The same reserve-and-back-fill scheme follows for szHeadURL, after the nickname is
			// complete.
			int pos_szHeadURL = destBuf.getUsedSize();

			iRet = destBuf.reserve(sizeof(UInt32));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int old_used_size_szHeadURL = destBuf.getUsedSize();

			int strSize_szHeadURL = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadURL);
			// Accepts up to 511 URL bytes. With 512 or more, there is no space left for the
			// terminator.
			if (strSize_szHeadURL >= LENGTH_szHeadURL)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}

			iRet = destBuf.writeCString(szHeadURL, strSize_szHeadURL);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = destBuf.writeUInt8((byte)(0));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int written_size_szHeadURL = (int)destBuf.getUsedSize() - (int)old_used_size_szHeadURL;

			// Writes the URL's size back at pos_szHeadURL without moving the write position.
			iRet = destBuf.writeUInt32((uint)written_size_szHeadURL, pos_szHeadURL);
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
			// Assigned whether or not unpack succeeded, so a failure still reports how many bytes
			// were used.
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

			// Reads the nickname's declared size, which counts the trailing zero.
			UInt32 szNickName_size = 0;
			iRet = srcBuf.readUInt32(ref szNickName_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Stops early if the declared size exceeds the bytes still unread.
			if (szNickName_size > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// A larger array is created only when needed and only up to LENGTH_szNickName. A size
			// of 41 or more fails.
			if (szNickName_size > szNickName.GetLength(0))
			{
				if ((int)szNickName_size <= LENGTH_szNickName)
				{
					szNickName = new byte[(int)(szNickName_size)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// Zero is refused, since every encoded string carries at least its terminator.
			if (1 > szNickName_size)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szNickName, (int)szNickName_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The final byte read has to be zero.
			if (szNickName[szNickName_size-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The first zero must be the last byte read. For example, size 6 with "alice\0" gives
			// 5 + 1 = 6 and passes, while "al\0ce\0" gives 3 and fails.
			int szNickName_buf_strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNickName) + 1;
			if (szNickName_size != szNickName_buf_strLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The URL length is read only after the nickname has fully checked out, matching the
			// order in pack.
			UInt32 szHeadURL_size = 0;
			iRet = srcBuf.readUInt32(ref szHeadURL_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szHeadURL_size > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The URL array may grow to at most 512 bytes. Larger declared sizes return
			// TDR_ERR_STR_LEN_TOO_BIG.
			if (szHeadURL_size > szHeadURL.GetLength(0))
			{
				if ((int)szHeadURL_size <= LENGTH_szHeadURL)
				{
					szHeadURL = new byte[(int)(szHeadURL_size)];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// Rejects an empty length field for the URL as well.
			if (1 > szHeadURL_size)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szHeadURL, (int)szHeadURL_size);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szHeadURL[szHeadURL_size-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// Rejects a URL that has a zero byte before its last position.
			int szHeadURL_buf_strLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadURL) + 1;
			if (szHeadURL_size != szHeadURL_buf_strLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			return iRet;
		} /* end of public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) */

	} /* end of public class CSResAccountPlatformInfo : IPackable, IUnpackable, tsf4g_csharp_interface */
} /* end of namespace csproto */
