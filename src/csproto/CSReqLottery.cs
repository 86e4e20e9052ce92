/*
 * Encodes and decodes a lottery request that carries a single 32-bit resource ID in the TDR binary
 * format. The byte-array overloads check the raw buffer and delegate to the buffer overloads,
 * which write or read the one field. Only layout version 1 exists, so every cutVer passed in
 * resolves to 1.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
	public class CSReqLottery : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
	{
		// 抽奖ResID
		public int iLotteryResID = new int();
		/// <summary>
		/// Leaves iLotteryResID at 0 until the caller sets it.
		/// </summary>
		public CSReqLottery()
		{
		}

		// Meta info
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}

		/// <summary>
		/// Rejects a null or empty array, or a size past the end of the array, before writing
		/// anything.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if( ( buffer == null ) || ( buffer.GetLength( 0 ) == 0 ) || ( size > buffer.GetLength( 0 ) ) ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf( ref  buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref  destBuf, cutVer );
			// The array reference and usedSize are copied back only when the write succeeded.
			if( iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			// cutVer 0 or any value above 1 becomes 1. Since BASEVERSION is also 1, the check
			// below never rejects.
			if( ( cutVer == 0 ) || ( cutVer > CURRVERSION ) ) {
				cutVer = CURRVERSION;
			}

			if( cutVer < BASEVERSION ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeInt32( iLotteryResID );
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
			// usedSize is updated even if the read failed.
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

			iRet = srcBuf.readInt32( ref  iLotteryResID );
			if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
				return iRet;
			}

			return iRet;
		}

	}

}
