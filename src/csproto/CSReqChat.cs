/*
 * Serializes a chat request to and from a TDR buffer: a chat type byte, then a length-prefixed
 * zero-terminated message text, then an extra-parameter block whose variant is chosen by the chat
 * type. The byte-array overloads of pack and unpack check the array, wrap it in a TdrWriteBuf or
 * TdrReadBuf and delegate to the buffer overloads. Those overloads write or read the fields in a
 * fixed order that both sides must share. The chat type is written first and is passed as the
 * selector to stExtraParam, so it must be set before packing.
 */
using System;


using tsf4g_tdr_csharp;

using csproto;

namespace csproto
{
public class CSReqChat : IPackable, IUnpackable, tsf4g_csharp_interface
{
		public  static readonly uint BASEVERSION = (uint)1;
		public  static readonly uint CURRVERSION = (uint)1;
		public  static readonly uint LENGTH_szMsgContent = (uint)128;
		public byte bChatType;
		/// <summary>
		/// Zero-terminated text; pack sends only the bytes before the first zero. Unpack replaces
		/// the array only when the received length exceeds its current size and is at most
		/// LENGTH_szMsgContent.
		/// </summary>
		public byte[] szMsgContent;
		public ChatReqExtraParam stExtraParam;

		
		public CSReqChat()
		{
			szMsgContent = new byte[128] ; /*auto generate*/
			stExtraParam = new ChatReqExtraParam (); /*auto generate*/
		}
		/// <summary>
		/// Has nothing to initialize and always reports success.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}

		/// <summary>
		/// buffer and usedSize are updated only when packing succeeds; on error usedSize keeps the
		/// value the caller passed.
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
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return terr;
		}

		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

			// A cutVer of 0 or above CURRVERSION means the current version, so with both constants
			// at 1 every cutVer becomes 1 here.
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			terr = destBuf.writeUInt8(bChatType);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		
			// The length is not known until the text is written, so four bytes are reserved here
			// and back-filled at count_szMsgContent_pos afterwards.
			int count_szMsgContent_pos = destBuf.getUsedSize();
			terr =  destBuf.reserve(4);
			if (terr !=  TdrError.ErrorType.TDR_NO_ERROR) 
			{
				return terr;
			}
			int count_szMsgContent_beg = destBuf.getUsedSize();
			int valid_szMsgContent_len = TdrTypeUtil.cstrlen(szMsgContent);
			// At most 127 characters are allowed, so the text plus its terminator fits the
			// 128-byte limit that unpack enforces.
			if (valid_szMsgContent_len >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			terr = destBuf.writeCString(szMsgContent, valid_szMsgContent_len);
			if (terr  != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			
			terr = destBuf.writeUInt8 (0);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int count_szMsgContent_end = destBuf.getUsedSize();
			// Counts the text bytes plus the trailing zero; for "hi" cstrlen is 2, so the length
			// field holds 3.
			int count_szMsgContent_eff = count_szMsgContent_end - count_szMsgContent_beg;
			terr = destBuf.writeUInt32((UInt32)count_szMsgContent_eff,count_szMsgContent_pos);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			
			// The chat type picks which extra-parameter variant is written; unpack reads the type
			// before this block, so the order must stay the same.
			long factor = (long)(bChatType);
			terr = stExtraParam.pack(factor, ref destBuf, cutVer);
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

			// usedSize reports how far reading got, even when unpack fails part way.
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
			terr = srcBuf.readUInt8(ref bChatType);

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

			// The declared length must first fit in the unread bytes, then within
			// LENGTH_szMsgContent, and then be at least 1 so that the index count - 1 below is
			// valid.
			if (count_szMsgContent > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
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
			if (count_szMsgContent < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			terr = srcBuf.readCString(ref szMsgContent, (int)count_szMsgContent);

			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

			// The last received byte must be the terminator, and cstrlen + 1 must equal the count;
			// with count 3, "hi\0" passes, while "h\0\0" fails the second test (tmpLen 2).
			if (0 != szMsgContent[count_szMsgContent - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int tmpLen = TdrTypeUtil.cstrlen(szMsgContent) + 1;
			if (count_szMsgContent != tmpLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			
			// Read after the text, mirroring pack; a chat type that ChatReqExtraParam.select does
			// not handle leaves the block unread and still returns success.
			long factor = (long)(bChatType);
			terr = stExtraParam.unpack(factor, ref srcBuf, cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			return terr;

		}

}
}
