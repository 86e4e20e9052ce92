/*
 * Encodes and decodes a batch of up to four messages preceded by a cookie. pack writes the cookie,
 * a one-byte count, and then that many Msg entries. unpack reads them back in the same order and
 * rebuilds the message array to exactly the decoded count. The count byte bounds both loops, so
 * astMsgList must hold at least bMsgCnt entries before packing. The cookie and each Msg receive
 * the cutVer as already normalized here.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
	public class CSPushMsg : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		/// <summary>
		/// Carries the cookie that is packed ahead of the count; the constructor replaces this
		/// instance with a new one.
		/// </summary>
		public MsgCookie stCookie = new MsgCookie();
		public byte bMsgCnt = new byte();
		public Msg[] astMsgList = null;
		/// <summary>
		/// Preallocates four empty Msg objects, so a caller can fill entries and set bMsgCnt
		/// without allocating first.
		/// </summary>
		public CSPushMsg()
		{
			this.stCookie = new MsgCookie();
			this.astMsgList = new Msg[4];
			for (int _idx = 0; _idx < 4; ++_idx)
			{
				this.astMsgList[_idx] = new Msg();
			}
		}

		// Meta info
		public static readonly uint BASEVERSION = 5;
		/// <summary>
		/// Both versions are 5, so a cutVer from 1 to 4 is rejected as too small, while 0 or any
		/// value above 5 is treated as 5.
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

			iRet = this.stCookie.pack( ref  destBuf, cutVer );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = destBuf.writeUInt8( bMsgCnt );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			// The limit of four equals the number of entries the constructor preallocates.
			if( bMsgCnt > 4) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Catches an array shorter than the count. For example, unpacking a two-message batch
			// leaves the array at length 2; setting bMsgCnt to 3 and then packing stops here.
			if ( astMsgList.Length < bMsgCnt ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for( int i0=0; i0<(int)(bMsgCnt); ++i0 )
			{
				iRet = this.astMsgList[i0].pack( ref  destBuf, cutVer );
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

			iRet = this.stCookie.unpack( ref  srcBuf, cutVer );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = srcBuf.readUInt8( ref  bMsgCnt );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			// For example, a count byte of 5 stops decoding here, after the cookie and the count
			// have already been stored in the fields.
			if( bMsgCnt > 4) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Replaces the array, so references to the old Msg objects do not see the decoded
			// data. A count of 0 gives an empty array.
			astMsgList = new Msg[(int)(bMsgCnt)];
			for (int _idx = 0; _idx < bMsgCnt; ++_idx)
			{
				astMsgList[_idx] = new Msg();
			}

			for( int i0=0; i0<(int)(bMsgCnt); ++i0 )
			{
				// Every Msg reads from the same advancing buffer position, so entries must be
				// decoded in index order.
				iRet = this.astMsgList[i0].unpack( ref  srcBuf, cutVer );
				if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
					return iRet;
				}
			}

			return iRet;
		}

	}
}
