/*
 * Serialises a signed count iNumber followed by that many CSNeighborInfo entries, each packed or
 * unpacked by its own buffer overload into the same TDR buffer. The checks match
 * CsResFetchCityRank: the count must lie in 0..100, and pack needs the array to be at least that
 * long. Unpack reallocates the array to the exact count before reading entries. The byte[]
 * overloads only validate and wrap the caller's array.
 */
namespace csproto
{
    public class CsResFetchNeighbor : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface {
        public int iNumber;
        /// <summary>
        /// The first iNumber elements are the live ones. The array may be longer after
        /// construction, or exactly iNumber long after unpack.
        /// </summary>
        public CSNeighborInfo[] astNeighborInfo;
        /// <summary>
        /// Preallocates 100 entries, the upper bound that the pack and unpack checks allow.
        /// </summary>
        public CsResFetchNeighbor () {
            astNeighborInfo = new CSNeighborInfo[100];
            for (int i0=0; i0<100; ++i0) {
                astNeighborInfo[i0] = new CSNeighborInfo();
            }
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
        }
        /// <summary>
        /// Fails fast on a null, empty or too-small array; usedSize and buffer change only if pack
        /// succeeds.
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

            // The same clamp as every type here: 0, or any value above 1, becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error = destBuf.writeInt32(iNumber);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }
            // These checks run after the count is written. A count of 0 is valid and packs no
            // entries, while -1 and 101 return errors.
            if (0 > iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (100 < iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Needed when the array came from an earlier unpack and is shorter than the new
            // iNumber.
            if (astNeighborInfo.Length < iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i0=0; i0<iNumber; ++i0) {
                _error = astNeighborInfo[i0].pack(ref destBuf, cutVer);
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
            // usedSize is set from srcBuf regardless of the result.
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
            // A negative or oversized count is rejected before new CSNeighborInfo[iNumber], which
            // would throw for a negative size.
            if (0 > iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (100 < iNumber) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces any previous array, so entries set before unpack are lost.
            astNeighborInfo = new CSNeighborInfo[iNumber];
            for (int i0=0; i0<iNumber; ++i0) {
                astNeighborInfo[i0] = new CSNeighborInfo();
            }
            // A failed entry returns at once; the entries after it stay default-constructed, and
            // iNumber keeps the value read.
            for (int i0=0; i0<iNumber; ++i0) {
                _error = astNeighborInfo[i0].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                    return _error;
                }
            }

            return _error;
        }
    }
}
