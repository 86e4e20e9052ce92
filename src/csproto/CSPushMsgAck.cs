/*
 * Encodes and decodes an acknowledgement carrying a result code, a cookie, and up to four 64-bit
 * message IDs. The wire order is result, cookie, a one-byte ID count, then the IDs. unpack follows
 * the same order and resizes MsgIDList to the decoded count. The count drives both the write loop
 * and the read loop, so it must agree with the array before packing. The cookie is packed through
 * MsgCookie's buffer overload with the same normalized cutVer.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
	public class CSPushMsgAck : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		// 返回码
		public int iResult = new int();
		public MsgCookie stCookie = new MsgCookie();
		public byte bMsgIDCnt = new byte();
		public ulong[] MsgIDList = null;
		/// <summary>
		/// Creates a fresh cookie and a four-slot ID array filled with zeros, so any count from 0
		/// to 4 can be packed without further setup.
		/// </summary>
		public CSPushMsgAck()
		{
			this.stCookie = new MsgCookie();
			this.MsgIDList = new ulong[4];
		}

		// Meta info
		public static readonly uint BASEVERSION = 5;
		/// <summary>
		/// A cutVer from 1 to 4 fails with the too-small error; 0 and values above 5 are treated as
		/// 5.
		/// </summary>
		public static readonly uint CURRVERSION = 5;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( buffer == null ) || ( buffer.GetLength( 0 ) == 0 ) || ( size > buffer.GetLength( 0 ) ) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf( ref  buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref  destBuf, cutVer );
			if( iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if( ( cutVer == 0 ) || ( cutVer > CURRVERSION ) ) {
				cutVer = CURRVERSION;
			}

			if( cutVer < BASEVERSION ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The result code goes first on the wire, so unpack must read it before the cookie.
			iRet = destBuf.writeInt32( iResult );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = this.stCookie.pack( ref  destBuf, cutVer );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = destBuf.writeUInt8( bMsgIDCnt );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			// A count above 4 returns the surpass-count error before any ID is written.
			if( bMsgIDCnt > 4) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// After an unpack that decoded one ID, MsgIDList has length 1, so raising bMsgIDCnt to
			// 2 and then packing fails here.
			if ( MsgIDList.Length < bMsgIDCnt ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for( int i0=0; i0<(int)(bMsgIDCnt); ++i0 )
			{
				iRet = destBuf.writeUInt64( MsgIDList[ i0 ] );
				if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
					return iRet;
				}
			}

			return iRet;
		}


		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( buffer == null ) || ( buffer.GetLength( 0 ) == 0 ) || ( size > buffer.GetLength( 0 ) ) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf( ref  buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack( ref  srcBuf, cutVer );
			// Set on success and on failure alike.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			if( ( cutVer == 0 ) || ( cutVer > CURRVERSION ) ) {
				cutVer = CURRVERSION;
			}

			if( cutVer < BASEVERSION ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readInt32( ref  iResult );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = this.stCookie.unpack( ref  srcBuf, cutVer );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = srcBuf.readUInt8( ref  bMsgIDCnt );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			if( bMsgIDCnt > 4) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// A count of 0 leaves an empty array, and the loop below reads nothing.
			MsgIDList = new ulong[(int)(bMsgIDCnt)];

			for( int i0=0; i0<(int)(bMsgIDCnt); ++i0 )
			{
				// Each ID is read directly into its array slot by reference.
				iRet = srcBuf.readUInt64( ref  MsgIDList[ i0 ] );
				if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
					return iRet;
				}
			}

			return iRet;
		}

	}
}
