/*
 * Packs and unpacks a set of small request, response and notify messages for room passwords, room
 * game info, room search and position locking, each as a class whose public fields map directly to
 * bytes in a TDR buffer. Every class has a byte-array pack/unpack pair that checks the array,
 * wraps it in a TdrWriteBuf or TdrReadBuf and hands it to the buffer-based overload. That overload
 * clamps cutVer to the class version and then writes or reads the fields in declaration order.
 * Nested structures are packed by calling their own buffer overload on the same buffer, so their
 * bytes follow the parent's earlier fields with nothing in between. Only the password request adds
 * a 4-byte length prefix and a zero-terminated string; the other classes write fixed-size
 * integers. Each step returns the first non-success TdrError.ErrorType it meets, so a failed call
 * can leave a buffer partly written or partly read.
 */
using tsf4g_tdr_csharp;
namespace csproto
{
    /// <summary>
    /// Request carrying a room password as a zero-terminated byte string, sent as a 4-byte length
    /// followed by the string bytes and one terminating zero.
    /// </summary>
    public class CSReqNewChgRoomPW : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// Both versions are 1, so the cutVer clamping in pack and unpack always lands on 1 for
        /// this class.
        /// </summary>
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Holds at most 8 content bytes plus the terminator; unpack may swap in a new array sized
        /// to the received length.
        /// </summary>
        public byte[] szPasswd;
        /// <summary>
        /// Capacity including the terminator, used by pack as the exclusive upper bound on string
        /// length and by unpack as the largest accepted length prefix.
        /// </summary>
        public readonly static uint LENGTH_szPasswd = 9;
        /// <summary>
        /// Allocating the array here means pack never sees a null szPasswd on a fresh instance.
        /// </summary>
        public CSReqNewChgRoomPW()
        {
            // A new array is all zeros, so a fresh instance holds the empty string and packs to 5
            // bytes: a length of 1, then a single zero byte.
            szPasswd = new byte[9];
        }
        /// <summary>
        /// Returns success without touching any field, so it does not clear a password left over
        /// from an earlier unpack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array entry point; on success the caller gets the number of bytes written in
        /// usedSize, and on failure usedSize is left unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            // Rejects a null or empty array, and a size larger than the array, before any buffer
            // object is created.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                // Only on success are buffer and usedSize reassigned from the write buffer; a
                // failed pack leaves both references as the caller passed them.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// Writes a 4-byte placeholder, then the string bytes and a zero, then goes back and fills
        /// the placeholder with the number of bytes written after it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above CURRVERSION such as 5, is replaced by CURRVERSION, so
            // callers can pass 0 to mean the current layout.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            // A cutVer below BASEVERSION is refused before anything is written to the buffer.
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Position of the length placeholder, kept so the real length can be patched in once
            // the string has been written.
            int _origPos = destBuf.getUsedSize();
            ret = destBuf.reserve(4);  // 预留存储结构长度的空间
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // Measured after the reservation, so the stored length counts only the payload and not
            // the 4 prefix bytes themselves.
            int _begPos = destBuf.getUsedSize();
            {
                // Content length up to the first zero; for "abc" this is 3, and 3 is below 9, so
                // the check passes.
                int _byteLen = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPasswd);
                // A content length of 9 or more would leave no room for the terminator within
                // LENGTH_szPasswd, so 8 is the longest password that packs.
                if (_byteLen >= (int)LENGTH_szPasswd) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                // Only the content bytes are written here; the terminator is written separately
                // below so the wire form always ends in exactly one zero.
                ret = destBuf.writeCString(szPasswd, _byteLen);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
                ret = destBuf.writeUInt8((byte)0);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            // For "abc": 3 content bytes plus 1 terminator gives 4, which is written into the
            // placeholder at _origPos, for 8 bytes in total on the wire.
            int _pkgLen = destBuf.getUsedSize() - _begPos;
            // Writes at the saved position instead of appending, so the used size stays at the end
            // of the string.
            ret = destBuf.writeUInt32((uint)_pkgLen, _origPos);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array entry point for reading; the array is checked the same way as in pack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            // usedSize is set even when unpack fails, showing how far reading got before the
            // error.
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads the 4-byte length, then exactly that many string bytes, and checks that the first
        /// zero among them is the last byte.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Same clamping as pack: 0 or any value above CURRVERSION becomes CURRVERSION.
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            uint _pkgLen = 0;
            // The prefix is the payload length written by pack, which includes the terminator.
            ret = srcBuf.readUInt32(ref _pkgLen);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // A prefix that claims more bytes than remain in the read buffer is rejected before
            // any string bytes are read.
            if (_pkgLen > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            {
                // Grows the array only when the received length exceeds it; a length above 9 is
                // refused, so szPasswd never grows beyond LENGTH_szPasswd.
                if (_pkgLen > szPasswd.GetLength(0)) {
                    if(_pkgLen > LENGTH_szPasswd) { 
                        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    } else {
                        // Reached only when the existing array has been replaced by one shorter
                        // than the received length; the new array is sized to that length exactly.
                        szPasswd = new byte[_pkgLen];
                    }
                }
                // A length of 0 is refused because even an empty password carries its terminating
                // zero, giving a minimum of 1.
                if (1 > _pkgLen) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                // Reads exactly _pkgLen bytes from the current read position into szPasswd.
                ret = srcBuf.readCString(ref szPasswd, (int)_pkgLen);
                if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
                // The byte at _pkgLen-1 must be the terminator; for a length of 4, szPasswd[3]
                // must be 0.
                if (0 != szPasswd[_pkgLen-1]) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                // Because the last byte read is zero, the count stops inside the received bytes;
                // "abc" plus zero gives 3 + 1 = 4, matching a prefix of 4.
                int _len = (int)tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPasswd)+1;
                // An embedded zero gives a mismatch: "a", zero, "c", zero gives 1 + 1 = 2 against
                // a prefix of 4, so the message is refused.
                if (_pkgLen != _len) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            return ret;
        }
    }
}
namespace csproto
{
    /// <summary>
    /// Response holding one int, iResult, packed as 4 bytes with no length prefix.
    /// </summary>
    public class CSResNewChgRoomPW : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Written and read as a signed 32-bit value; no range is enforced on either side.
        /// </summary>
        public int iResult;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Same wrapper as the request: validates the array, packs through a TdrWriteBuf, and
        /// reports buffer and usedSize only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// Clamps cutVer and writes iResult, so a successful pack always adds exactly 4 bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeInt32(iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// On return usedSize reflects what the read buffer consumed, whether or not the read
        /// succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads the 4 bytes back into iResult; a buffer with fewer than 4 bytes left makes
        /// readInt32 return an error that is passed straight back.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt32(ref iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
}
namespace csproto
{
    /// <summary>
    /// Response with the same layout as CSResNewChgRoomPW: one signed 32-bit iResult and nothing
    /// else.
    /// </summary>
    public class CSResSetRoomGameInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        public int iResult;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array pack; a size of 0 is rejected because the array check also refuses an empty
        /// array, even though this message needs only 4 bytes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// Clamps cutVer to 1, then appends iResult to whatever the buffer already holds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeInt32(iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array unpack; usedSize is updated even after a failed read.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Overwrites iResult in place, so on failure the field may still hold its previous value.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt32(ref iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
    /// <summary>
    /// Notify message that wraps a single CSRoomGameInfo and adds no bytes of its own.
    /// </summary>
    public class CSNotifyRoomGameInfo : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Its packed form is whatever CSRoomGameInfo writes, so the wire size of this message is
        /// set entirely by that class.
        /// </summary>
        public CSRoomGameInfo stRoomGameInfo;
        public CSNotifyRoomGameInfo()
        {
            // Created here so pack and unpack can call into it without a null check.
            stRoomGameInfo = new CSRoomGameInfo();
        }
        /// <summary>
        /// Does not reach into stRoomGameInfo; the nested object keeps whatever state it already
        /// has.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array pack; on success buffer and usedSize come from the write buffer, otherwise
        /// both are left alone.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// Passes the already clamped cutVer to the nested pack, so both levels agree on the layout
        /// version.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The nested object writes into the same destBuf, continuing at the current used size.
            ret = this.stRoomGameInfo.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array unpack through a TdrReadBuf, reporting the bytes consumed in usedSize.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads straight into the existing stRoomGameInfo instance rather than creating a new one.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Any error from the nested unpack is returned unchanged, with the nested object
            // possibly only partly filled in.
            ret = this.stRoomGameInfo.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
    /// <summary>
    /// Request holding one unsigned 32-bit room number, packed as 4 bytes.
    /// </summary>
    public class CSReqNewSearchRoom : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Unsigned, so values above int.MaxValue pass through unchanged.
        /// </summary>
        public uint dwRoomNum;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array pack following the same validate, wrap, delegate and report steps as the
        /// other classes.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// After clamping cutVer, writes dwRoomNum as 4 bytes and returns the write result.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeUInt32(dwRoomNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array unpack; usedSize is set whether or not the read succeeded.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads 4 bytes into dwRoomNum, returning any read error unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readUInt32(ref dwRoomNum);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
    /// <summary>
    /// Response made of a 4-byte signed iResult followed directly by a CSNewRoomBrifData structure.
    /// </summary>
    public class CSResNewSearchRoom : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        public int iResult;
        /// <summary>
        /// Packed right after iResult with no separator or length, so a reader must know its layout
        /// in order to find the end.
        /// </summary>
        public CSNewRoomBrifData stRoomData;
        public CSResNewSearchRoom()
        {
            // Allocated here so the nested pack and unpack calls always have an object to work on.
            stRoomData = new CSNewRoomBrifData();
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array pack, reporting the combined size of iResult and the nested structure in
        /// usedSize on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// Writes iResult first, then the nested structure; unpack reads in the same order, and
        /// swapping either side would misread every byte.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The nested structure is still packed whatever value iResult holds; pack does not
            // look at it.
            ret = destBuf.writeInt32(iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // A failure here returns after iResult's 4 bytes have already been written to destBuf.
            ret = this.stRoomData.pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array unpack; usedSize covers iResult plus as much of the nested structure as was
        /// read.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads iResult, then fills stRoomData in place from the bytes that follow it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt32(ref iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // The same clamped cutVer goes to the nested unpack, matching what pack passed on.
            ret = this.stRoomData.unpack(ref srcBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
}
namespace csproto
{
    /// <summary>
    /// Request made of two single bytes, bPositionIdx then bClose, so it always packs to exactly 2
    /// bytes.
    /// </summary>
    public class CSReqNewLockPosition : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Any value from 0 to 255 is written as is; no range is checked here.
        /// </summary>
        public byte bPositionIdx;
        /// <summary>
        /// Stored as a full byte rather than a bool, so any value from 0 to 255 passes through
        /// unchanged.
        /// </summary>
        public byte bClose;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array pack; an array shorter than 2 bytes makes the inner pack fail, and buffer and
        /// usedSize then stay unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// After clamping cutVer, writes the two bytes in field order.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // If this first write fails, bClose is never written.
            ret = destBuf.writeUInt8(bPositionIdx);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // The second byte follows immediately, with no padding between the two fields.
            ret = destBuf.writeUInt8(bClose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array unpack; usedSize reports 0, 1 or 2 bytes read depending on where reading
        /// stopped.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads the two bytes in the same order pack wrote them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // On failure here bClose keeps its previous value.
            ret = srcBuf.readUInt8(ref bPositionIdx);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // Reached only if the first byte was read successfully.
            ret = srcBuf.readUInt8(ref bClose);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
    /// <summary>
    /// Response holding one signed 32-bit iResult, packed as 4 bytes with no prefix.
    /// </summary>
    public class CSResNewLockPosition : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        public int iResult;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
        /// <summary>
        /// Byte-array pack; buffer and usedSize are updated only when the inner pack returns
        /// success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = pack(ref destBuf, cutVer);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == _ret_) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return _ret_;
        }
        /// <summary>
        /// Clamps cutVer, then writes iResult as the whole message body.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeInt32(iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
        /// <summary>
        /// Byte-array unpack; usedSize is filled in even when the read fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))  {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType _ret_ = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return _ret_;
        }
        /// <summary>
        /// Reads 4 bytes into iResult and returns the read result unchanged.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readInt32(ref iResult);
            if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            return ret;
        }
    }
}
