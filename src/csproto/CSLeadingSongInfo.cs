/*
 * Holds one leading-song record (two 64-bit IDs and a 32-bit time) and converts it to and from a
 * TDR stream. The byte-array pack and unpack check the caller's array, wrap it in a TdrWriteBuf or
 * TdrReadBuf and hand off to the stream overloads. Those overloads write or read the three fields
 * in declaration order, so pack and unpack must keep the same order. CSResGetLeadingSong packs and
 * unpacks up to 200 of these records back to back, using the same stream overloads.
 */
using tsf4g_tdr_csharp;

namespace csproto
{
    public class CSLeadingSongInfo : IPackable, IUnpackable, tsf4g_csharp_interface
    {
	    public ulong		ullPlayerGID;
	    public ulong		ullSongGID;
	    public uint		dwSongTime;
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;
	    public TdrError.ErrorType construct()
	    {
		    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
	    }

	    /// <summary>
	    /// Rejects a null or empty array, or a size larger than the array. buffer and usedSize are
	    /// assigned only when the stream pack returns no error, so on failure the caller's values
	    /// stay as they were.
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
            // Zero, or any version above CURRVERSION, falls back to CURRVERSION. With both
            // constants at 1, a cutver of 0 or 7 becomes 1 and the next check passes.
            if (0 == cutver || CURRVERSION < cutver) cutver = CURRVERSION;
            if (BASEVERSION > cutver) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		    iRet = destBuf.writeUInt64(ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt64(ullSongGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = destBuf.writeUInt32(dwSongTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }

	    /// <summary>
	    /// Unlike pack, this sets usedSize from the reader whether or not unpacking succeeded.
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

		    // Reads follow the same field order as pack. A failed read returns at once, leaving
		    // the later fields with their previous values.
		    iRet = srcBuf.readUInt64(ref ullPlayerGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt64(ref ullSongGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    iRet = srcBuf.readUInt32(ref dwSongTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet) return iRet;

		    return iRet;
	    }
    }
}
