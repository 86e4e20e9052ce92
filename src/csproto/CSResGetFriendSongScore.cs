/*
 * Packs and unpacks a reply made of dwResult, iSongResID, iGameType and a UInt16 count wCount,
 * followed by exactly wCount CSFriendSongScore entries. Each entry is written or read by that
 * type's own buffer overload on the same buffer. The count is written ahead of the entries and
 * decides how many of them pack writes and unpack reads. The constructor preallocates 200 entries
 * for building a reply, while unpack replaces the array with one sized to the count it read.
 */
using System;

namespace csproto
{
    public class CSResGetFriendSongScore : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface {
        public UInt32 dwResult;
        public Int32 iSongResID;
        public Int32 iGameType;
        public UInt16 wCount;
        /// <summary>
        /// Holds up to 200 entries, but only the first wCount are packed; after unpack its length
        /// equals wCount.
        /// </summary>
        public CSFriendSongScore[] astFriendSongScore;
        /// <summary>
        /// Fills all 200 slots with empty entries, so pack never meets a null element at any count
        /// up to 200.
        /// </summary>
        public CSResGetFriendSongScore () {
            astFriendSongScore = new CSFriendSongScore[200];
            for (int i0=0; i0<200; ++i0) {
                astFriendSongScore[i0] = new CSFriendSongScore();
            }
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Does nothing; the array setup lives in the constructor.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType _error = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return _error;
        }
        /// <summary>
        /// Rejects null, empty or too-short arrays; buffer and usedSize change only on success.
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

            _error = destBuf.writeUInt32(dwResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = destBuf.writeInt32(iSongResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = destBuf.writeInt32(iGameType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            // The count is written before it is checked, so a rejected count has already gone into
            // destBuf when the error returns.
            _error = destBuf.writeUInt16(wCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            // wCount is unsigned, so only the upper bound needs checking: 200 passes, 201 returns
            // TDR_ERR_REFER_SURPASS_COUNT.
            if (200 < wCount) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Suppose an earlier unpack read 5 entries, leaving an array of length 5. Setting
            // wCount to 6 and packing again then returns TDR_ERR_VAR_ARRAY_CONFLICT, unless the
            // array is replaced first.
            if (astFriendSongScore.Length < wCount) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // The entries share destBuf and cutVer, so they follow the header back to back in
            // array order.
            for (int i0=0; i0<wCount; ++i0) {
                _error = astFriendSongScore[i0].pack(ref destBuf, cutVer);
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
            // usedSize is set from srcBuf even when unpack fails part way.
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

            _error = srcBuf.readUInt32(ref dwResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readInt32(ref iSongResID);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readInt32(ref iGameType);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            _error = srcBuf.readUInt16(ref wCount);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                return _error;
            }

            // Checked before allocating, so a count of 201 or more never creates an array.
            if (200 < wCount) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A fresh array replaces the existing one and drops any entries the caller had set; a
            // count of 0 leaves an empty array.
            astFriendSongScore = new CSFriendSongScore[wCount];
            for (int i0=0; i0<wCount; ++i0) {
                astFriendSongScore[i0] = new CSFriendSongScore();
            }
            // Allocation and reading are separate loops. If entry 3 fails, the array still holds
            // wCount entries, and the ones after it keep their defaults.
            for (int i0=0; i0<wCount; ++i0) {
                _error = astFriendSongScore[i0].unpack(ref srcBuf, cutVer);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != _error) {
                    return _error;
                }
            }

            return _error;
        }
    }
}
