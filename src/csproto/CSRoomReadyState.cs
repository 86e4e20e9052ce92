/*
 * Converts two ready-state messages to and from the TDR wire form. The response carries a 32-bit
 * result followed by a signed ready-state byte. The notification carries a 64-bit unsigned id
 * followed by the same ready-state byte. In both classes the array overloads validate input, wrap
 * the array in a reader or writer, and delegate to the buffer overloads. Those overloads clamp
 * cutVer and process the fields one by one, stopping at the first error. The field order in pack
 * defines the layout that unpack walks, so the two must change together.
 */
using csproto;
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
    /// tdr_csharp structure to manage struct CSResChangeRoomReadyState
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSResChangeRoomReadyState : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Written first, before chReadyState; swapping the order in pack alone would make unpack
        /// read the bytes into the wrong fields.
        /// </summary>
        public int iResult;
        /// <summary>
        /// Follows iResult in the packed form.
        /// </summary>
        public sbyte chReadyState;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Succeeds without resetting iResult or chReadyState.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Guards against a null or empty array, and against a size greater than the array
            // length.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only a fully successful pack updates buffer and usedSize; a failure on either
                // field leaves them as passed.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // cutVer 0 or any value over CURRVERSION is replaced by CURRVERSION, so 0 and 9 both
            // become 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each write is checked before the next; if iResult fails, chReadyState is never
            // written.
            iRet = destBuf.writeInt32(iResult);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt8(chReadyState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        /// unpack func, valid version [0 - 1]
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // Always assigned, including after a failed read of either field.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }


        /// unpack func, valid version [0 - 1]
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // If this read succeeds but the next fails, iResult already holds the new value while
            // chReadyState keeps its old one.
            iRet = srcBuf.readInt32(ref iResult);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt8(ref chReadyState);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSResChangeRoomReadyState
}  //namespace

namespace csproto
{
    /// tdr_csharp structure to manage struct CSNotifyRoomReadyState
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSNotifyRoomReadyState : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Packed first, then chReadyState.
        /// </summary>
        public ulong ullAccGID;
        public sbyte chReadyState;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Returns success and leaves ullAccGID and chReadyState unchanged.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Same array checks as the response: a null or empty array, or a size beyond its
            // length, is rejected.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Updated only after both writes succeed.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // Version clamp example: cutVer 4 becomes 1 here, and cutVer 0 likewise becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Written with writeUInt64 to match the readUInt64 in unpack.
            iRet = destBuf.writeUInt64(ullAccGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt8(chReadyState);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

        /// unpack func, valid version [0 - 1]
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // Reports the reader's progress even when a field read failed.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }


        /// unpack func, valid version [0 - 1]
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Must stay the first read, matching the order in pack.
            iRet = srcBuf.readUInt64(ref ullAccGID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // A failure here is returned after ullAccGID has already been assigned.
            iRet = srcBuf.readInt8(ref chReadyState);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSNotifyRoomReadyState
}  //namespace
