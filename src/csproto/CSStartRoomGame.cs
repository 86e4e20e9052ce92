/*
 * Converts two start-game messages to and from the TDR wire form. The response holds a single
 * 32-bit result. The game-begin notification holds two 32-bit ids, three 16-bit unsigned values
 * and one 32-bit unsigned value, in that order. In each class the array overloads validate the
 * caller's array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads.
 * Those overloads clamp cutVer to CURRVERSION and then process the fields in sequence, returning
 * at the first failing call. Unpack reads exactly the sequence pack writes, so adding, removing or
 * reordering a field requires the same change in both methods.
 */
using csproto;
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
    /// tdr_csharp structure to manage struct CSResStartRoomGame
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSResStartRoomGame : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Sole field of the response, written with writeInt32 and read with readInt32.
        /// </summary>
        public int iResult;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Reports success without clearing iResult.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Returns an invalid-buffer error for a null or empty array, or when size is larger
            // than the array.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only reached on success; on any error buffer and usedSize keep the caller's
                // values.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // For example, cutVer 0 and cutVer 2 are both turned into 1 before the write.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt32(iResult);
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
            // Set regardless of the outcome of unpack, so check the returned code first.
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

            iRet = srcBuf.readInt32(ref iResult);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSResStartRoomGame
}  //namespace

namespace csproto
{
    /// tdr_csharp structure to manage struct CSNotifyRoomGameBegin
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSNotifyRoomGameBegin : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// First of six fields; the packed order is iSongResID, iSceneResID, wMiss2Great,
        /// wGreat2Perfect, wComboLimit, dwComboAdd.
        /// </summary>
        public int iSongResID;
        public int iSceneResID;
        /// <summary>
        /// The three ushort fields go through writeUInt16 and readUInt16; widening one of them
        /// means changing both calls.
        /// </summary>
        public ushort wMiss2Great;
        public ushort wGreat2Perfect;
        public ushort wComboLimit;
        /// <summary>
        /// Last field in the packed layout, handled with writeUInt32 and readUInt32.
        /// </summary>
        public uint dwComboAdd;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Returns success without setting any of the six fields, so a new instance keeps C#
            // defaults of zero.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size beyond its length, before any field is
            // touched.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // The caller's buffer and usedSize are refreshed only after all six writes
                // succeed.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // Clamp example: cutVer 0 or 10 becomes CURRVERSION, which is 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Writes stop at the first error; if iSceneResID fails, the four later fields are not
            // written and the error is returned.
            iRet = destBuf.writeInt32(iSongResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(iSceneResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16(wMiss2Great);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16(wGreat2Perfect);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt16(wComboLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwComboAdd);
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
            // Assigned even when a read partway through fails, reflecting only what the reader
            // consumed.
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

            // Reads run in the same order as the writes in pack; reordering either side would fill
            // the wrong fields.
            iRet = srcBuf.readInt32(ref iSongResID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iSceneResID);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // A failure from this read onward leaves both ids already overwritten with new values
            // while the later fields keep their old ones.
            iRet = srcBuf.readUInt16(ref wMiss2Great);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wGreat2Perfect);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wComboLimit);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Final read; its result is returned whether or not it succeeded.
            iRet = srcBuf.readUInt32(ref dwComboAdd);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSNotifyRoomGameBegin
}  //namespace
