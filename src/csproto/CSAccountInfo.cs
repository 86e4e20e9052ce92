/*
 * Defines wire structures for account and platform profile data, each with pack and unpack methods
 * that serialize fields in a fixed order through the tsf4g_tdr_csharp read and write buffers. Each
 * pack or unpack has a byte-array wrapper that checks the buffer and hands off to an overload
 * taking a TdrWriteBuf or TdrReadBuf, so nested structures share one buffer and one position. A
 * cutVer argument picks the layout: 0 or anything above a type's CURRVERSION means the newest one,
 * and fields whose VERSION_ constant exceeds cutVer are left out on write and reset on read.
 * Platform records frame each string with a 4-byte length that is filled in after the string is
 * written. CSResLoginDetail routes calls by a selector to its one CSAccountInfo member.
 */
namespace csproto
{
   /// <summary>
   /// Account snapshot serialized field by field in declaration order; pack and unpack must keep
   /// exactly the same order and the same version gates, or every field after the first difference
   /// is read from the wrong offset.
   /// </summary>
   public class CSAccountInfo : tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface 
    {
        public ulong ullAccountGID;
        public uint dwCltMsgSeq;
        public CSBasicAttr stBasic;
        public CSWearEquipList stWearList;
        public CSBagPropInfo stBagProp;
        public CSBagEquipInfo stBagEquip;
        public CSAbilityAttr stAbilityInfo;
        public CSScoreAttr stScoreAttr;
        public uint dwSvrTime;
        public sbyte chIsAccept;
        /// <summary>
        /// Number of valid leading bytes in szRemainUnawardNewbiePanels; only this many are written
        /// and read, and values above 50 are rejected both ways.
        /// </summary>
        public byte bRemainUnawardNewbiePanelCnt;
        /// <summary>
        /// Starts at 50 bytes, but unpack replaces it with an array sized exactly to the received
        /// count, so after a read its length can be anything from 0 to 50.
        /// </summary>
        public byte[] szRemainUnawardNewbiePanels;
        public CSAccLuckValue stAccLuckValue;
        public ushort wLeftFreeLikeSongNum;
        /// <summary>
        /// Nested structures are created up front, so pack and unpack can call into them without
        /// null checks.
        /// </summary>
        public CSAccountInfo() {
            stBasic = new CSBasicAttr();
            stWearList = new CSWearEquipList();
            stBagProp = new CSBagPropInfo();
            stBagEquip = new CSBagEquipInfo();
            stAbilityInfo = new CSAbilityAttr();
            stScoreAttr = new CSScoreAttr();
            szRemainUnawardNewbiePanels = new byte[50];
            stAccLuckValue = new CSAccLuckValue();
        }
        /// <summary>
        /// Layout versions: cutVer is clamped into BASEVERSION..CURRVERSION before any field is
        /// written or read.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 7;
        /// <summary>
        /// Fields tagged with version 7 only appear on the wire when the effective cutVer is at
        /// least 7.
        /// </summary>
        public static readonly uint VERSION_stAccLuckValue = 7;
        public static readonly uint VERSION_wLeftFreeLikeSongNum = 7;
        /// <summary>
        /// Returns success without touching any field; the unpack path of a containing type calls
        /// construct on a nested structure in place of reading it when the version excludes it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Wraps the caller's array in a TdrWriteBuf limited to size bytes; buffer and usedSize are
        /// updated only on success, so on any error usedSize keeps its old value even if bytes were
        /// already written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes every field in order into destBuf at its current position; nested structures
        /// write through the same buffer, so their bytes sit inline between the scalar fields.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 0 or 9 becomes 7 and gives the full layout; cutVer 3 stays 3 and
            // drops the two version-7 fields at the end.
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeUInt64(ullAccountGID);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(dwCltMsgSeq);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // Each nested pack receives the already-clamped cutVer, which it then clamps again
            // against its own version range.
            iRet = stBasic.pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stWearList.pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stBagProp.pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stBagEquip.pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stAbilityInfo.pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stScoreAttr.pack(ref destBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt32(dwSvrTime);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeInt8(chIsAccept);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The count byte is written before the checks below, so a failing check returns an
            // error after one byte of this field is already in the buffer.
            iRet = destBuf.writeUInt8(bRemainUnawardNewbiePanelCnt);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The count must fit the fixed capacity of 50, even when the array itself is longer.
            if (50 < bRemainUnawardNewbiePanelCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // After an unpack the array may be shorter than 50; this check stops a count larger
            // than the array from indexing past its end.
            if (szRemainUnawardNewbiePanels.Length < bRemainUnawardNewbiePanelCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0; i < bRemainUnawardNewbiePanelCnt; i++) {
                iRet = destBuf.writeUInt8(szRemainUnawardNewbiePanels[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // With cutVer below 7 neither the luck value nor the like-song count is written, so
            // the record ends right after the panel bytes.
            if (VERSION_stAccLuckValue <= cutVer)
            {
                iRet = stAccLuckValue.pack(ref destBuf, cutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            if (VERSION_wLeftFreeLikeSongNum <= cutVer)
            {
                iRet = destBuf.writeUInt16(wLeftFreeLikeSongNum);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Reads from the first size bytes of buffer; usedSize is set from the read buffer whether
        /// or not the read succeeded, so after an error it shows how far parsing got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Fills fields in the same order pack writes them; on error the fields read so far keep
        /// their new values and the rest keep their old ones.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readUInt64(ref ullAccountGID);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref dwCltMsgSeq);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stBasic.unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stWearList.unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stBagProp.unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stBagEquip.unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stAbilityInfo.unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = stScoreAttr.unpack(ref srcBuf, cutVer);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.readUInt32(ref dwSvrTime);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = srcBuf.readInt8(ref chIsAccept);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The count is read and range-checked before the array is reallocated, so a value
            // above 50 never causes an allocation.
            iRet = srcBuf.readUInt8(ref bRemainUnawardNewbiePanelCnt);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if (50 < bRemainUnawardNewbiePanelCnt)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Example: a count of 3 leaves a 3-byte array holding the next three bytes from the
            // buffer; a count of 0 leaves an empty array.
            szRemainUnawardNewbiePanels = new byte[bRemainUnawardNewbiePanelCnt];
            for (int i = 0; i < bRemainUnawardNewbiePanelCnt; i++) {
                iRet = srcBuf.readUInt8(ref szRemainUnawardNewbiePanels[i]);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            // The cutVer used here must match the one the sender used, since nothing in the data
            // shows whether the version-7 fields are present.
            if (VERSION_stAccLuckValue <= cutVer)
            {
                iRet = stAccLuckValue.unpack(ref srcBuf, cutVer);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else {
                // When the luck value is absent, its construct is called in place of reading, and
                // nothing is consumed from the buffer.
                iRet = stAccLuckValue.construct();
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            if (VERSION_wLeftFreeLikeSongNum <= cutVer)
            {
                iRet = srcBuf.readUInt16(ref wLeftFreeLikeSongNum);
                if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return iRet;
                }
            }
            else {
                // An absent like-song count is set to 0, so an old value from a previous unpack
                // does not survive.
                wLeftFreeLikeSongNum = 0;
            }
            return iRet;
        }
    }
    /// <summary>
    /// Platform profile with two zero-terminated byte strings, each written as a 4-byte length
    /// followed by the string bytes and one terminating 0.
    /// </summary>
    public class CSPlatformInfo : tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface 
    {
        /// <summary>
        /// Fixed 40-byte capacity including the terminator, so at most 39 content bytes can be
        /// packed.
        /// </summary>
        public byte[] szNickName;
        public byte[] szHeadUrl;
        public CSPlatformInfo() {
            szNickName = new byte[40];
            szHeadUrl = new byte[512];
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Upper bounds used by unpack when the received length exceeds the current array and the
        /// array has to be reallocated.
        /// </summary>
        public static readonly uint LENGTH_szNickName = 40;
        public static readonly uint LENGTH_szHeadUrl = 512;
        /// <summary>
        /// Returns success without changing either string.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Byte-array wrapper; same contract as the other pack wrappers: buffer and usedSize change
        /// only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// For each string, reserves 4 bytes, writes the content and a 0 byte, then writes the
        /// measured length back into the reserved slot.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Remembers where the length prefix goes, so it can be written after the string once
            // its size is known.
            int iBeginLen = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            int iAttrLen = destBuf.getUsedSize();
            // cstrlen counts bytes up to the first 0; for "abc" it gives 3.
            int szNickNameLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNickName);
            // A length of 40 or more means no 0 in the first 40 bytes, leaving no room for the
            // terminator within the declared capacity.
            if (szNickNameLen >= 40)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szNickName, szNickNameLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The terminator is written separately, so the stored length covers content plus one.
            iRet = destBuf.writeUInt8(0);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // Example: "abc" gives 3 content bytes plus the 0, so iUniqAttrLen is 4 and the field
            // takes 8 bytes on the wire with its prefix.
            int iUniqAttrLen = destBuf.getUsedSize() - iAttrLen;
            // Writes the length at the saved offset iBeginLen without moving the write position
            // past the string.
            iRet = destBuf.writeUInt32((uint)(iUniqAttrLen), iBeginLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            // The second string follows right after the first with its own reserved prefix,
            // handled the same way.
            int iBeginLen2 = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            int iAttrLen2 = destBuf.getUsedSize();
            int szHeadUrlLen2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadUrl);
            // The header URL is limited to 511 content bytes, leaving room for the terminator
            // inside 512.
            if (szHeadUrlLen2 >= 512)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szHeadUrl, szHeadUrlLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt8(0);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            int iUniqAttrLen2 = destBuf.getUsedSize() - iAttrLen2;
            iRet = destBuf.writeUInt32((uint)(iUniqAttrLen2), iBeginLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            return iRet;
        }
        /// <summary>
        /// Byte-array wrapper; usedSize is set even when unpack fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads each length prefix, checks it against the remaining input and the field capacity,
        /// then reads the string and verifies it ends in a single terminator.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            uint iAttrLen = 0;
            iRet = srcBuf.readUInt32(ref iAttrLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            // A length larger than the unread input is rejected before any string bytes are read.
            if (iAttrLen > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // The array only grows, up to LENGTH_szNickName; if it is already big enough it is
            // reused, so it never shrinks.
            if (iAttrLen > szNickName.GetLength(0)) {
                if (iAttrLen <= LENGTH_szNickName) {
                    szNickName = new byte[iAttrLen];
                }
                else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A length of 0 is rejected, since even an empty string carries its terminator.
            if (1 > iAttrLen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            // Reads iAttrLen bytes into the start of szNickName.
            iRet = srcBuf.readCString(ref szNickName, (int)iAttrLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The last byte covered by the length must be 0; for a length of 4 that is index 3.
            if (szNickName[iAttrLen - 1] != 0) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Rejects embedded zeros: for the bytes 'a',0,'c',0 with length 4, cstrlen gives 1 and
            // 1 + 1 is 2, not 4.
            int iCStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNickName) + 1;
            if (iAttrLen != iCStrLen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The header URL is checked the same way, with capacity LENGTH_szHeadUrl.
            uint iAttrLen2 = 0;
            iRet = srcBuf.readUInt32(ref iAttrLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            if (iAttrLen2 > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if (iAttrLen2 > szHeadUrl.GetLength(0)) {
                if (iAttrLen2 <= LENGTH_szHeadUrl) {
                    szHeadUrl = new byte[iAttrLen2];
                }
                else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (1 > iAttrLen2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szHeadUrl, (int)iAttrLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if (szHeadUrl[iAttrLen2 - 1] != 0) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int iCStrLen2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadUrl) + 1;
            if (iAttrLen2 != iCStrLen2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return iRet;
        }
    }
    /// <summary>
    /// Same fields, limits and wire layout as CSPlatformInfo, so data packed by one can be unpacked
    /// by the other.
    /// </summary>
    public class CSFrinedPlatformInfo : tsf4g_tdr_csharp.IPackable , tsf4g_tdr_csharp.IUnpackable, tsf4g_csharp_interface 
    {
        public byte[] szNickName;
        public byte[] szHeadUrl;
        public CSFrinedPlatformInfo() {
            szNickName = new byte[40];
            szHeadUrl = new byte[512];
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szNickName = 40;
        public static readonly uint LENGTH_szHeadUrl = 512;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes each string as a 4-byte length slot, the content and a 0 byte, filling the slot
        /// with content length plus one after the string is written.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            int iBeginLen = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            int iAttrLen = destBuf.getUsedSize();
            int szNickNameLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNickName);
            if (szNickNameLen >= 40)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szNickName, szNickNameLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt8(0);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            int iUniqAttrLen = destBuf.getUsedSize() - iAttrLen;
            iRet = destBuf.writeUInt32((uint)(iUniqAttrLen), iBeginLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            int iBeginLen2 = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            int iAttrLen2 = destBuf.getUsedSize();
            int szHeadUrlLen2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadUrl);
            if (szHeadUrlLen2 >= 512)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szHeadUrl, szHeadUrlLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt8(0);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            int iUniqAttrLen2 = destBuf.getUsedSize() - iAttrLen2;
            iRet = destBuf.writeUInt32((uint)(iUniqAttrLen2), iBeginLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Applies the same length, capacity, terminator and embedded-zero checks as
        /// CSPlatformInfo.unpack, nickname first and then header URL.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            uint iAttrLen = 0;
            iRet = srcBuf.readUInt32(ref iAttrLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            if (iAttrLen > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Grows the nickname array only when the received length exceeds it and stays within
            // 40 bytes.
            if (iAttrLen > szNickName.GetLength(0)) {
                if (iAttrLen <= LENGTH_szNickName) {
                    szNickName = new byte[iAttrLen];
                }
                else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (1 > iAttrLen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szNickName, (int)iAttrLen);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if (szNickName[iAttrLen - 1] != 0) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int iCStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNickName) + 1;
            if (iAttrLen != iCStrLen)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            uint iAttrLen2 = 0;
            iRet = srcBuf.readUInt32(ref iAttrLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR) {
                return iRet;
            }
            if (iAttrLen2 > srcBuf.getLeftSize()) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if (iAttrLen2 > szHeadUrl.GetLength(0)) {
                if (iAttrLen2 <= LENGTH_szHeadUrl) {
                    szHeadUrl = new byte[iAttrLen2];
                }
                else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (1 > iAttrLen2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szHeadUrl, (int)iAttrLen2);
            if (iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            if (szHeadUrl[iAttrLen2 - 1] != 0) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            int iCStrLen2 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadUrl) + 1;
            if (iAttrLen2 != iCStrLen2)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            return iRet;
        }
    }
    /// <summary>
    /// Holder that picks its member by a selector: selector 0 maps to stAccInfo and no other value
    /// maps to anything.
    /// </summary>
    public class CSResLoginDetail
    {
        /// <summary>
        /// Stays null until select(0) is first called.
        /// </summary>
        public CSAccountInfo stAccInfo;
        public CSResLoginDetail() {
        }
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 7;
        /// <summary>
        /// Creates stAccInfo on first use, so construct, pack or unpack with selector 0 never sees
        /// a null member; any other selector gives null.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
            switch(selector)
            {
            case 0:
                if (stAccInfo == null) {
                    stAccInfo = new CSAccountInfo();
                }
                return stAccInfo;
            }
            // A null result makes construct, pack and unpack return TDR_NO_ERROR without touching
            // the buffer.
            return null;
        }
        /// <summary>
        /// With selector 0, this creates stAccInfo if needed and calls its construct; otherwise it
        /// returns success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface current = select(selector);
            if (current != null)
            {
                return current.construct();
            }
            return iRet;
        }
        /// <summary>
        /// Same wrapper contract as the other pack wrappers; buffer and usedSize are updated only
        /// on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Clamps cutVer into this type's range, then the selected member clamps it again against
        /// its own range.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface current = select(selector);
            if (current != null)
            {
                // The member writes straight into destBuf; no selector value or extra header is
                // added.
                return current.pack(ref destBuf, cutVer);
            }
            return iRet;
        }
        /// <summary>
        /// usedSize reflects the bytes consumed even when the member's unpack fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// The caller must supply the selector; the byte stream itself does not record which member
        /// it holds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface current = select(selector);
            if (current != null)
            {
                // With selector 0 the data is read into stAccInfo, which select creates if it does
                // not exist yet.
                return current.unpack(ref srcBuf, cutVer);
            }
            return iRet;
        }
    }
}
