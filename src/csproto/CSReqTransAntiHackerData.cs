/*
 * Carries an opaque block of up to 32768 signed bytes, framed as an unsigned 32-bit length
 * followed by the bytes one by one. The byte-array overloads check the caller's array and delegate
 * to the buffer overloads, which keep the wire order. Unpacking reallocates szData to exactly
 * dwDataLen entries, so a later pack from the same object can send at most that many bytes.
 */
using tsf4g_tdr_csharp;

namespace csproto {
    public class CSReqTransAntiHackerData : IPackable, IUnpackable, tsf4g_csharp_interface  {
        public CSReqTransAntiHackerData() {
            // The full 32768-byte capacity lets pack send any permitted length.
            szData  = new sbyte[32768] ;
        }
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// Number of meaningful bytes in szData. It must not exceed 32768 or szData.Length.
        /// </summary>
        public uint dwDataLen ;
        public sbyte[] szData ;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// The output buffer and used size are written back only when packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer = 0xFFFFFFFF ) {
            if ( (null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0) ) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return ret;
        }

        public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer = 0xFFFFFFFF ) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The length goes first; for dwDataLen 10 the message is 4 + 10 = 14 bytes.
            ret = destBuf.writeUInt32( dwDataLen );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            if (32768 < dwDataLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }


            // Catches a szData shorter than the declared length, as left by an earlier unpack of a
            // smaller block.
            if (szData.Length < dwDataLen)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            // Bytes are written one call at a time, and each call's result is checked.
            for (int _i0 = 0; _i0 < dwDataLen; ++ _i0)
            {
                ret = destBuf.writeInt8(szData[_i0]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
                {
                    return ret;
                }
            }




            return ret;
        }

        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer = 0xFFFFFFFF ) {
            if ( (null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0) ) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
            // Reports the bytes consumed whether or not unpacking succeeded.
            usedSize = srcBuf.getUsedSize();

            return ret;
        }

        public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer = 0xFFFFFFFF ) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            ret = srcBuf.readUInt32(ref dwDataLen);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            // Caps the allocation below at 32768, whatever length the stream declares.
            if (32768 < dwDataLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Previous contents are dropped. If the stream ends early, the error is returned and
            // the unread tail stays 0.
            szData = new sbyte[dwDataLen];

            for (int _i0 = 0; _i0 < dwDataLen; ++ _i0)
            {
                ret = srcBuf.readInt8(ref szData[_i0]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
                {
                    return ret;
                }
            }




            return ret;
        }

    } // public class CSReqTransAntiHackerData
} // namespace csproto
