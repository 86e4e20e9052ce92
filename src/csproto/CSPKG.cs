/*
 * Defines the binary encoding of task data on top of the TDR buffer classes. CSTaskEventParam
 * works as a union: a 1-based selector from 1 to 43 picks one of its 43 parameter members, which
 * is created on first use, and construct, pack and unpack act only on that member.
 * CSTaskCommonData writes and reads a fixed run of scalar fields followed by a counted array of at
 * most two ints. CSDailyTaskData, CSAwardTaskData and CSMainTaskData each wrap one
 * CSTaskCommonData and hand every call to it. Every pack and unpack first clamps cutVer into the
 * BASEVERSION to CURRVERSION range, and each byte-array overload wraps the caller's array in a
 * TdrWriteBuf or TdrReadBuf before calling the buffer-based overload.
 */
using System;
using tsf4g_tdr_csharp;
using csproto;


namespace csproto
{
    /// <summary>
    /// The selector is not a field of this class, so every call must pass it in, and the caller
    /// must use the same value for pack and unpack. Members picked by earlier selectors stay set
    /// when a different selector is used; nothing clears them.
    /// </summary>
    public class CSTaskEventParam
    {
        /// <summary>
        /// Together with CURRVERSION this sets the range a cutVer may fall in after clamping;
        /// values below it make pack and unpack return TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Each member matches one selector value in declaration order: selector 1 maps to
        /// stStartSing, and selector 43 maps to stSkillAttrUpdateLevel. Every member stays null
        /// until select creates it.
        /// </summary>
        public CSTaskEventParamStartSing stStartSing;

        public CSTaskEventParamFinishSing stFinishSing;

        public CSTaskEventParamStartRhythm stStartRhythm;

        public CSTaskEventParamFinishRhythm stFinishRhythm;

        public CSTaskEventParamTeacherTurnAround stTeacherTurnAround;

        public CSTaskEventParamFinishUploadSong stFinishUploadSong;

        public CSTaskEventParamBuyAvartar stBuyAvartar;

        public CSTaskEventParamRechargeAvartar stRechargeAvartar;

        public CSTaskEventParamGiveFriendGift stGiveFriendGift;

        public CSTaskEventParamGiveFriendEnergy stGiveFriendEnergy;

        public CSTaskEventParamUpdateCharmPoint stUpdateCharmPoint;

        public CSTaskEventParamUpdatePopularPoint stUpdatePopularPoint;

        public CSTaskEventParamIncPopularPoint stIncPopularPoint;

        public CSTaskEventParamOpenChooseSongUI stOpenChooseSongUI;

        public CSTaskEventParamUpdateLevel stUpdateLevel;

        public CSTaskEventParamUpdateStarLight stUpdateStarLight;

        public CSTaskEventParamIncStarLight stIncStarLight;

        public CSTaskEventParamFinishNewbie stFinishNewbie;

        public CSTaskEventParamFollow stFollow;

        public CSTaskEventParamViewSong stViewSong;

        public CSTaskEventParamLikeSong stLikeSong;

        public CSTaskEventParamFinishTask stFinishTask;

        public CSTaskEventParamGiveLovePoint stGiveLovePoint;

        public CSTaskEventParamCreateRoom stCreateRoom;

        public CSTaskEventParamJoinRoom stJoinRoom;

        public CSTaskEventParamInviteRoom stInviteRoom;

        public CSTaskEventParamRoomStartDance stRoomStartDance;

        public CSTaskEventParamRoomFinishDance stRoomFinishDance;

        public CSTaskEventParamViewPlayerHomepage stViewPlayerHomepage;

        public CSTaskEventParamRefreshAwardTask stRefreshAwardTask;

        public CSTaskEventParamUpdateBeFollow stUpdateBeFollow;

        public CSTaskEventParamStrangeUseChg stStrangeUseChg;

        public CSTaskEventParamShareRoomAccount stShareRoomAccount;

        public CSTaskEventParamShareSong stShareSong;

        public CSTaskEventParamAddWealth stAddWealth;

        public CSTaskEventParamUpdateTotalBelike stUpdateTotalBelike;

        public CSTaskEventParamAcceptTask stAcceptTask;

        public CSTaskEventParamUpgradeGodEquipLevel stUpgradeGodEquipLevel;

        public CSTaskEventParamUpgradeGodEquipStep stUpgradeGodEquipStep;

        public CSTaskEventParamLottery stLottery;

        /// <summary>
        /// Selector 41 maps here; the field's type is CSTaskEventParamGetGodEuip, spelled that way
        /// in select as well.
        /// </summary>
        public CSTaskEventParamGetGodEuip stGetGodEquip;

        public CSTaskEventParamRoomRank stRoomRank;

        public CSTaskEventParamSkillAttrUpdateLevel stSkillAttrUpdateLevel;
        /// <summary>
        /// Maps a selector to its member and returns it as the shared interface, creating the
        /// member first if it is null so that construct, pack and unpack always get a live object.
        /// A selector outside 1 to 43 returns null, and every caller in this class treats null as
        /// nothing to do.
        /// </summary>
        public tsf4g_csharp_interface select(Int64 selector)
        {
            Int64 tmpSel = selector;
                            
            // The range test runs on the full Int64 before any narrowing. Without it, a value such
            // as 4294967297 could be truncated into a valid case index by the int cast.
            if ((tmpSel >= 1) && (tmpSel <= 43))
            {
                // Subtracting 1 turns the 1-based selector into the 0-based case index. For
                // example, selector 5 becomes case 4 and returns stTeacherTurnAround. The earlier
                // range check keeps the result within 0 to 42, so the cast to int is exact.
                switch((int)((UInt64)tmpSel - 1))
                {
                    case 0:
                        // An existing member is reused, not replaced, so repeated calls return the
                        // same instance with the values already set on it. All 43 cases follow
                        // this same pattern.
                        if (null == stStartSing)
                        {
                            stStartSing = new CSTaskEventParamStartSing();
                        }
                        return stStartSing;
                    case 1:
                        if (null == stFinishSing)
                        {
                            stFinishSing = new CSTaskEventParamFinishSing();
                        }
                        return stFinishSing;
                    case 2:
                        if (null == stStartRhythm)
                        {
                            stStartRhythm = new CSTaskEventParamStartRhythm();
                        }
                        return stStartRhythm;
                    case 3:
                        if (null == stFinishRhythm)
                        {
                            stFinishRhythm = new CSTaskEventParamFinishRhythm();
                        }
                        return stFinishRhythm;
                    case 4:
                        if (null == stTeacherTurnAround)
                        {
                            stTeacherTurnAround = new CSTaskEventParamTeacherTurnAround();
                        }
                        return stTeacherTurnAround;
                    case 5:
                        if (null == stFinishUploadSong)
                        {
                            stFinishUploadSong = new CSTaskEventParamFinishUploadSong();
                        }
                        return stFinishUploadSong;
                    case 6:
                        if (null == stBuyAvartar)
                        {
                            stBuyAvartar = new CSTaskEventParamBuyAvartar();
                        }
                        return stBuyAvartar;
                    case 7:
                        if (null == stRechargeAvartar)
                        {
                            stRechargeAvartar = new CSTaskEventParamRechargeAvartar();
                        }
                        return stRechargeAvartar;
                    case 8:
                        if (null == stGiveFriendGift)
                        {
                            stGiveFriendGift = new CSTaskEventParamGiveFriendGift();
                        }
                        return stGiveFriendGift;
                    case 9:
                        if (null == stGiveFriendEnergy)
                        {
                            stGiveFriendEnergy = new CSTaskEventParamGiveFriendEnergy();
                        }
                        return stGiveFriendEnergy;
                    case 10:
                        if (null == stUpdateCharmPoint)
                        {
                            stUpdateCharmPoint = new CSTaskEventParamUpdateCharmPoint();
                        }
                        return stUpdateCharmPoint;
                    case 11:
                        if (null == stUpdatePopularPoint)
                        {
                            stUpdatePopularPoint = new CSTaskEventParamUpdatePopularPoint();
                        }
                        return stUpdatePopularPoint;
                    case 12:
                        if (null == stIncPopularPoint)
                        {
                            stIncPopularPoint = new CSTaskEventParamIncPopularPoint();
                        }
                        return stIncPopularPoint;
                    case 13:
                        if (null == stOpenChooseSongUI)
                        {
                            stOpenChooseSongUI = new CSTaskEventParamOpenChooseSongUI();
                        }
                        return stOpenChooseSongUI;
                    case 14:
                        if (null == stUpdateLevel)
                        {
                            stUpdateLevel = new CSTaskEventParamUpdateLevel();
                        }
                        return stUpdateLevel;
                    case 15:
                        if (null == stUpdateStarLight)
                        {
                            stUpdateStarLight = new CSTaskEventParamUpdateStarLight();
                        }
                        return stUpdateStarLight;
                    case 16:
                        if (null == stIncStarLight)
                        {
                            stIncStarLight = new CSTaskEventParamIncStarLight();
                        }
                        return stIncStarLight;
                    case 17:
                        if (null == stFinishNewbie)
                        {
                            stFinishNewbie = new CSTaskEventParamFinishNewbie();
                        }
                        return stFinishNewbie;
                    case 18:
                        if (null == stFollow)
                        {
                            stFollow = new CSTaskEventParamFollow();
                        }
                        return stFollow;
                    case 19:
                        if (null == stViewSong)
                        {
                            stViewSong = new CSTaskEventParamViewSong();
                        }
                        return stViewSong;
                    case 20:
                        if (null == stLikeSong)
                        {
                            stLikeSong = new CSTaskEventParamLikeSong();
                        }
                        return stLikeSong;
                    case 21:
                        if (null == stFinishTask)
                        {
                            stFinishTask = new CSTaskEventParamFinishTask();
                        }
                        return stFinishTask;
                    case 22:
                        if (null == stGiveLovePoint)
                        {
                            stGiveLovePoint = new CSTaskEventParamGiveLovePoint();
                        }
                        return stGiveLovePoint;
                    case 23:
                        if (null == stCreateRoom)
                        {
                            stCreateRoom = new CSTaskEventParamCreateRoom();
                        }
                        return stCreateRoom;
                    case 24:
                        if (null == stJoinRoom)
                        {
                            stJoinRoom = new CSTaskEventParamJoinRoom();
                        }
                        return stJoinRoom;
                    case 25:
                        if (null == stInviteRoom)
                        {
                            stInviteRoom = new CSTaskEventParamInviteRoom();
                        }
                        return stInviteRoom;
                    case 26:
                        if (null == stRoomStartDance)
                        {
                            stRoomStartDance = new CSTaskEventParamRoomStartDance();
                        }
                        return stRoomStartDance;
                    case 27:
                        if (null == stRoomFinishDance)
                        {
                            stRoomFinishDance = new CSTaskEventParamRoomFinishDance();
                        }
                        return stRoomFinishDance;
                    case 28:
                        if (null == stViewPlayerHomepage)
                        {
                            stViewPlayerHomepage = new CSTaskEventParamViewPlayerHomepage();
                        }
                        return stViewPlayerHomepage;
                    case 29:
                        if (null == stRefreshAwardTask)
                        {
                            stRefreshAwardTask = new CSTaskEventParamRefreshAwardTask();
                        }
                        return stRefreshAwardTask;
                    case 30:
                        if (null == stUpdateBeFollow)
                        {
                            stUpdateBeFollow = new CSTaskEventParamUpdateBeFollow();
                        }
                        return stUpdateBeFollow;
                    case 31:
                        if (null == stStrangeUseChg)
                        {
                            stStrangeUseChg = new CSTaskEventParamStrangeUseChg();
                        }
                        return stStrangeUseChg;
                    case 32:
                        if (null == stShareRoomAccount)
                        {
                            stShareRoomAccount = new CSTaskEventParamShareRoomAccount();
                        }
                        return stShareRoomAccount;
                    case 33:
                        if (null == stShareSong)
                        {
                            stShareSong = new CSTaskEventParamShareSong();
                        }
                        return stShareSong;
                    case 34:
                        if (null == stAddWealth)
                        {
                            stAddWealth = new CSTaskEventParamAddWealth();
                        }
                        return stAddWealth;
                    case 35:
                        if (null == stUpdateTotalBelike)
                        {
                            stUpdateTotalBelike = new CSTaskEventParamUpdateTotalBelike();
                        }
                        return stUpdateTotalBelike;
                    case 36:
                        if (null == stAcceptTask)
                        {
                            stAcceptTask = new CSTaskEventParamAcceptTask();
                        }
                        return stAcceptTask;
                    case 37:
                        if (null == stUpgradeGodEquipLevel)
                        {
                            stUpgradeGodEquipLevel = new CSTaskEventParamUpgradeGodEquipLevel();
                        }
                        return stUpgradeGodEquipLevel;
                    case 38:
                        if (null == stUpgradeGodEquipStep)
                        {
                            stUpgradeGodEquipStep = new CSTaskEventParamUpgradeGodEquipStep();
                        }
                        return stUpgradeGodEquipStep;
                    case 39:
                        if (null == stLottery)
                        {
                            stLottery = new CSTaskEventParamLottery();
                        }
                        return stLottery;
                    case 40:
                        if (null == stGetGodEquip)
                        {
                            stGetGodEquip = new CSTaskEventParamGetGodEuip();
                        }
                        return stGetGodEquip;
                    case 41:
                        if (null == stRoomRank)
                        {
                            stRoomRank = new CSTaskEventParamRoomRank();
                        }
                        return stRoomRank;
                    case 42:
                        if (null == stSkillAttrUpdateLevel)
                        {
                            stSkillAttrUpdateLevel = new CSTaskEventParamSkillAttrUpdateLevel();
                        }
                        return stSkillAttrUpdateLevel;
                }
            }
            
            // Only reached when the selector is below 1 or above 43. No member is created in that
            // case.
            return null;
        }
        
        /// <summary>
        /// Runs construct on the selected member, creating it first if needed, and returns that
        /// member's result. An out-of-range selector does nothing and still returns TDR_NO_ERROR.
        /// </summary>
        public TdrError.ErrorType construct(Int64 selector)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface tmpObj;
            tmpObj = this.select(selector);
            if (null != tmpObj)
            {                        
                return tmpObj.construct();
            }

            return iRet;
        }
        
        /// <summary>
        /// Packs into a raw array by limiting a TdrWriteBuf to the first size bytes. buffer and
        /// usedSize are updated only when the pack succeeds, so on any error the caller's usedSize
        /// keeps its old value.
        /// </summary>
        public TdrError.ErrorType pack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            // The array must not be empty, and size must not exceed its length. For example, a
            // 16-byte array passed with size 32 returns TDR_ERR_INVALID_BUFFER_PARAMETER before
            // anything is written.
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(selector, ref hostBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // buffer is set to whatever the write buffer reports as its start, and usedSize to
                // the number of bytes written in this call.
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }    

            return iRet;          
        }        

        /// <summary>
        /// Clamps the version, then packs only the selected member into destBuf. The selector
        /// itself is not written, so the reader has to learn it some other way and pass it to
        /// unpack.
        /// </summary>
        public TdrError.ErrorType pack(Int64 selector, ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            // A cutVer of 0 means the current version, and a value newer than CURRVERSION is
            // lowered to it. For example, cutVer 7 becomes 1. The clamped value is what the member
            // receives.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }    

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            tsf4g_csharp_interface tmpObj;
            tmpObj = this.select(selector);
            if (null != tmpObj)
            {
                // An out-of-range selector writes no bytes and still returns TDR_NO_ERROR. Callers
                // cannot tell that case from a member that packs successfully.
                iRet = tmpObj.pack(ref destBuf, cutVer);
            }
            
            return iRet;
        }

        /// <summary>
        /// Unlike the packing overload, this one always sets usedSize from the read buffer, even on
        /// error. That tells the caller how many bytes were consumed before reading stopped.
        /// </summary>
        public TdrError.ErrorType unpack(Int64 selector, ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(selector, ref srcBuf, cutVer);            
            usedSize = srcBuf.getUsedSize();
            return iRet;           
        }
        
        /// <summary>
        /// Because select creates the member when it is missing, a successful unpack leaves the
        /// selected field non-null and filled from srcBuf. Every other member keeps whatever it
        /// held before.
        /// </summary>
        public TdrError.ErrorType unpack(Int64 selector, ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            // This uses the same clamping rule as pack. For both directions to agree on the
            // layout, they must end up with the same cutVer.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }    

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            tsf4g_csharp_interface tmpObj;
            tmpObj = this.select(selector);
            if (null != tmpObj)
            {
                iRet = tmpObj.unpack(ref srcBuf, cutVer);
            }
            
            return iRet;
        }
    }

    /// <summary>
    /// Wire layout, in order: iID as int32, dwAcceptTime as uint32, iProcess as int32, bAwardFlg as
    /// one byte, bTargetCnt as one byte, then bTargetCnt int32 entries from TargetProcess. With
    /// four-byte ints a record is 14 bytes plus 4 per entry, so it is 14 to 22 bytes long; a count
    /// of 2 gives 22.
    /// </summary>
    public class CSTaskCommonData : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iID;

        public UInt32 dwAcceptTime;

        public int iProcess;

        public byte bAwardFlg;

        /// <summary>
        /// This is the number of TargetProcess entries on the wire. pack and unpack accept 0 to 2,
        /// and a larger value fails with TDR_ERR_REFER_SURPASS_COUNT.
        /// </summary>
        public byte bTargetCnt;

        /// <summary>
        /// The array may be longer than bTargetCnt; only the first bTargetCnt entries are written.
        /// After an unpack, its length equals the count that was read.
        /// </summary>
        public int[] TargetProcess; 
        public CSTaskCommonData()
        {
            // Two slots, the most the count check allows, so a fresh object can pack any legal
            // count without the caller allocating an array.
            TargetProcess = new int[2];
        }

        /// <summary>
        /// Does nothing and returns no error. Fields keep their current values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
            return iRet;
        }
        
        /// <summary>
        /// Same wrapper pattern as the union's raw-array pack, with an added null check on buffer.
        /// buffer and usedSize change only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref hostBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }    

            return iRet;   
        }
        /// <summary>
        /// Writes the fields in a fixed order that unpack must mirror exactly; reordering either
        /// method breaks compatibility with data written before. Each write stops the method at its
        /// first error.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeInt32(iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = destBuf.writeUInt32(dwAcceptTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = destBuf.writeInt32(iProcess);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = destBuf.writeUInt8(bAwardFlg);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            // The count byte is written before its range is checked. If the check below fails,
            // destBuf already holds the 14 header bytes when the error is returned.
            iRet = destBuf.writeUInt8(bTargetCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            // Caps the count at the two slots allocated in the constructor. For example,
            // bTargetCnt 3 returns TDR_ERR_REFER_SURPASS_COUNT without writing any entries.
            if (2 < bTargetCnt)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // This catches an array shorter than the count. For example, after an unpack with a
            // count of 1 the array has one slot, so raising bTargetCnt to 2 without reallocating
            // makes pack return TDR_ERR_VAR_ARRAY_CONFLICT.
            if (TargetProcess.Length < bTargetCnt)
            {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the counted entries are written. With bTargetCnt 1 and TargetProcess {5, 9},
            // only 5 goes out and 9 is ignored.
            for (int i0 = 0; i0 < bTargetCnt; i0++ )
            {
                iRet = destBuf.writeInt32(TargetProcess[i0]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                   return iRet;
                }
            }

            return iRet;
        }        
        /// <summary>
        /// Same wrapper pattern as the union's raw-array unpack, with a null check added. usedSize
        /// is set even when unpacking fails.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);            
            usedSize = srcBuf.getUsedSize();
            return iRet;           
        }
        /// <summary>
        /// Reads the fields in the same order pack writes them, storing each one directly into this
        /// object. If reading fails partway, the fields read before the failure already hold their
        /// new values and the rest keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = srcBuf.readUInt32(ref dwAcceptTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = srcBuf.readInt32(ref iProcess);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = srcBuf.readUInt8(ref bAwardFlg);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            
            iRet = srcBuf.readUInt8(ref bTargetCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)            
            {
                return iRet;
            }
            // The count is checked before the array is allocated, so a count byte above 2 never
            // sizes the array.
            if (2 < bTargetCnt)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The array is replaced with one of exactly bTargetCnt slots, so a count of 0 leaves
            // an empty array in place of the two-slot one from the constructor. A later pack with
            // a larger count then needs a new array.
            TargetProcess = new int[bTargetCnt];
            for (int i0 = 0; i0 < bTargetCnt; i0++ )
            {
                // Each element is read straight into its array slot by reference. If a read fails,
                // the slots after it stay 0.
                iRet = srcBuf.readInt32(ref TargetProcess[i0]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                   return iRet;
                }
            }

            return iRet;
        }
    }
    /// <summary>
    /// Wraps a single CSTaskCommonData and adds no bytes of its own, so its wire form is exactly
    /// that of stData. It is the same as CSAwardTaskData and CSMainTaskData apart from its name.
    /// </summary>
    public class CSDailyTaskData : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Created in the constructor, so pack and unpack can call into it without a null check as
        /// long as the caller does not replace it with null.
        /// </summary>
        public CSTaskCommonData stData; 
        public CSDailyTaskData()
        {
            stData = new CSTaskCommonData();
        }

        /// <summary>
        /// Returns TDR_NO_ERROR without touching stData.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
            return iRet;
        }
        
        /// <summary>
        /// Validates the array and wraps it in a TdrWriteBuf. buffer and usedSize change only when
        /// packing succeeds.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref hostBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }    

            return iRet;   
        }
        /// <summary>
        /// Clamps cutVer, then passes the clamped value on to stData, so the inner object receives
        /// a version already in range.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // stData's result is returned either way; the early return and the final return give
            // the same value.
            iRet = this.stData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }        
        /// <summary>
        /// usedSize is set from the read buffer whether or not unpacking succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);            
            usedSize = srcBuf.getUsedSize();
            return iRet;           
        }
        /// <summary>
        /// Reuses the existing stData instead of creating a new one, so its fields are overwritten
        /// in place as they are read.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = this.stData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    /// <summary>
    /// Another single-field wrapper around CSTaskCommonData. Its encoded bytes are identical to the
    /// inner record's, so the receiver must already know which wrapper type it is reading.
    /// </summary>
    public class CSAwardTaskData : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Allocated by the constructor. pack and unpack both work through it directly.
        /// </summary>
        public CSTaskCommonData stData; 
        public CSAwardTaskData()
        {
            stData = new CSTaskCommonData();
        }

        /// <summary>
        /// Does nothing and returns success; stData is not reset.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
            return iRet;
        }
        
        /// <summary>
        /// Raw-array entry point: it rejects a null or empty array and a size beyond the array's
        /// length, then packs through a TdrWriteBuf. Outputs are updated only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref hostBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }    

            return iRet;   
        }
        /// <summary>
        /// Clamps cutVer as the other types do, then hands the whole encoding to stData.pack.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = this.stData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }        
        /// <summary>
        /// usedSize reports the bytes consumed even after a failed read.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);            
            usedSize = srcBuf.getUsedSize();
            return iRet;           
        }
        /// <summary>
        /// Fills the existing stData from srcBuf. On failure, stData may be partly updated.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = this.stData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    /// <summary>
    /// The third wrapper with the same single CSTaskCommonData field and a byte-for-byte identical
    /// encoding. Changes to the inner layout affect all three wrappers at once.
    /// </summary>
    public class CSMainTaskData : IPackable, IUnpackable, tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Created with the object, so a new instance packs a 14-byte record with zeroed fields and
        /// a count of 0.
        /// </summary>
        public CSTaskCommonData stData; 
        public CSMainTaskData()
        {
            stData = new CSTaskCommonData();
        }

        /// <summary>
        /// Always returns TDR_NO_ERROR and leaves stData unchanged.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
            return iRet;
        }
        
        /// <summary>
        /// Same validation and TdrWriteBuf wrapping as the other raw-array pack overloads. buffer
        /// and usedSize are untouched on error.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf hostBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.pack(ref hostBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = hostBuf.getBeginPtr();
                usedSize = hostBuf.getUsedSize();
            }    

            return iRet;   
        }
        /// <summary>
        /// After clamping, the work is done entirely by stData.pack; this method writes nothing
        /// itself.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = this.stData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }        
        /// <summary>
        /// Same shape as the other raw-array unpack overloads: it validates, reads through a
        /// TdrReadBuf, and sets usedSize regardless of the result.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {        
            if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);            
            usedSize = srcBuf.getUsedSize();
            return iRet;           
        }
        /// <summary>
        /// Clamps cutVer and decodes into the existing stData. Any error from the inner read is
        /// returned unchanged.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = this.stData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
    
}
