/*
 * Encodes and decodes a two-field notification, a lottery type and a luck value, in the TDR binary
 * format. The array overloads validate the raw buffer and hand off to the buffer overloads, which
 * fix the field order: the 16-bit type first, then the 32-bit value. pack and unpack must list the
 * fields in the same order and with the same widths, because the reader relies only on position.
 * Version 1 is the only layout, so every cutVer is folded onto it.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
    public class CSNotifySingleLuckValue : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
    {
        // 抽奖类型
        public ushort wLotteryType = new ushort();
        // 幸运值
        public int iLuckValue = new int();
        public CSNotifySingleLuckValue()
        {
        }

        // Meta info
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Leaves both fields as they are and returns success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }

        /// <summary>
        /// size is the number of usable bytes in buffer. A null array, an empty one, or a size
        /// larger than the array is rejected before anything is written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if( ( buffer == null ) || ( buffer.GetLength( 0 ) == 0 ) || ( size > buffer.GetLength( 0 ) ) ) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf( ref  buffer, size );
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack( ref  destBuf, cutVer );
            if( iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                // buffer and usedSize change only after a successful pack, so the caller's
                // previous values survive a failed one.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // For example, cutVer 0 and cutVer 3 both become 1. The BASEVERSION check below only
            // matters if BASEVERSION is raised above 1.
            if( ( cutVer == 0 ) || ( cutVer > CURRVERSION ) ) {
                cutVer = CURRVERSION;
            }

            if( cutVer < BASEVERSION ) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Writing stops at the first failing call and returns that error code unchanged.
            iRet = destBuf.writeUInt16( wLotteryType );
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            iRet = destBuf.writeInt32( iLuckValue );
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
            // Unlike pack, this overload updates usedSize whatever unpack returns.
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

            // Reads overwrite the fields directly, so if the luck value fails to read,
            // wLotteryType already holds the new type.
            iRet = srcBuf.readUInt16( ref  wLotteryType );
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            iRet = srcBuf.readInt32( ref  iLuckValue );
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            return iRet;
        }
    }

}
