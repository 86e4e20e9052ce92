/*
 * Serializes a response holding up to 100 player platform records, as a signed 32-bit count
 * followed by each CSPlayerPlatformInfo in turn. The outer pack and unpack pass their cutVer down
 * to every record, so the version decides whether each record carries its VIP level. The
 * byte-array overloads validate the caller's array and delegate to the buffer overloads. Unpack
 * rebuilds astPlayerInfo with exactly iPlayerNum fresh records.
 */
using tsf4g_tdr_csharp;

namespace csproto {
    public class CSResGetPlatfromInfo : IPackable, IUnpackable, tsf4g_csharp_interface  {
        public CSResGetPlatfromInfo() {
            // Pre-creates all 100 records so callers can fill entries by index before packing.
            astPlayerInfo  = new CSPlayerPlatformInfo[100] ;
            for (int _i0 = 0; _i0 < 100; ++ _i0)
            {
                astPlayerInfo[_i0] = new CSPlayerPlatformInfo();
            }
        }
        /// <summary>
        /// CURRVERSION matches the record type's, so the clamped cutVer forwarded to each record
        /// keeps or drops the VIP level the same way for every record.
        /// </summary>
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 4 ;
        /// <summary>
        /// Number of leading entries of astPlayerInfo to send, from 0 to 100.
        /// </summary>
        public int iPlayerNum ;
        public CSPlayerPlatformInfo[] astPlayerInfo ;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Buffer and usedSize are assigned only when packing succeeds.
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
            // A cutVer of 0 or above 4 becomes 4; values 1 to 3 are kept and passed on to each
            // record.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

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


            // Fails when the array is shorter than the count, as it is after an unpack that
            // received fewer records.
            if (astPlayerInfo.Length < iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }


            for (int _i0 = 0; _i0 < iPlayerNum; ++ _i0)
            {
                // Each record appends its own fields to the same buffer, and the first failing
                // record stops packing.
                ret = astPlayerInfo[_i0].pack(ref destBuf, cutVer);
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

            // usedSize is set even when a record fails to unpack.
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

            ret = srcBuf.readInt32( ref iPlayerNum ) ;
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            if (0 > iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }

            // Together with the check above, this bounds the array created below to 100 records.
            if (100 < iPlayerNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Fresh records are created first because each record's unpack reads into its own
            // preallocated string arrays.
            astPlayerInfo = new CSPlayerPlatformInfo[iPlayerNum];
            for (int _i0 = 0; _i0 < iPlayerNum; ++ _i0)
            {
                astPlayerInfo[_i0] = new CSPlayerPlatformInfo();
            }

            for (int _i0 = 0; _i0 < iPlayerNum; ++ _i0)
            {
                // Records are read in sequence from the shared buffer with the cutVer given here.
                // A cutVer that differs from the packing side shifts every later field.
                ret = astPlayerInfo[_i0].unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
                {
                    return ret;
                }
            }




            return ret;
        }

    } // public class CSResGetPlatfromInfo
} // namespace csproto
