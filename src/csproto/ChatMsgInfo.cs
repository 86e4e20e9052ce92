/*
 * Serializes one chat message as its type byte, a nested sender record, then length-prefixed
 * zero-terminated content text. The inner pack and unpack pass the same TdrWriteBuf or TdrReadBuf
 * and the same cutVer to ChatSenderInfo. The sender's bytes therefore sit inline between the type
 * and the text, and both sides must walk the fields in this order. The outer byte-array overloads
 * only validate the array, wrap it and delegate. On failure pack leaves the caller's buffer and
 * usedSize untouched, while unpack still reports the bytes it consumed.
 */
using System;


using tsf4g_tdr_csharp;

using csproto;

namespace csproto
{
public class ChatMsgInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
		public  static readonly uint BASEVERSION = (uint)1;
		public  static readonly uint CURRVERSION = (uint)1;
		public  static readonly uint LENGTH_szMsgContent = (uint)128;
		public byte bChatType;
		/// <summary>
		/// Created in the constructor and reused by unpack, which reads into its existing fields.
		/// </summary>
		public ChatSenderInfo stSenderInfo;
		public byte[] szMsgContent;

		
		public ChatMsgInfo()
		{
			stSenderInfo = new ChatSenderInfo (); /*auto generate*/
			szMsgContent = new byte[128] ; /*auto generate*/
		}
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
			return terr;
		}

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

			// Normalizes cutVer: 0, or anything above CURRVERSION, becomes CURRVERSION.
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
			// The nested record gets the normalized cutVer; a failure there stops packing before
			// the text length is reserved.
			terr = stSenderInfo.pack(ref destBuf, cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		
			// Records where the four-byte length goes, writes the text, then fills in the length
			// at that position.
			int count_szMsgContent_pos = destBuf.getUsedSize();
			terr =  destBuf.reserve(4);
			if (terr !=  TdrError.ErrorType.TDR_NO_ERROR) 
			{
				return terr;
			}
			int count_szMsgContent_beg = destBuf.getUsedSize();
			int valid_szMsgContent_len = TdrTypeUtil.cstrlen(szMsgContent);
			// The limit 128 matches LENGTH_szMsgContent; a 127-character string packs to a length
			// of 128.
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
			// Measured from just after the reserved slot, so the length excludes its own four
			// bytes.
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
			// Must run before the content length is read, because the sender's bytes come first.
			terr = stSenderInfo.unpack(ref srcBuf, cutVer);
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

			// Rejects a declared length larger than what remains in the buffer.
			if (count_szMsgContent > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// A length above the array's size is allowed only up to LENGTH_szMsgContent; the array
			// is then replaced by one of exactly that size.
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

			// Together the two checks require exactly one zero, in the final position; for count
			// 6, "hello\0" passes.
			if (0 != szMsgContent[count_szMsgContent - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int tmpLen = TdrTypeUtil.cstrlen(szMsgContent) + 1;
			if (count_szMsgContent != tmpLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return terr;

		}

}
}
