/*
 * Serializes a three-field lottery record to and from a binary buffer through the TDR read and
 * write buffer types. The byte-array overloads of pack and unpack wrap the array in a buffer
 * object and delegate to the buffer overloads. Those overloads write or read the fields in a fixed
 * order: resource ID, limit type, then count. Both directions must keep that order, because
 * nothing on the wire marks which field is which. CSResLottery embeds this record and calls its
 * buffer overloads directly.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
	public class CSDailyLottery : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		// 抽奖ResID
		public int iLotteryResID = new int();
		// 限定类型
		public ushort wLotteryLimitType = new ushort();
		// 本次有效抽奖次数
		public int iLotteryCount = new int();
		public CSDailyLottery()
		{
		}

		// Meta info
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Does no work and reports success; the field initializers have already set every field to
		/// zero.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}

		/// <summary>
		/// Returns an invalid-buffer error before any write when the array is null, empty or
		/// shorter than size. On success the array reference and usedSize are taken back from the
		/// write buffer; on failure both are left untouched.
		/// </summary>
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

			// A cutVer of 0 or above CURRVERSION means the current layout. With both versions at
			// 1, cutVer 0 or 7 becomes 1, so the too-small check below cannot fire here.
			if( ( cutVer == 0 ) || ( cutVer > CURRVERSION ) ) {
				cutVer = CURRVERSION;
			}

			if( cutVer < BASEVERSION ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// Each write stops at its first error, so a failed pack has written only the earlier
			// fields.
			iRet = destBuf.writeInt32( iLotteryResID );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = destBuf.writeUInt16( wLotteryLimitType );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = destBuf.writeInt32( iLotteryCount );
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
			// usedSize is set whether or not unpack succeeded.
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

			// Reads go straight into the fields. A failure partway leaves the earlier fields
			// updated and the later ones holding their old values.
			iRet = srcBuf.readInt32( ref  iLotteryResID );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = srcBuf.readUInt16( ref  wLotteryLimitType );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			iRet = srcBuf.readInt32( ref  iLotteryCount );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			return iRet;
		}

	}

}
