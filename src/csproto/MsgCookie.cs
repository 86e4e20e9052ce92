/*
 * Encodes and decodes a message cookie made of a one-byte extra type, a variable ExtraCookie part,
 * and a one-byte message type. The extra-type byte is written and read first, because it is passed
 * to ExtraCookie's pack and unpack as the selector for which content to process. The order (extra
 * type, extra cookie, message type) must be the same in both directions. CSPushMsg and
 * CSPushMsgAck embed this cookie and call its buffer overloads.
 */
using UnityEngine;
using System.Net.Sockets;
namespace csproto
{
    public class MsgCookie : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable,tsf4g_csharp_interface
    {
        // 额外cookie类型
        public byte bExtraType = new byte();
        /// <summary>
        /// Its content on the wire is chosen by bExtraType, so the two must be set together before
        /// packing.
        /// </summary>
        public ExtraCookie stExCookie = new ExtraCookie();
        // 请求包类型
        public byte bMsgType = new byte();



        public MsgCookie()
        {
        }
        // Meta info
        public static readonly uint BASEVERSION = 5;
        /// <summary>
        /// A cutVer from 1 to 4 is rejected; 0 or any value above 5 becomes 5.
        /// </summary>
        public static readonly uint CURRVERSION = 5;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            
            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null array, an empty one, or a size beyond the end of the array returns the
            // invalid-buffer error with nothing written.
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

            iRet = destBuf.writeUInt8( bExtraType );
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            // The byte is widened to uint before being passed as the selector; for example,
            // bExtraType 2 is passed as 2.
            uint tmpVal = 0;
            tmpVal = bExtraType;
            iRet = stExCookie.pack(tmpVal, ref destBuf, cutVer);
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            // The message type follows the extra cookie, so where it lands depends on how many
            // bytes ExtraCookie wrote.
            iRet = destBuf.writeUInt8( bMsgType );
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
            // usedSize is set regardless of the result.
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

            iRet = srcBuf.readUInt8( ref  bExtraType );
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            uint tmpVal = 0;
            // The selector comes from the byte just decoded, so the extra cookie is read according
            // to this packet's type, not the previous value.
            tmpVal = bExtraType;
            iRet = stExCookie.unpack(tmpVal, ref srcBuf, cutVer);
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }

            // Read last; if the extra cookie fails to decode, bMsgType keeps its old value.
            iRet = srcBuf.readUInt8( ref  bMsgType );
            if( iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR ) {
                return iRet;
            }

            return iRet;
        }
    }


}
