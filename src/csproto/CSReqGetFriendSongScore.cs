/*
 * Carries two signed 32-bit values, iGameType then iSongResID, to and from a TDR buffer. The
 * byte[] overloads check the array and size, build a TdrWriteBuf or TdrReadBuf and delegate to the
 * buffer overloads. Those clamp the version and move the two fields in that order, returning the
 * first error. CSResGetFriendSongScore holds the same two values in the opposite order, iSongResID
 * before iGameType, so the two layouts do not line up field for field.
 */
using System;

namespace csproto
{
    public class CSReqGetFriendSongScore : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface {
        public Int32 iGameType;
        public Int32 iSongResID;
        /// <summary>
        /// With both set to 1, the clamp below maps 0, 1 and any larger cutVer to 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
        }
        /// <summary>
        /// Validation happens before the write buffer exists. A size of 10 on an 8-byte array
        /// returns TDR_ERR_INVALID_BUFFER_PARAMETER with nothing written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType result = this.pack(ref destBuf, cutVer);
            // Only a successful pack copies the buffer and the byte count back to the caller.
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

            // iGameType goes first, and unpack must read it first too, or the two values swap.
            _error = destBuf.writeInt32(iGameType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = destBuf.writeInt32(iSongResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            return _error;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType result = this.unpack(ref srcBuf, cutVer);
            // usedSize is taken from srcBuf even when unpack returned an error.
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

            // If reading iSongResID fails, iGameType already holds the newly read value.
            _error = srcBuf.readInt32(ref iGameType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readInt32(ref iSongResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            return _error;
        }
    }
}
