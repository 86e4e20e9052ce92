/*
 * Serializes a request that lists up to 100 player GIDs, as a signed 32-bit count followed by that
 * many 64-bit GIDs. The byte-array overloads validate the caller's array and delegate to the
 * TdrWriteBuf and TdrReadBuf overloads, which keep the field order. Unpacking replaces PlayerGID
 * with an array of exactly iPlayerNum entries, so its length afterwards tracks the received count.
 */
using tsf4g_tdr_csharp;

namespace csproto {
    public class CSReqGetPlatfromInfo : IPackable, IUnpackable, tsf4g_csharp_interface  {
        public CSReqGetPlatfromInfo() {
            // Full capacity lets pack send any count up to 100 without reallocating.
            PlayerGID  = new ulong[100] ;
        }
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// Count of meaningful entries in PlayerGID. When packing it must be 0 to 100 and no larger
        /// than PlayerGID.Length.
        /// </summary>
        public int iPlayerNum ;
        public ulong[] PlayerGID ;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// The buffer and used size are written back only on success.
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
            // A cutVer of 0 or anything above 1 becomes 1, the only version this message has.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count precedes the GIDs so the reader knows how many 8-byte values follow; 3
            // players take 4 + 3*8 = 28 bytes.
            ret = destBuf.writeInt32( iPlayerNum );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            if (0 > iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            if (100 < iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }


            // Fails when PlayerGID is shorter than the count, as it is after an unpack that
            // received fewer players.
            if (PlayerGID.Length < iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            for (int _i0 = 0; _i0 < iPlayerNum; ++ _i0)
            {
                ret = destBuf.writeUInt64(PlayerGID[_i0]);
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
            // usedSize is reported whether or not unpacking succeeded.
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

            ret = srcBuf.readInt32( ref iPlayerNum ) ;
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            if (0 > iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            // Together with the check above, this bounds the array allocated below to at most 100
            // entries, whatever the stream claims.
            if (100 < iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the array and discards earlier contents. If a GID read fails, the remaining
            // entries stay 0.
            PlayerGID = new ulong[iPlayerNum];

            for (int _i0 = 0; _i0 < iPlayerNum; ++ _i0)
            {
                ret = srcBuf.readUInt64(ref PlayerGID[_i0]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
                {
                    return ret;
                }
            }




            return ret;
        }

    } // public class CSReqGetPlatfromInfo
} // namespace csproto
