/*
 * Converts two small messages to and from bytes using the TDR buffer types. The request carries
 * one signed byte and the response carries a 32-bit result. For each direction, the byte-array
 * overload checks the array and size, wraps the array in a TdrWriteBuf or TdrReadBuf, and hands
 * off to the buffer overload. The buffer overload normalizes the requested version, then writes or
 * reads the fields in a fixed order. A packed message only reads back correctly if pack and unpack
 * keep the same field order.
 */
using csproto;
using System;
using tsf4g_tdr_csharp;

namespace csproto
{
    /// tdr_csharp structure to manage struct CSReqReportGameLoadFinish
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSReqReportGameLoadFinish : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        /// <summary>
        /// BASEVERSION and CURRVERSION are both 1, so they bound the accepted cutVer, and every
        /// normalized cutVer ends up as 1.
        /// </summary>
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// The request's only payload: pack writes it and unpack reads it back like any other
        /// field, whatever value it holds.
        /// </summary>
        public sbyte chNotUse;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Always reports success without touching chNotUse, so calling it does not reset a
            // reused object.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array, or a size larger than the array; a size smaller than
            // the array is passed to the writer together with the array.
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // The caller's buffer reference and usedSize are replaced only on success; on
                // failure both keep the values the caller passed in.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // A cutVer of 0 means "current", and anything above CURRVERSION is lowered to it: 0
            // becomes 1, 5 becomes 1, and 1 stays 1.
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
            // Unlike pack, this assigns usedSize even when reading fails, so callers must check
            // the returned code before relying on usedSize or chNotUse.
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

            iRet = srcBuf.readInt8(ref chNotUse);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSReqReportGameLoadFinish
}  //namespace

namespace csproto
{
    /// tdr_csharp structure to manage struct CSResReportGameLoadFinish
    /// Version BASEVERSION(1)-CURRVERSION(1)
    public class CSResReportGameLoadFinish : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public readonly static uint BASEVERSION = 1;
        public readonly static uint CURRVERSION = 1;
        /// <summary>
        /// The response's only field; pack emits it with writeInt32 and unpack restores it with
        /// readInt32, so both sides must keep that width.
        /// </summary>
        public int iResult;


        /// construct func, valid version [0 - 1]
        public TdrError.ErrorType construct()
        {
            // Succeeds without clearing iResult, so a reused response keeps its last value until
            // the next unpack overwrites it.
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);
            return iRet;
        }

        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // On success the writer's start array and used size flow back to the caller; on
                // any error both ref arguments are left as given.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }


        /// pack func, valid version [0 - 1]
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = (TdrError.ErrorType)(TdrError.ErrorType.TDR_NO_ERROR);

            // Same normalization as the request: 0 or any value above CURRVERSION becomes 1 before
            // the fields are processed.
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
            // Reports how far the reader got even if unpack returned an error, so check iRet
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

            iRet = srcBuf.readInt32(ref iResult);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            return iRet;
        }

    }  //class CSResReportGameLoadFinish
}  //namespace
