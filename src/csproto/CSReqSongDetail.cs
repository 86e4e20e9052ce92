/*
 * Converts a request holding one 64-bit player ID and up to 50 64-bit song IDs to and from the TDR
 * binary layout. The byte-array pack and unpack wrap the caller's array in a TdrWriteBuf or
 * TdrReadBuf and call the buffer-based overloads. Those overloads clamp the cut version, then move
 * the fields in a fixed order: player ID, count byte, then that many song IDs. Pack and unpack
 * must keep the same order for the bytes to round-trip.
 */
namespace csproto
{
    public class CSReqSongDetail : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public ulong ullPlayerGID;
        /// <summary>
        /// Number of valid entries at the front of SongGIDList; pack and unpack both reject any
        /// value above 50.
        /// </summary>
        public byte bCount;
        /// <summary>
        /// Pack sends only the first bCount entries, while unpack replaces this array with one of
        /// exactly bCount entries, so after unpack its length is the count rather than 50.
        /// </summary>
        public ulong[] SongGIDList;
        public CSReqSongDetail()
        {
            // Preallocates the maximum of 50 so a freshly built request can be filled in place
            // before pack.
            this.SongGIDList = new ulong[50];
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // Packing works on the first size bytes of buffer; buffer and usedSize are updated
            // only when packing succeeds, so on any error the caller's usedSize keeps its old
            // value.
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one newer than this type knows, means the current version; since
            // BASEVERSION and CURRVERSION are both 1, every input ends up as 1 here.
            if (cutVer == 0 || cutVer > CSReqSongDetail.CURRVERSION)
            {
                cutVer = CSReqSongDetail.CURRVERSION;
            }
            if (cutVer < CSReqSongDetail.BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeUInt64(this.ullPlayerGID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt8(this.bCount);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The count byte is already in destBuf when this check fails, but the outer pack
            // leaves usedSize unchanged, so those partial bytes are not reported as used.
            if (bCount > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Catches a caller who replaced SongGIDList with a shorter array, for example a
            // 2-entry array left by unpack with bCount later raised to 3.
            if (this.SongGIDList.Length < this.bCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // With bCount 3 this appends three 64-bit IDs right after the count byte.
            for (int i = 0; i < this.bCount; ++i)
            {
                ret = destBuf.writeUInt64(this.SongGIDList[i]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // Set even when unpack fails, so it shows how far reading got before the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CSReqSongDetail.CURRVERSION)
            {
                cutVer = CSReqSongDetail.CURRVERSION;
            }
            if (cutVer < CSReqSongDetail.BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readUInt64(ref this.ullPlayerGID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt8(ref this.bCount);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (bCount > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Allocated only after the 50 check, so the array never holds more than 50 entries; if
            // a read fails part way, the entries after it stay zero.
            this.SongGIDList = new ulong[(int)(this.bCount)];
            for (int i = 0; i < this.bCount; ++i)
            {
                ret = srcBuf.readUInt64(ref this.SongGIDList[i]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
    }
}
