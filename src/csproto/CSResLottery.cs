/*
 * Encodes and decodes a lottery result: a result code, up to ten 32-bit award values, and an
 * embedded CSDailyLottery record. pack writes the result, a one-byte award count, and that many
 * awards, then hands the same buffer to the daily-lottery record. unpack reads in the same order
 * and rebuilds AwardList at the decoded length. The nested record is read from wherever the awards
 * end, so a wrong award count shifts every later field. This type and CSDailyLottery both use
 * version 1, and the normalized cutVer is passed down.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
	public class CSResLottery : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		// 返回码
		public int iResult = new int();
		public byte bAwardCount = new byte();
		public int[] AwardList = null;
		public CSDailyLottery stDailyLottery = new CSDailyLottery();
		/// <summary>
		/// Sizes AwardList to the maximum of ten, so any count from 0 to 10 can be packed once the
		/// array is filled.
		/// </summary>
		public CSResLottery()
		{
			this.AwardList = new int[10];
			this.stDailyLottery = new CSDailyLottery();
		}

		// Meta info
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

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

			iRet = destBuf.writeInt32( iResult );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = destBuf.writeUInt8( bAwardCount );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			// For example, bAwardCount 11 fails here, while 10 passes and writes ten awards.
			if( bAwardCount > 10) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// unpack shrinks AwardList to the decoded count. After decoding 3 awards, packing with
			// bAwardCount set to 4 fails here.
			if ( AwardList.Length < bAwardCount ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for( int i0=0; i0<(int)(bAwardCount); ++i0 )
			{
				iRet = destBuf.writeInt32( AwardList[ i0 ] );
				if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
					return iRet;
				}
			}

			// The daily-lottery record follows the awards directly, with no length prefix. Its own
			// version checks see the cutVer as normalized above.
			iRet = this.stDailyLottery.pack( ref  destBuf, cutVer );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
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
			// usedSize reflects the buffer position even when unpack returned an error.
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

			iRet = srcBuf.readUInt8( ref  bAwardCount );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			if( bAwardCount > 10) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// A decoded count of 0 yields an empty array and skips the loop.
			AwardList = new int[(int)(bAwardCount)];

			for( int i0=0; i0<(int)(bAwardCount); ++i0 )
			{
				iRet = srcBuf.readInt32( ref  AwardList[ i0 ] );
				if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
					return iRet;
				}
			}

			// Runs only if every award read succeeded; an earlier failure leaves stDailyLottery
			// with its previous values.
			iRet = this.stDailyLottery.unpack( ref  srcBuf, cutVer );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			return iRet;
		}

	}

}
