/*
 * Converts a song-list response to and from the TDR binary layout. The layout is a 64-bit player
 * ID, a type byte, a count byte, and then that many nested CSSongList records, at most 50. The
 * byte-array pack and unpack wrap the array in a TdrWriteBuf or TdrReadBuf and call the
 * buffer-based overloads, which clamp cutVer and pass it to each nested record. Pack reads only
 * the first bCount records, while unpack rebuilds the array to exactly bCount records.
 */
namespace csproto
{
    public class CSResSongList : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public ulong ullPlayerGID;
        /// <summary>
        /// Carried through as one raw byte; nothing here checks its value.
        /// </summary>
        public byte bType;
        /// <summary>
        /// Number of records from astSongList that pack sends; it must be 50 or less in both
        /// directions.
        /// </summary>
        public byte bCount;
        public csproto.CSSongList[] astSongList;
        public CSResSongList()
        {
            // All 50 slots get records, so pack meets no null among the first bCount entries of a
            // freshly built response.
            this.astSongList = new csproto.CSSongList[50];
            for (int i = 0; i < 50; i++)
            {
                this.astSongList[i] = new csproto.CSSongList();
            }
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
            // buffer and usedSize change only when the whole structure packs; on failure the
            // caller's usedSize keeps its earlier value.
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
            // Every cutVer ends up as 1 after this clamp, and that same value is handed to each
            // CSSongList.pack.
            if (cutVer == 0 || cutVer > CSResSongList.CURRVERSION)
            {
                cutVer = CSResSongList.CURRVERSION;
            }
            if (cutVer < CSResSongList.BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeUInt64(this.ullPlayerGID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt8(this.bType);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The count goes on the wire before the records so that unpack knows how many records
            // to read.
            ret = destBuf.writeUInt8(this.bCount);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The ID, type and count are already written when this fails, but the outer pack
            // reports no change to usedSize.
            if (bCount > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Catches an array shortened by an earlier unpack: after unpacking 2 records, setting
            // bCount to 3 and packing fails here.
            if (this.astSongList.Length < this.bCount)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < this.bCount; ++i)
            {
                ret = this.astSongList[i].pack(ref destBuf, cutVer);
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
            // Assigned even on failure, so it shows the bytes consumed before the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CSResSongList.CURRVERSION)
            {
                cutVer = CSResSongList.CURRVERSION;
            }
            if (cutVer < CSResSongList.BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readUInt64(ref this.ullPlayerGID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt8(ref this.bType);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt8(ref this.bCount);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Checked before allocating, so the array built below holds at most 50 records.
            if (bCount > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Creates all records first and then unpacks them in order. If a nested unpack fails,
            // the remaining records stay default-constructed, and bCount still holds the count
            // that was read.
            this.astSongList = new csproto.CSSongList[(int)(this.bCount)];
            for (int i = 0; i < this.bCount; ++i)
            {
                this.astSongList[i] = new csproto.CSSongList();
            }
            for (int i = 0; i < this.bCount; ++i)
            {
                ret = this.astSongList[i].unpack(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            return ret;
        }
    }
}
