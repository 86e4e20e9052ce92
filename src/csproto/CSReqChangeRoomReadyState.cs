/*
 * Converts a ready-state change request, holding a single signed byte, to and from the TDR wire
 * form. The array overloads validate the caller's array and size, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and delegate to the buffer overloads. Those overloads clamp the version and then
 * write or read chReadyState.
 */
using csproto;
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
    /// tdr_csharp structure to manage struct CSReqChangeRoomReadyState
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSReqChangeRoomReadyState : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// The only field sent; what values mean "ready" is not defined here, and pack writes any
        /// sbyte as is.
        /// </summary>
        public sbyte chReadyState;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Returns success and leaves chReadyState as it was.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // A null array, an empty array, or a size past the array's end fails here before any
            // buffer is created.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Reached only when pack succeeded; on error buffer and usedSize stay exactly as
                // passed.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // Example: cutVer 0 or 3 becomes CURRVERSION (1) before writing.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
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
            // Assigned whether or not the read succeeded, so the return code must be checked
            // first.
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

            // The single read; its error code is returned unchanged to the caller.
            iRet = srcBuf.readInt8(ref chReadyState);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSReqChangeRoomReadyState
}  //namespace
