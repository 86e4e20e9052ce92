/*
 * Packs and unpacks a pair of values through a TDR buffer: the unsigned 64-bit ullAccountGID, then
 * the signed 32-bit iHighScore. The byte[] overloads validate the array and wrap it, then call the
 * buffer overloads. Those clamp the version and handle the fields in order, returning the first
 * error code. CSResGetFriendSongScore calls the buffer overloads once per array entry, so this
 * layout repeats back to back inside that message.
 */
using System;

namespace csproto
{
    public class CSFriendSongScore : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface {
        public UInt64 ullAccountGID;
        public Int32 iHighScore;
        /// <summary>
        /// Both versions are 1, so any cutVer passed in ends up as 1 after the clamp.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
        }
        /// <summary>
        /// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or for a size past
        /// its end. On any error, buffer and usedSize are left as they were.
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
        /// <summary>
        /// A parent type calls this directly with a shared destBuf, so each field lands right after
        /// whatever the parent wrote before it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            _error = destBuf.writeUInt64(ullAccountGID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            // iHighScore is signed; writeInt32 here pairs with the readInt32 in unpack.
            _error = destBuf.writeInt32(iHighScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            return _error;
        }
        /// <summary>
        /// usedSize is copied from the read buffer whatever the result, including after an error.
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

            // A failure on iHighScore leaves ullAccountGID already replaced with the newly read
            // value.
            _error = srcBuf.readUInt64(ref ullAccountGID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readInt32(ref iHighScore);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            return _error;
        }
    }
}
