/*
 * Serializes one player's platform record to and from the TDR binary format: account GID,
 * nickname, head URL and, from version 4, VIP level. The byte-array pack and unpack wrap the
 * caller's array in a TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads. Those
 * overloads write or read the fields in one fixed order that both sides must share. Each string
 * goes out as a 4-byte length, then its bytes and a zero terminator, and the length is checked
 * again on the way in. cutVer decides whether the trailing wVipLevel is present, so packer and
 * unpacker need the same cutVer.
 */
using tsf4g_tdr_csharp;

namespace csproto {
    public class CSPlayerPlatformInfo : IPackable, IUnpackable, tsf4g_csharp_interface  {
        public CSPlayerPlatformInfo() {
            // Both arrays start at full capacity. Unpack reallocates only when an incoming length
            // exceeds the current array, so with these full-size arrays it reads in place.
            szNickName  = new byte[40] ;
            szHeadUrl  = new byte[512] ;
        }
        /// <summary>
        /// These are the version bounds for cutVer. A requested cutVer is clamped to CURRVERSION,
        /// and a field tagged with a later version than the effective cutVer is left out of the
        /// stream.
        /// </summary>
        public static readonly uint BASEVERSION = 1 ;
        public static readonly uint CURRVERSION = 4 ;
        public static readonly uint VERSION_wVipLevel = 4 ;
        /// <summary>
        /// Capacities are in bytes and include the zero terminator, so a nickname holds at most 39
        /// characters and a head URL at most 511.
        /// </summary>
        public static readonly uint LENGTH_szNickName = 40 ;
        public static readonly uint LENGTH_szHeadUrl = 512 ;
        public ulong ullAccountGID ;
        public byte[] szNickName ;
        public byte[] szHeadUrl ;
        public ushort wVipLevel ;

        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, and packs into the first
        /// size bytes. Buffer and usedSize are assigned only on success; on failure usedSize is
        /// left as it was.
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
            // A cutVer of 0 or above CURRVERSION selects the newest layout. For example,
            // 0xFFFFFFFF becomes 4, while 3 stays 3.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Wire order is GID, nickname, head URL, then the optional VIP level, and unpack reads
            // them in exactly this order.
            ret = destBuf.writeUInt64(ullAccountGID);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }

            // Saves the offset of the 4-byte length prefix, reserves it, and notes where the
            // string bytes begin, so the prefix can be filled in once the string is written.
            int _OldUsedSize_0 = 0;
            int _BeginUsedSize_0 = 0;
            _OldUsedSize_0 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            _BeginUsedSize_0 = destBuf.getUsedSize();

int strlen_3= TdrTypeUtil.cstrlen( szNickName ) ;
// Rejects a nickname with 40 or more bytes before its first zero, because the terminator must also
// fit in the 40-byte capacity.
if (strlen_3 >= LENGTH_szNickName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString( szNickName, strlen_3 );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }

            // An explicit terminator is written, and it is counted in the length prefix.
            ret = destBuf.writeUInt8( (byte) (0) );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The prefix equals the bytes written since the reserved slot. For "abc" that is 3
            // characters plus the terminator, 4, so the whole field takes 8 bytes on the wire.
            int _UsedSize_0 = 0;
            _UsedSize_0 = destBuf.getUsedSize();
            _UsedSize_0 -= _BeginUsedSize_0;
            // Writes the length into the reserved slot at its saved offset rather than appending
            // it.
            ret = destBuf.writeUInt32( (uint) _UsedSize_0, _OldUsedSize_0 );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }


            // The head URL uses the same length-prefixed layout as the nickname, with the 512-byte
            // limit.
            int _OldUsedSize_4 = 0;
            int _BeginUsedSize_4 = 0;
            _OldUsedSize_4 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }
            _BeginUsedSize_4 = destBuf.getUsedSize();

int strlen_5= TdrTypeUtil.cstrlen( szHeadUrl ) ;
if (strlen_5 >= LENGTH_szHeadUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString( szHeadUrl, strlen_5 );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }

            ret = destBuf.writeUInt8( (byte) (0) );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            int _UsedSize_4 = 0;
            _UsedSize_4 = destBuf.getUsedSize();
            _UsedSize_4 -= _BeginUsedSize_4;
            ret = destBuf.writeUInt32( (uint) _UsedSize_4, _OldUsedSize_4 );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            // The VIP level exists only from version 4; with cutVer 3 the record ends right after
            // the head URL.
            if( VERSION_wVipLevel <= cutVer )
            {
            ret = destBuf.writeUInt16(wVipLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

            }

            return ret;
        }

        /// <summary>
        /// Unlike pack, this sets usedSize even when unpacking fails, reporting how far reading
        /// got.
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

            ret = srcBuf.readUInt64(ref ullAccountGID);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }


uint unpackCount_szNickName = 0;


// The prefix counts the string bytes plus the terminator. It is checked against the unread bytes
// before any allocation or copy.
ret = srcBuf.readUInt32( ref unpackCount_szNickName ) ;
if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
{
    return ret;
}
if (unpackCount_szNickName > srcBuf.getLeftSize())
{
    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
}
            // The array grows only when the incoming length exceeds it and still fits the 40-byte
            // capacity. Otherwise the existing array is reused, and bytes past the new length keep
            // their old values.
            if (unpackCount_szNickName > szNickName.GetLength(0))
            {
                if ( unpackCount_szNickName <= LENGTH_szNickName) 
                {
                    szNickName = new byte[ unpackCount_szNickName] ;
                }
                else
                {
                   return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A zero prefix is rejected because even an empty string carries its terminator.
            if (1 > unpackCount_szNickName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            ret = srcBuf.readCString( ref szNickName, (int) unpackCount_szNickName );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }

            // make sure the the end of string is '\0'
            if (szNickName[unpackCount_szNickName-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // The first zero byte must be the last byte read. For example, with prefix 4 and bytes
            // "ab\0\0", cstrlen gives 2, so 3 does not equal 4 and the field is rejected.
            int unpackCount_szNickName_cstrlen = TdrTypeUtil.cstrlen(szNickName)+1;
            if (unpackCount_szNickName_cstrlen != unpackCount_szNickName)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }






// The head URL is read with the same checks, capped at 512 bytes.
uint unpackCount_szHeadUrl = 0;


ret = srcBuf.readUInt32( ref unpackCount_szHeadUrl ) ;
if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
{
    return ret;
}
if (unpackCount_szHeadUrl > srcBuf.getLeftSize())
{
    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
}
            if (unpackCount_szHeadUrl > szHeadUrl.GetLength(0))
            {
                if ( unpackCount_szHeadUrl <= LENGTH_szHeadUrl) 
                {
                    szHeadUrl = new byte[ unpackCount_szHeadUrl] ;
                }
                else
                {
                   return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            if (1 > unpackCount_szHeadUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            ret = srcBuf.readCString( ref szHeadUrl, (int) unpackCount_szHeadUrl );
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) 
            {
                return ret;
            }

            // make sure the the end of string is '\0'
            if (szHeadUrl[unpackCount_szHeadUrl-1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int unpackCount_szHeadUrl_cstrlen = TdrTypeUtil.cstrlen(szHeadUrl)+1;
            if (unpackCount_szHeadUrl_cstrlen != unpackCount_szHeadUrl)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // When cutVer is below 4, no VIP level is read and the field is reset to 0, so a value
            // left from an earlier unpack does not survive.
            if( VERSION_wVipLevel <= cutVer)
            {
            ret = srcBuf.readUInt16(ref wVipLevel);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }

        }
        else
        {
            wVipLevel = 0;
        }
            return ret;
        }

    } // public class CSPlayerPlatformInfo
} // namespace csproto
