/*
 * Serializes a chat sender as a 64-bit id followed by a name of at most 31 characters,
 * length-prefixed and zero-terminated. ChatMsgInfo calls the TdrWriteBuf and TdrReadBuf overloads
 * directly, so a sender is packed inline in the middle of a larger message. The byte-array
 * overloads validate and wrap a raw array for packing or unpacking one on its own.
 */
using System;


using tsf4g_tdr_csharp;

using csproto;

namespace csproto
{
public class ChatSenderInfo : IPackable, IUnpackable, tsf4g_csharp_interface
{
		public  static readonly uint BASEVERSION = (uint)1;
		public  static readonly uint CURRVERSION = (uint)1;
		/// <summary>
		/// Upper bound on the name's wire length, terminator included; unpack rejects longer names.
		/// </summary>
		public  static readonly uint LENGTH_szName = (uint)32;
		public ulong ullGID;
		/// <summary>
		/// Pack sends only the bytes before the first zero.
		/// </summary>
		public byte[] szName;

		
		public ChatSenderInfo()
		{
			szName = new byte[32] ; /*auto generate*/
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

			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The 64-bit id comes first and takes the eight bytes right after whatever the caller
			// has already written.
			terr = destBuf.writeUInt64(ullGID);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		
			// Four bytes are reserved for the name length and filled in after the name and its
			// zero have been written.
			int count_szName_pos = destBuf.getUsedSize();
			terr =  destBuf.reserve(4);
			if (terr !=  TdrError.ErrorType.TDR_NO_ERROR) 
			{
				return terr;
			}
			int count_szName_beg = destBuf.getUsedSize();
			int valid_szName_len = TdrTypeUtil.cstrlen(szName);
			// A name of 32 or more characters is an error, leaving room for the terminator; a
			// 31-character name yields a length of 32.
			if (valid_szName_len >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			terr = destBuf.writeCString(szName, valid_szName_len);
			if (terr  != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			
			terr = destBuf.writeUInt8 (0);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int count_szName_end = destBuf.getUsedSize();
			// For an empty name only the zero byte is counted, giving 1.
			int count_szName_eff = count_szName_end - count_szName_beg;
			terr = destBuf.writeUInt32((UInt32)count_szName_eff,count_szName_pos);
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
			terr = srcBuf.readUInt64(ref ullGID);

			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			UInt32 count_szName = (UInt32)0;
			terr = srcBuf.readUInt32(ref count_szName);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

			// A length that runs past the end of the buffer fails before the name is touched.
			if (count_szName > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array is replaced only when the incoming length is larger than its current size
			// and still within LENGTH_szName.
			if (count_szName > szName.GetLength(0))
			{
				if (count_szName <= LENGTH_szName)
				{
					szName = new byte[count_szName];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A length of 0 is rejected before szName[count_szName - 1] is read.
			if (count_szName < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			terr = srcBuf.readCString(ref szName, (int)count_szName);

			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

			// The last byte must be zero and no earlier zero may appear; with count 4, "ab\0\0"
			// gives tmpLen 3 and fails.
			if (0 != szName[count_szName - 1])
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			int tmpLen = TdrTypeUtil.cstrlen(szName) + 1;
			if (count_szName != tmpLen)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			return terr;

		}

}
}
