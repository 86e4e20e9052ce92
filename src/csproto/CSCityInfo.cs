/*
 * Serialises one record of three fixed-width values, ullAccGid, bGender and ullScore, to and from
 * a TdrWriteBuf or TdrReadBuf. The byte[] overloads check the caller's array and size, wrap it in
 * a buffer object and delegate to the buffer overloads. Those clamp the version and then write or
 * read the fields one after another, returning the first error code they meet. The field order in
 * pack must match the order in unpack, or values land in the wrong fields. CsResFetchCityRank
 * calls the buffer overloads once per record on a shared buffer, so this layout repeats back to
 * back inside that message.
 */
using System;

namespace csproto
{
    public class CSCityInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface {
        public UInt64 ullAccGid;
        public byte bGender;
        public UInt64 ullScore;
        /// <summary>
        /// BASEVERSION and CURRVERSION are both 1, so the clamp in pack and unpack turns every
        /// cutVer into 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Does no work; the fields keep their C# zero defaults.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
        }
        /// <summary>
        /// A null or empty array, or a size larger than the array, is rejected before anything is
        /// written. The buffer and usedSize are written back only when packing succeeds, so on
        /// failure usedSize keeps its old value.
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

            // A cutVer of 0 means "current", and a newer one is lowered to it: 0 becomes 1, 1
            // stays 1, 7 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error = destBuf.writeUInt64(ullAccGid);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = destBuf.writeUInt8(bGender);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = destBuf.writeUInt64(ullScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            return _error;
        }
        /// <summary>
        /// Unlike pack, this sets usedSize from the read buffer even when unpack returns an error.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType result = this.unpack(ref srcBuf, cutVer);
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

            // Fields are read straight into this object, so an error on a later field leaves the
            // earlier ones already overwritten.
            _error = srcBuf.readUInt64(ref ullAccGid);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readUInt8(ref bGender);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readUInt64(ref ullScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            return _error;
        }
    }
}
