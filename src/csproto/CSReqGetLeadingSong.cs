/*
 * A request message carrying a single signed byte, chType, packed to and from a TDR stream. The
 * byte-array overloads validate the array and size, wrap it in a TdrWriteBuf or TdrReadBuf and
 * call the stream overloads. Those overloads clamp the version and then write or read the one
 * byte. construct does no setup and returns TDR_NO_ERROR.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
    public class CSReqGetLeadingSong : IPackable, IUnpackable, tsf4g_csharp_interface
    {
	    public sbyte		chType;
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;
	    public TdrError.ErrorType construct()
	    {
		    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
	    }

	    /// <summary>
	    /// The array is rejected when null, empty or shorter than size. buffer and usedSize are
	    /// updated only on success, so on any error the caller's array and count stay unchanged.
	    /// </summary>
	    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize,uint cutver)
	    {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf tmpWriteBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref tmpWriteBuf, cutver);

            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = tmpWriteBuf.getBeginPtr();
                usedSize = tmpWriteBuf.getUsedSize();
            }

            return iRet;
	    }

	    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutver)
	    {
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutver of 0 or one above CURRVERSION is treated as CURRVERSION. With both
            // constants at 1, every call proceeds with version 1, for example cutver 0 → 1 and
            // cutver 3 → 1.
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    iRet = destBuf.writeInt8(chType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }

	    /// <summary>
	    /// usedSize is taken from the reader even when the stream unpack returns an error.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutver)
	    {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf tmpReadBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref tmpReadBuf, cutver);
            usedSize = tmpReadBuf.getUsedSize();

            return iRet;
	    }

	    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutver)
	    {
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    // The only field, so the message's encoding is exactly what writeInt8 produces for
		    // chType.
		    iRet = srcBuf.readInt8(ref chType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }
    }
}
