/*
 * Serializes a chat response as a signed 32-bit result code followed by a length-prefixed,
 * zero-terminated message text. Callers can hand over a raw byte array, which the outer overloads
 * validate and wrap in a TdrWriteBuf or TdrReadBuf. They can also pass such a buffer directly to
 * the inner overloads, which do the field-by-field work. On the wire iResult comes first, then the
 * length and the text, and pack and unpack must keep this order identical.
 */
using System;


using tsf4g_tdr_csharp;

using csproto;

namespace csproto
{
public class CSResChat : IPackable, IUnpackable, tsf4g_csharp_interface
{
		public  static readonly uint BASEVERSION = (uint)1;
		public  static readonly uint CURRVERSION = (uint)1;
		public  static readonly uint LENGTH_szMsgContent = (uint)128;
		public int iResult;
		/// <summary>
		/// Pack sends the bytes up to the first zero; when reading, the array's length is the size
		/// up to which no reallocation happens.
		/// </summary>
		public byte[] szMsgContent;

		
		public CSResChat()
		{
			szMsgContent = new byte[128] ; /*auto generate*/
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}

		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before anything is
		/// written.
		/// </summary>
		public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{

			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

			TdrError.ErrorType terr = pack(ref destBuf, cutVer);

			if (terr == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// buffer is reassigned from the write buffer's start, and usedSize is set, only on
				// success.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}

		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Written as a signed value; the matching readInt32 in unpack keeps the sign.
			terr = destBuf.writeInt32(iResult);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		
			// The position of the four-byte length is remembered so the length can be written
			// after the text's final size is known.
			int count_szMsgContent_pos = destBuf.getUsedSize();
			terr =  destBuf.reserve(4);
			if (terr !=  TdrError.ErrorType.TDR_NO_ERROR) 
			{
				return terr;
			}
			int count_szMsgContent_beg = destBuf.getUsedSize();
			int valid_szMsgContent_len = TdrTypeUtil.cstrlen(szMsgContent);
			// Rejects text of 128 or more characters, so at most 127 text bytes plus a terminator
			// are sent.
			if (valid_szMsgContent_len >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			terr = destBuf.writeCString(szMsgContent, valid_szMsgContent_len);
			if (terr  != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			
			// This zero byte is counted in the length field, and unpack requires the last counted
			// byte to be zero.
			terr = destBuf.writeUInt8 (0);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int count_szMsgContent_end = destBuf.getUsedSize();
			// Empty text gives a length of 1, the terminator alone.
			int count_szMsgContent_eff = count_szMsgContent_end - count_szMsgContent_beg;
			terr = destBuf.writeUInt32((UInt32)count_szMsgContent_eff,count_szMsgContent_pos);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;
		}

		public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{

			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

			TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);

			// Set whether or not unpack succeeded.
			usedSize = srcBuf.getUsedSize();

			return terr;
		}

		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			terr = srcBuf.readInt32(ref iResult);

			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			UInt32 count_szMsgContent = (UInt32)0;
			terr = srcBuf.readUInt32(ref count_szMsgContent);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

			// The declared length is checked against the unread bytes before anything is copied.
			if (count_szMsgContent > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// Only grows the array: a length of at most LENGTH_szMsgContent replaces a shorter
			// array, and anything larger is an error.
			if (count_szMsgContent > szMsgContent.GetLength(0))
			{
				if (count_szMsgContent <= LENGTH_szMsgContent)
				{
					szMsgContent = new byte[count_szMsgContent];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A zero length is refused here, before count - 1 is used as an index.
			if (count_szMsgContent < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			terr = srcBuf.readCString(ref szMsgContent, (int)count_szMsgContent);

			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

			if (0 != szMsgContent[count_szMsgContent - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// Rejects embedded zeros; with a count of 4, "ab\0\0" ends in zero, but cstrlen is 2
			// and tmpLen is 3, so it fails.
			int tmpLen = TdrTypeUtil.cstrlen(szMsgContent) + 1;
			if (count_szMsgContent != tmpLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return terr;

		}

}
}
