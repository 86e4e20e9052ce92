/*
 * Converts a start-game request to and from the TDR wire form; its only content is the signed byte
 * chNotUse. The array overloads check the array and size, wrap it in a TdrWriteBuf or TdrReadBuf,
 * and pass it to the buffer overloads. Those overloads normalize cutVer and then move the single
 * field.
 */
using csproto;
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
    /// tdr_csharp structure to manage struct CSReqStartRoomGame
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSReqStartRoomGame : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// Carried in every packed request even though it is the sole field; unpack overwrites it
        /// with the byte read.
        /// </summary>
        public sbyte chNotUse;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Only returns success; no field is initialized here.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Fails fast for a null or zero-length array, or when size exceeds the array length.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only after a successful pack does the caller see the writer's start array and
                // the byte count used.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // Worked case: cutVer 2 exceeds CURRVERSION 1 and is lowered to 1; cutVer 0 is treated
            // the same way.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeInt8(chNotUse);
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
            // Set even after a failed read, so usedSize alone does not show success.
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

            // A read error here is passed straight back as the method's result.
            iRet = srcBuf.readInt8(ref chNotUse);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSReqStartRoomGame
}  //namespace
