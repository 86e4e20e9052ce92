/*
 * Carries a response block of up to 32768 signed bytes, as an unsigned 32-bit length followed by
 * the bytes in order, with the same layout as the request type. The byte-array overloads check the
 * caller's array and hand a TdrWriteBuf or TdrReadBuf to the buffer overloads. After unpacking,
 * szData is exactly dwDataLen long, which caps what the same object can pack next.
 */
using tsf4g_tdr_csharp;

namespace csproto {
    public class CSResTransAntiHackerData : IPackable, IUnpackable, tsf4g_csharp_interface  {
        public CSResTransAntiHackerData() {
            // Allocated at full capacity so any length up to the limit can be packed.
            szData  = new sbyte[32768] ;
        }
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 1 ;
        /// <summary>
        /// Count of valid bytes in szData, at most 32768 and at most szData.Length.
        /// </summary>
        public uint dwDataLen ;
        public sbyte[] szData ;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// usedSize and buffer are assigned only when packing succeeds.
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
            // Only version 1 exists, so every cutVer ends up as 1.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The length goes out before the payload; a length of 0 produces a 4-byte message with
            // no data.
            ret = destBuf.writeUInt32( dwDataLen );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            if (32768 < dwDataLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }


            // szData can be shorter than the declared length after unpacking a smaller block, and
            // that case is rejected here.
            if (szData.Length < dwDataLen)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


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

        /// <summary>
        /// usedSize reflects the bytes consumed even on error.
        /// </summary>
        public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer = 0xFFFFFFFF ) {
            if ( (null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0) ) )
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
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
            // The limit is checked before allocating, so a large stated length cannot create an
            // array above 32768 entries.
            if (32768 < dwDataLen)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A length of 0 yields an empty array. If reading stops early, the remaining entries
            // are left 0.
            szData = new sbyte[dwDataLen];

            for (int _i0 = 0; _i0 < dwDataLen; ++ _i0)
            {
                // Each byte read is checked, so a short buffer stops the loop and returns its
                // error.
                ret = srcBuf.readInt8(ref szData[_i0]);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
                {
                    return ret;
                }
            }




            return ret;
        }

    } // public class CSResTransAntiHackerData
} // namespace csproto
