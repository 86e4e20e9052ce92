/*
 * Packs protocol messages into byte buffers and unpacks them back using the tsf4g_tdr_csharp read
 * and write buffers. Every class has a byte-array overload that wraps the array in a TdrWriteBuf
 * or TdrReadBuf and hands it to the buffer overload. The buffer overload first limits cutVer to
 * the range from BASEVERSION to CURRVERSION. It then writes or reads fields in a fixed order and
 * returns on the first error. The request and response envelopes handle their head before their
 * body, because the head's iCmdID is passed to the body as its selector. The party replies carry a
 * length-prefixed, NUL-terminated URL.
 */
using System;
using tsf4g_tdr_csharp;


namespace csproto
{
	/// <summary>
	/// Request envelope made of a head and a body. Its wire form is the head's bytes followed at
	/// once by the body's bytes, so pack and unpack must handle the two parts in the same order.
	/// </summary>
	public class CSMsgRequest : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		/// <summary>
		/// Creates the head and body up front, because pack and unpack use both without checking
		/// for null.
		/// </summary>
		public CSMsgRequest ()
		{
			stHead = new CSMsgHead ();
			stBody = new CSMsgReqBody ();
		}
		public readonly static uint BASEVERSION = 1;
		/// <summary>
		/// Together with BASEVERSION this bounds cutVer: a caller asking for 0 or for anything
		/// above 5 gets 5.
		/// </summary>
		public readonly static uint CURRVERSION = 5;
		/// <summary>
		/// Does no work and always reports success, so fields keep their default values.
		/// </summary>
		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
		/// updated only on success, so after a failure usedSize still holds what the caller passed
		/// in.
		/// </summary>
		public TdrError.ErrorType pack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if ( iRet == TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// 0 means "current version". For example, cutVer 0 or 9 becomes 5, while 3 stays 3 and
			// is passed unchanged to the head and body.
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = stHead.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
			// The body is packed with the head's command ID as its selector, so the head's iCmdID
			// must match the body content before pack is called.
			Int64 select1 = stHead.iCmdID;
			iRet = stBody.pack( select1, ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			return iRet;
		}
		/// <summary>
		/// Unlike pack, this sets usedSize even when decoding fails, so it reports how far the
		/// reader got before the error.
		/// </summary>
		public TdrError.ErrorType unpack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The head must be decoded first, because the body's selector comes from the iCmdID it
			// fills in.
			iRet = stHead.unpack( ref srcBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
			Int64 select1 = stHead.iCmdID;
			iRet = stBody.unpack( select1, ref srcBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			return iRet;
		}
		public CSMsgHead stHead;
		public CSMsgReqBody stBody;
	};
}

namespace csproto
{
	/// <summary>
	/// Response envelope with the same head-then-body layout as CSMsgRequest, but with a response
	/// body and its own version range.
	/// </summary>
	public class CSMsgResponse : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSMsgResponse ()
		{
			stHead = new CSMsgHead ();
			stBody = new CSMsgResBody ();
		}
		public readonly static uint BASEVERSION = 1;
		/// <summary>
		/// Responses accept versions up to 7, so a response cutVer of 6 or 7 is kept, while for a
		/// request it would be lowered to 5.
		/// </summary>
		public readonly static uint CURRVERSION = 7;
		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if ( iRet == TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = stHead.pack( ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
			Int64 select1 = stHead.iCmdID;
			iRet = stBody.pack( select1, ref destBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			return iRet;
		}
		public TdrError.ErrorType unpack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = stHead.unpack( ref srcBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
			Int64 select1 = stHead.iCmdID;
			iRet = stBody.unpack( select1, ref srcBuf, cutVer );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			return iRet;
		}
		public CSMsgHead stHead;
		public CSMsgResBody stBody;
	};
}

namespace csproto
{
	/// <summary>
	/// Request carrying a single byte, bType, so its packed form is exactly one byte long.
	/// </summary>
	public class CSReqRoomCreateParty : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		/// <summary>
		/// Does no work and always reports success.
		/// </summary>
		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if ( iRet == TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt8( bType );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		public TdrError.ErrorType unpack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Reads back the single byte written by pack; an empty read buffer makes this call
			// return an error.
			iRet = srcBuf.readUInt8( ref bType );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		public Byte bType;
	};
}

namespace csproto
{
	/// <summary>
	/// Reply to a party-creation request. On the wire it is bResult (1 byte), ullPartyID (8),
	/// iVerifyNum (4), a 4-byte string length, the URL bytes plus NUL, and wRoomSvrPort (2).
	/// </summary>
	public class CSResRoomCreateParty : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSResRoomCreateParty ()
		{
			// Allocates the URL at the 128-byte maximum that pack and unpack enforce through
			// LENGTH_szRoomSvrUrl.
			szRoomSvrUrl = new Byte[128];
		}
		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szRoomSvrUrl = 128;
		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if ( iRet == TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt8( bResult );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = destBuf.writeUInt64( ullPartyID );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = destBuf.writeInt32( iVerifyNum );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			// The string length is known only after the string is written. The code therefore
			// records where the length goes and reserves 4 bytes there, then fills them in later.
			int stCountPos = destBuf.getUsedSize();
			iRet = destBuf.reserve( sizeof( UInt32 ) );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			int stPreBegin = destBuf.getUsedSize();
			// cstrlen counts the bytes before the first zero. The limit is strLen below 128, which
			// leaves room for the terminator; a URL with no zero byte in its 128 bytes is rejected
			// here.
			Int32 strLen = TdrTypeUtil.cstrlen( szRoomSvrUrl );
			if ( strLen >= LENGTH_szRoomSvrUrl )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString( szRoomSvrUrl, strLen );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			// writeCString is given only strLen bytes, so the terminating NUL is written
			// separately.
			iRet = destBuf.writeUInt8( 0 );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// The stored length includes the terminator. For example, a 10-character URL gives 11,
			// which is written back into the slot reserved at stCountPos.
			uint iStringBuffLen = (uint)( destBuf.getUsedSize() - stPreBegin );
			iRet = destBuf.writeUInt32( iStringBuffLen, stCountPos );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// The port comes after the variable-length string, so its offset depends on the URL
			// length.
			iRet = destBuf.writeUInt16( wRoomSvrPort );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		/// <summary>
		/// Byte-array entry point; usedSize is updated whether or not decoding succeeds.
		/// </summary>
		public TdrError.ErrorType unpack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt8( ref bResult );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = srcBuf.readUInt64( ref ullPartyID );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = srcBuf.readInt32( ref iVerifyNum );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			// Reads the length prefix written by pack, then checks it before any string bytes are
			// read.
			UInt32 stStringBuffLen = 0;
			iRet = srcBuf.readUInt32( ref stStringBuffLen );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// A prefix that claims more bytes than remain in the buffer is rejected before
			// anything is copied.
			if ( stStringBuffLen > srcBuf.getLeftSize() )
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array is replaced only when the prefix exceeds its current length but is still
			// at most 128; a prefix above 128 fails. A shorter prefix reuses the existing array.
			if ( stStringBuffLen > szRoomSvrUrl.GetLength(0) )
			{
				if ( stStringBuffLen <= LENGTH_szRoomSvrUrl )
				{
					szRoomSvrUrl = new Byte[stStringBuffLen];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// Zero is invalid because even an empty URL occupies one byte for its terminator.
			if ( 1 > stStringBuffLen )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString( ref szRoomSvrUrl, (int)stStringBuffLen );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// Two checks confirm that the prefix matches a single NUL-terminated string: the last
			// byte must be zero, and the first zero must be that last byte. For example, prefix 5
			// with bytes a, b, 0, c, 0 gives cstrlen 2, then 3, which is not 5, so it fails.
			if ( szRoomSvrUrl[ stStringBuffLen - 1 ] != 0 )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int iStringStrLen = (int)TdrTypeUtil.cstrlen( szRoomSvrUrl ) + 1;
			if ( (UInt32)iStringStrLen != stStringBuffLen )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The port is read last, matching the order in pack.
			iRet = srcBuf.readUInt16( ref wRoomSvrPort );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		/// <summary>
		/// Decoded or packed fields in wire order, except that the URL's length prefix is not
		/// stored as a field.
		/// </summary>
		public Byte bResult;
		public UInt64 ullPartyID;
		public Int32 iVerifyNum;
		public Byte[] szRoomSvrUrl;
		public UInt16 wRoomSvrPort;
	};
}

namespace csproto
{
	/// <summary>
	/// Request to go to a party, packed as ullPartyID (8 bytes) followed by iJoinType (4 bytes), 12
	/// bytes in all.
	/// </summary>
	public class CSReqRoomGotoParty : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if ( iRet == TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Both fields are fixed-size, so no length prefix is needed; unpack reads them back in
			// the same order.
			iRet = destBuf.writeUInt64( ullPartyID );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = destBuf.writeInt32( iJoinType );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		public TdrError.ErrorType unpack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt64( ref ullPartyID );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = srcBuf.readInt32( ref iJoinType );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		public UInt64 ullPartyID;
		public Int32 iJoinType;
	};
}

namespace csproto
{
	/// <summary>
	/// Reply to a go-to-party request. Its fields, wire order and string checks are the same as
	/// those of CSResRoomCreateParty.
	/// </summary>
	public class CSResRoomGotoParty : IPackable, IUnpackable, tsf4g_csharp_interface
	{
		public CSResRoomGotoParty ()
		{
			// Allocates the URL at the 128-byte maximum given by LENGTH_szRoomSvrUrl.
			szRoomSvrUrl = new Byte[128];
		}
		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szRoomSvrUrl = 128;
		public TdrError.ErrorType construct( )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
			TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
			if ( iRet == TdrError.ErrorType.TDR_NO_ERROR )
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt8( bResult );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = destBuf.writeUInt64( ullPartyID );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = destBuf.writeInt32( iVerifyNum );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			// Reserves the 4-byte length slot before the URL; the slot is filled after the string
			// and terminator are written.
			int stCountPos = destBuf.getUsedSize();
			iRet = destBuf.reserve( sizeof( UInt32 ) );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			int stPreBegin = destBuf.getUsedSize();
			Int32 strLen = TdrTypeUtil.cstrlen( szRoomSvrUrl );
			// Only a string shorter than 128 bytes leaves room for the NUL that is written after
			// it.
			if ( strLen >= LENGTH_szRoomSvrUrl )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString( szRoomSvrUrl, strLen );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = destBuf.writeUInt8( 0 );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// The length is measured from the bytes actually written, including the terminator,
			// and is then written back into the reserved slot.
			uint iStringBuffLen = (uint)( destBuf.getUsedSize() - stPreBegin );
			iRet = destBuf.writeUInt32( iStringBuffLen, stCountPos );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			iRet = destBuf.writeUInt16( wRoomSvrPort );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		public TdrError.ErrorType unpack( ref Byte[] buffer, int size, ref int usedSize, UInt32 cutVer )
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer )
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if ( 0 == cutVer || CURRVERSION < cutVer )
			{
				cutVer = CURRVERSION;
			}

			if ( BASEVERSION > cutVer )
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt8( ref bResult );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = srcBuf.readUInt64( ref ullPartyID );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			iRet = srcBuf.readInt32( ref iVerifyNum );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			UInt32 stStringBuffLen = 0;
			iRet = srcBuf.readUInt32( ref stStringBuffLen );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// Checks the prefix against the remaining input so that a corrupt length cannot read
			// past the buffer.
			if ( stStringBuffLen > srcBuf.getLeftSize() )
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// The array grows only up to the 128-byte limit; a prefix above the limit is rejected.
			if ( stStringBuffLen > szRoomSvrUrl.GetLength(0) )
			{
				if ( stStringBuffLen <= LENGTH_szRoomSvrUrl )
				{
					szRoomSvrUrl = new Byte[stStringBuffLen];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if ( 1 > stStringBuffLen )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString( ref szRoomSvrUrl, (int)stStringBuffLen );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}

			// The string must end in NUL, and its first NUL must be that last byte; otherwise the
			// prefix and the content disagree.
			if ( szRoomSvrUrl[ stStringBuffLen - 1 ] != 0 )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int iStringStrLen = (int)TdrTypeUtil.cstrlen( szRoomSvrUrl ) + 1;
			if ( (UInt32)iStringStrLen != stStringBuffLen )
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			// The port follows the string, so it can be read only after the URL has been checked.
			iRet = srcBuf.readUInt16( ref wRoomSvrPort );
			if ( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}


			return iRet;
		}
		/// <summary>
		/// Fields in the same order as they appear on the wire; wRoomSvrPort is last.
		/// </summary>
		public Byte bResult;
		public UInt64 ullPartyID;
		public Int32 iVerifyNum;
		public Byte[] szRoomSvrUrl;
		public UInt16 wRoomSvrPort;
	};
}
