/*
 * Converts a homepage response to and from the TDR binary layout. The response is a run of
 * fixed-width player counters and levels, a counted list of up to 50 nested CSSongList records, a
 * counted list of up to 50 64-bit song IDs, and a zero-terminated introduction of at most 160
 * bytes behind a 4-byte length. The byte-array pack and unpack wrap the array in a TdrWriteBuf or
 * TdrReadBuf and call the buffer overloads, which clamp cutVer once and pass it to each nested
 * record. Both directions walk the fields in the same order, so that order is the wire layout.
 */
namespace csproto
{
    public class CSResHomepage : tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface
    {
        public ulong ullPlayerGID;
        public uint dwFollowingNum;
        public uint dwFollowersNum;
        public uint dwSingerLevel;
        public uint dwWealthLevel;
        public uint dwCharmValue;
        public ushort wVipLevel;
        public uint dwPopularity;
        public ushort wCurrWeekFloorID;
        public int iCurExp;
        public ushort wUploadSongNum;
        /// <summary>
        /// Written and read as plain data next to wUploadSongNum; the bound that pack and unpack
        /// actually check is the fixed 50, not this value.
        /// </summary>
        public ushort wUploadSongNumLimit;
        /// <summary>
        /// Only the first wUploadSongNum records are packed; unpack replaces the array with exactly
        /// wUploadSongNum new records.
        /// </summary>
        public csproto.CSSongList[] astUploadSongList;
        public ushort wLeadingSongNum;
        public ushort wLeadingSongNumLimit;
        /// <summary>
        /// Only the first wLeadingSongNum IDs are packed; unpack replaces the array with one of
        /// exactly wLeadingSongNum entries.
        /// </summary>
        public ulong[] LeadingSongList;
        /// <summary>
        /// Holds the introduction as bytes ending at the first zero; pack sends only the bytes
        /// before that zero, followed by one terminator byte.
        /// </summary>
        public byte[] szSelfIntroduction;
        public CSResHomepage()
        {
            // Fills all 50 slots with records, so pack can call pack on any of the first
            // wUploadSongNum entries of a freshly built response.
            this.astUploadSongList = new csproto.CSSongList[50];
            for (int i = 0; i < 50; i++)
            {
                this.astUploadSongList[i] = new csproto.CSSongList();
            }
            this.LeadingSongList = new ulong[50];
            // 160 bytes leaves room for at most 159 content bytes plus the terminating zero that
            // pack requires.
            this.szSelfIntroduction = new byte[160];
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Upper bound on the introduction, terminator included; pack rejects a cstrlen of 160 or
        /// more, and unpack rejects a stored length above 160.
        /// </summary>
        public static readonly uint LENGTH_szSelfIntroduction = 160;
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
            // buffer and usedSize are updated only when the whole structure packs; on failure,
            // bytes already written stay in the array, but usedSize is not changed.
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
            // Clamped once here and then passed unchanged to every CSSongList.pack call, so nested
            // records use the same version as this one.
            if (cutVer == 0 || cutVer > CSResHomepage.CURRVERSION)
            {
                cutVer = CSResHomepage.CURRVERSION;
            }
            if (cutVer < CSResHomepage.BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = destBuf.writeUInt64(this.ullPlayerGID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwFollowingNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwFollowersNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwSingerLevel);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwWealthLevel);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwCharmValue);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(this.wVipLevel);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt32(this.dwPopularity);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(this.wCurrWeekFloorID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeInt32(this.iCurExp);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(this.wUploadSongNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(this.wUploadSongNumLimit);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The count and its limit are both already written when this check fails; the outer
            // pack then leaves usedSize untouched.
            if (wUploadSongNum > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.astUploadSongList.Length < this.wUploadSongNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < this.wUploadSongNum; ++i)
            {
                // Each nested record appends its own encoding right after the previous one; the
                // CSSongList format decides how many bytes each takes.
                ret = this.astUploadSongList[i].pack(ref destBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = destBuf.writeUInt16(this.wLeadingSongNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = destBuf.writeUInt16(this.wLeadingSongNumLimit);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Same bound of 50 as the upload list, checked after both leading-song counts have
            // been written.
            if (wLeadingSongNum > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            if (this.LeadingSongList.Length < this.wLeadingSongNum)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < this.wLeadingSongNum; ++i)
            {
                ret = destBuf.writeUInt64(this.LeadingSongList[i]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // Remembers where the 4-byte length prefix belongs, because the length is known only
            // after the string has been written.
            int countOffset2szSelfIntroduction = destBuf.getUsedSize();
            // Leaves 4 bytes empty here; the positional writeUInt32 at the end fills them in.
            ret = destBuf.reserve(4);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            int currUsedSize6 = destBuf.getUsedSize();
            // cstrlen counts bytes up to the first zero, so anything after the first zero in the
            // array is never sent.
            int szSelfIntroductionSize = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSelfIntroduction);
            // One byte must stay free for the terminator: 159 content bytes pass, 160 fail.
            if(szSelfIntroductionSize>=CSResHomepage.LENGTH_szSelfIntroduction)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            ret = destBuf.writeCString(this.szSelfIntroduction, szSelfIntroductionSize);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Adds the terminator explicitly, because writeCString was given
            // szSelfIntroductionSize, which excludes the zero.
            ret = destBuf.writeUInt8(0);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // For an introduction of two bytes, cstrlen is 2, so those bytes plus the zero give
            // actualSize6 = 3, and that value goes into the reserved prefix.
            int actualSize6 = destBuf.getUsedSize() - currUsedSize6;
            // Back-fills the reserved prefix at the saved offset with the string's byte count,
            // terminator included.
            ret = destBuf.writeUInt32((uint)actualSize6, countOffset2szSelfIntroduction);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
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
            // Set even when unpack fails, so the caller sees how many bytes were consumed before
            // the error.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CSResHomepage.CURRVERSION)
            {
                cutVer = CSResHomepage.CURRVERSION;
            }
            if (cutVer < CSResHomepage.BASEVERSION)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            ret = srcBuf.readUInt64(ref this.ullPlayerGID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwFollowingNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwFollowersNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwSingerLevel);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwWealthLevel);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwCharmValue);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wVipLevel);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt32(ref this.dwPopularity);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wCurrWeekFloorID);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readInt32(ref this.iCurExp);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wUploadSongNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wUploadSongNumLimit);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // Checked before allocation, so the array built below never holds more than 50
            // records.
            if (wUploadSongNum > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Fresh records are created for every slot before any is unpacked; if a nested unpack
            // fails, the later slots stay as default-constructed records.
            this.astUploadSongList = new csproto.CSSongList[(int)(this.wUploadSongNum)];
            for (int i = 0; i < this.wUploadSongNum; ++i)
            {
                this.astUploadSongList[i] = new csproto.CSSongList();
            }
            for (int i = 0; i < this.wUploadSongNum; ++i)
            {
                ret = this.astUploadSongList[i].unpack(ref srcBuf, cutVer);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            ret = srcBuf.readUInt16(ref this.wLeadingSongNum);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            ret = srcBuf.readUInt16(ref this.wLeadingSongNumLimit);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            if (wLeadingSongNum > 50)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Sized to exactly wLeadingSongNum, so after unpack the array length equals the count
            // rather than 50.
            this.LeadingSongList = new ulong[(int)(this.wLeadingSongNum)];
            for (int i = 0; i < this.wLeadingSongNum; ++i)
            {
                ret = srcBuf.readUInt64(ref this.LeadingSongList[i]);
                if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return ret;
                }
            }
            // Start of the introduction: a 4-byte length that counts the terminator, for example 3
            // for a two-byte string.
            uint szSelfIntroductionSizeInfo = 0;
            ret = srcBuf.readUInt32(ref szSelfIntroductionSizeInfo);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            int pstLenUsedSize = (int)(szSelfIntroductionSizeInfo);
            // Fails before touching the array when the claimed length runs past the remaining
            // input.
            if (pstLenUsedSize > srcBuf.getLeftSize())
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // The existing array is reused when it is big enough, so after unpack it can be longer
            // than the string and keep old bytes past the terminator. It is replaced only when the
            // length exceeds its size and is at most 160.
            if (pstLenUsedSize > this.szSelfIntroduction.GetLength(0))
            {
                if (pstLenUsedSize <= (int)(CSResHomepage.LENGTH_szSelfIntroduction))
                {
                    this.szSelfIntroduction = new byte[(int)(szSelfIntroductionSizeInfo)];
                }
                else
                {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A length of 0 cannot hold the required terminator, and it would make the index
            // checked below -1, so it is rejected.
            if (1 > szSelfIntroductionSizeInfo)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            ret = srcBuf.readCString(ref this.szSelfIntroduction, pstLenUsedSize);
            if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
            // The last byte read must be the terminator that pack wrote.
            if (this.szSelfIntroduction[pstLenUsedSize - 1] != 0)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Rejects a zero before the last byte. With length 3, the bytes x,0,0 give cstrlen 1 +
            // 1 = 2, which is not 3, so they fail; x,y,0 give 3 and pass.
            int strCStrLenSzSelfIntroduction = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(this.szSelfIntroduction) + 1;
            if (szSelfIntroductionSizeInfo != strCStrLenSzSelfIntroduction)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return ret;
        }
    }
}
