/*
 * Packs and unpacks a signed count iNumber followed by that many CSCityInfo records, each handled
 * by CSCityInfo's buffer overloads on the same buffer. The count is range-checked to 0..100 in
 * both directions. Pack additionally requires the array to hold at least iNumber entries. The
 * constructor preallocates 100 records for building a reply, while unpack replaces the array with
 * one exactly iNumber long.
 */
namespace csproto
{
    public class CsResFetchCityRank : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface {
        public int iNumber;
        /// <summary>
        /// Only the first iNumber entries are packed; after unpack the length equals iNumber.
        /// </summary>
        public CSCityInfo[] astCityInfo;
        /// <summary>
        /// Fills all 100 slots, so pack meets no null entries at any count up to 100.
        /// </summary>
        public CsResFetchCityRank () {
            astCityInfo = new CSCityInfo[100];
            for (int i0=0; i0<100; ++i0) {
                astCityInfo[i0] = new CSCityInfo();
            }
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
        }
        /// <summary>
        /// buffer and usedSize are written back only on success; a null, empty or undersized array
        /// returns TDR_ERR_INVALID_BUFFER_PARAMETER.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType result = this.pack(ref destBuf, cutVer);
            if (result == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return result;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The count goes out before its range is checked, so a bad count is already in destBuf
            // when the error returns.
            _error = destBuf.writeInt32(iNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }
            // iNumber is signed, so negatives need their own check: -1 gives
            // TDR_ERR_MINUS_REFER_VALUE and 101 gives TDR_ERR_REFER_SURPASS_COUNT.
            if (0 > iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (100 < iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Covers an array that unpack shrank. After reading 3 records the length is 3, so an
            // iNumber of 4 fails here rather than indexing past the end.
            if (astCityInfo.Length < iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i0=0; i0<iNumber; ++i0) {
                _error = astCityInfo[i0].pack(ref destBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                    return _error;
                }
            }

            return _error;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType result = this.unpack(ref srcBuf, cutVer);
            // usedSize comes from srcBuf even if a record failed to read.
            usedSize = srcBuf.getUsedSize();
            return result;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error = srcBuf.readInt32(ref iNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }
            // Both bounds are checked before allocating, so a negative or oversized count read
            // from the buffer never sizes the array.
            if (0 > iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (100 < iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The old array, including any records the caller filled, is discarded; an iNumber of
            // 0 yields an empty array.
            astCityInfo = new CSCityInfo[iNumber];
            for (int i0=0; i0<iNumber; ++i0) {
                astCityInfo[i0] = new CSCityInfo();
            }
            // Records are read in order from the same srcBuf. A failure leaves the array at full
            // length, with the records not yet read at their defaults.
            for (int i0=0; i0<iNumber; ++i0) {
                _error = astCityInfo[i0].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                    return _error;
                }
            }

            return _error;
        }
    }
}
